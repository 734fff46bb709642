using UnityEngine;

/// <summary>
/// Holds the display settings chosen in the options menu until they are applied.
/// </summary>
public static class SettingsManager
{
	public class Settings
	{
		public int width;
		public int height;
		public int quality;
		public bool fullScreen;
	}

	private static Settings cached = new Settings();

	/// <summary>
	/// Caches the current screen size, full-screen flag and quality level.
	/// </summary>
	public static void Init()
	{
		cached.width = Screen.width;
		cached.height = Screen.height;
		cached.fullScreen = Screen.fullScreen;
		cached.quality = QualitySettings.GetQualityLevel();
	}

	public static Settings GetCachedSettings()
	{
		return cached;
	}

	/// <summary>
	/// Steps through Screen.resolutions from the cached one; wrap goes round past either end,
	/// otherwise it stops there.
	/// </summary>
	public static void ChangeResolution(int step, bool wrap)
	{
		Resolution[] resolutions = Screen.resolutions;
		int current = -1;
		for(int i = 0; i < resolutions.Length; i++)
		{
			if(resolutions[i].width == cached.width && resolutions[i].height == cached.height)
				current = i;
		}
		Resolution next = resolutions[Step(current, step, resolutions.Length, wrap)];
		cached.width = next.width;
		cached.height = next.height;
	}

	public static void ChangeQuality(int step, bool wrap)
	{
		cached.quality = Step(cached.quality, step, QualitySettings.names.Length, wrap);
	}

	public static void SetFullScreen(bool fullScreen)
	{
		cached.fullScreen = fullScreen;
	}

	public static void ApplyCachedSettings()
	{
		Screen.SetResolution(cached.width, cached.height, cached.fullScreen);
		QualitySettings.SetQualityLevel(cached.quality);
	}

	private static int Step(int index, int step, int count, bool wrap)
	{
		if(wrap)
			return ((index + step) % count + count) % count;
		return Mathf.Clamp(index + step, 0, count - 1);
	}
}
