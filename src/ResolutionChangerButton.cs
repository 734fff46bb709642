/*
 * A settings button for screen resolution: hovering shows the cached width and height as
 * WIDTHxHEIGHT, leaving restores Resolution, and each click calls SettingsManager.ChangeResolution
 * with 1 and shows the result.
 */
using UnityEngine;

public class ResolutionChangerButton : MenuElement3D {

	TextMesh textMesh;

	protected override void Start()
	{
		base.Start();
		textMesh = GetComponentInChildren<TextMesh>();
		// SettingsManager.Init is called from this button's Start, after the base placement.
		SettingsManager.Init();
	}

   	protected override void OnMouseEnter ()
	{
		base.OnMouseEnter ();
		if(live)
		{
			textMesh.text = SettingsManager.GetCachedSettings().width.ToString() + "x" + SettingsManager.GetCachedSettings().height.ToString();
		}
	}
	
	protected override void OnMouseOver ()
	{
		base.OnMouseEnter();
		if(live)
		{
			textMesh.text = SettingsManager.GetCachedSettings().width.ToString() + "x" + SettingsManager.GetCachedSettings().height.ToString();
		}
	}
	
	protected override void OnMouseExit ()
	{
		base.OnMouseExit ();
		if(live)
		{
			textMesh.text = "Resolution";
		}
	}
	
	void OnMouseDown()
	{
		if(live)
		{
			SettingsManager.ChangeResolution(1, true);
			textMesh.text = SettingsManager.GetCachedSettings().width.ToString() + "x" + SettingsManager.GetCachedSettings().height.ToString();
		}
	}
}
