/*
 * A settings button whose label shows the cached quality value while hovered and reads Quality
 * otherwise; each click calls SettingsManager.ChangeQuality with 1 and shows the new value at
 * once.
 */
using UnityEngine;

public class QualityChangerButton : MenuElement3D {
	
	TextMesh textMesh;

	protected override void Start()
	{
		base.Start();
		textMesh = GetComponentInChildren<TextMesh>();
	}
 	
	protected override void OnMouseEnter ()
	{
		base.OnMouseEnter ();
		if(live)
		{
			textMesh.text = SettingsManager.GetCachedSettings().quality.ToString();
		}
	}
	
	protected override void OnMouseOver ()
	{
		base.OnMouseEnter();
		if(live)
		{
			textMesh.text = SettingsManager.GetCachedSettings().quality.ToString();
		}
	}
	
	protected override void OnMouseExit ()
	{
		base.OnMouseExit ();
		if(live)
		{
			textMesh.text = "Quality";
		}
	}
	
	void OnMouseDown()
	{
		if(live)
		{
			SettingsManager.ChangeQuality(1, true);
			textMesh.text = SettingsManager.GetCachedSettings().quality.ToString();
		}
	}
}
