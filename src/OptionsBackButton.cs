using UnityEngine;

/// <summary>
/// Going back from options also commits the cached settings, with the full-screen flag taken from
/// the current screen.
/// </summary>
public class OptionsBackButton : MenuChanger {

	protected override void OnMouseDown ()
	{
		// The settings are applied while the element is still live; the base call then starts the
		// page change, which takes the whole page, this button included, out of live.
		if(live)
		{
			SettingsManager.SetFullScreen(Screen.fullScreen);
			SettingsManager.ApplyCachedSettings();
		}
		
		base.OnMouseDown();
	}
}
