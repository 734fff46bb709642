using UnityEngine;

/// <summary>
/// Going back from options also commits the cached settings, with the full-screen flag taken from
/// the current screen.
/// </summary>
public class OptionsBackButton : MenuChanger {

	protected override void OnMouseDown ()
	{
		// The base call starts the page change; the settings are applied as well when the element
		// is live.
		base.OnMouseDown();
		
		if(live)
		{
			SettingsManager.SetFullScreen(Screen.fullScreen);
			SettingsManager.ApplyCachedSettings();
		}
	}
}
