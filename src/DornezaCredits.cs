using UnityEngine;

/// <summary>
/// Hovering this element makes the CreditsGUI under the aligned menu show the Dorneza text;
/// leaving clears it.
/// </summary>
public class DornezaCredits : MenuElement3D {

	protected override void OnMouseOver ()
	{
		base.OnMouseOver();
		// Only while live, so menus in motion leave the credits text alone.
		if(live)
			alignRelativeTo.GetComponentInChildren<CreditsGUI>().whoToShow = CreditsGUI.Show.Dorneza;
	}

	protected override void OnMouseExit ()
	{
		base.OnMouseExit();
		if(live)
			alignRelativeTo.GetComponentInChildren<CreditsGUI>().whoToShow = CreditsGUI.Show.None;
	}

}
