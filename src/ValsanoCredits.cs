using UnityEngine;

/// <summary>
/// Hovering this element makes the CreditsGUI under the aligned menu show the Valsano text; leaving
/// clears it.
/// </summary>
public class ValsanoCredits : MenuElement3D {

	protected override void OnMouseOver ()
	{
		base.OnMouseOver();
		// Only while live, so a menu sliding in or out does not change the credits text.
		if(live)
			alignRelativeTo.GetComponentInChildren<CreditsGUI>().whoToShow = CreditsGUI.Show.Valsano;
	}

	protected override void OnMouseExit ()
	{
		base.OnMouseExit();
		if(live)
			alignRelativeTo.GetComponentInChildren<CreditsGUI>().whoToShow = CreditsGUI.Show.None;
	}

}
