// Stand-in for the Unity engine: Time, Input, Screen, QualitySettings, Application and PlayerPrefs.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f, frameDelta;
		static bool inFixed;
		public static float time { get; private set; }
		public static float fixedTime { get; private set; }
		/// <summary>
		/// Fixed at 0.02 with no setter here; Unity lets scripts set fixedDeltaTime.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static int frameCount { get; internal set; }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime * scale : frameDelta; } }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Advance(float dt) { frameDelta = dt * scale; time += frameDelta; }
		internal static void BeginFixed() { fixedTime += fixedDeltaTime; inFixed = true; }
		internal static void EndFixed() { inFixed = false; }
		internal static void Reset() { scale = 1f; time = fixedTime = frameDelta = 0f; frameCount = 0; inFixed = false; }
	}

	public enum KeyCode { None, Escape, Space, Return }

	/// Device input, set from outside: a press lasts one frame, held keys stay until released.
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>();
		static HashSet<string> pending = new HashSet<string>(), down = new HashSet<string>();
		static float pendingX, pendingY, mouseX, mouseY;

		public static void SetMouse(float dx, float dy) { pendingX += dx; pendingY += dy; }
		public static void PressKey(string key) { pending.Add(key.ToLowerInvariant()); }
		public static void PressButton(string button) { pending.Add(button); }
		public static void HoldKey(string key, bool hold) { if (hold) held.Add(key); else held.Remove(key); }

		internal static void BeginFrame()
		{
			down = pending;
			pending = new HashSet<string>();
			mouseX = pendingX; mouseY = pendingY;
			pendingX = pendingY = 0f;
		}
		internal static void Clear() { held.Clear(); pending.Clear(); down.Clear(); pendingX = pendingY = mouseX = mouseY = 0f; }

		static float Pair(string minus1, string minus2, string plus1, string plus2)
		{
			return (GetKey(plus1) || GetKey(plus2) ? 1f : 0f) - (GetKey(minus1) || GetKey(minus2) ? 1f : 0f);
		}
		/// <summary>
		/// Keyboard axes jump straight to -1, 0 or 1, and unknown names give 0; Unity smooths
		/// keyboard axes over time and throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Mouse X": return mouseX;
				case "Mouse Y": return mouseY;
				case "Horizontal": return Pair("a", "left", "d", "right");
				case "Vertical": return Pair("s", "down", "w", "up");
			}
			return 0f;
		}
		public static bool GetKey(string name) { return held.Contains(name) || down.Contains(name); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString().ToLowerInvariant()); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen, showCursor = true, lockCursor;
		static Screen() { Reset(); }
		internal static void Reset() { width = 1280; height = 720; fullScreen = false; showCursor = true; lockCursor = false; }

		/// The modes a monitor would report, smallest first.
		public static Resolution[] resolutions
		{
			get
			{
				int[] sizes = { 800, 600, 1024, 768, 1280, 720, 1366, 768, 1920, 1080 };
				Resolution[] list = new Resolution[sizes.Length / 2];
				for (int i = 0; i < list.Length; i++) list[i] = new Resolution { width = sizes[2 * i], height = sizes[2 * i + 1], refreshRate = 60 };
				return list;
			}
		}
		public static void SetResolution(int w, int h, bool full)
		{
			// Width and height change at once here; in Unity the switch happens when the current
			// frame ends.
			width = w; height = h; fullScreen = full;
			Engine.Print("[engine] resolution set to " + w + "x" + h + (full ? " full screen" : " windowed"));
		}
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index)
		{
			level = index;
			Engine.Print("[engine] quality set to " + names[index]);
		}
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Engine.RequestLevel(index); }
		public static void ExternalCall(string functionName, params object[] args)
		{
			Engine.Print("[page] " + functionName + "(" + string.Join(", ", args) + ")");
		}
		public static void ExternalEval(string script) { Engine.Print("[page] eval " + script); }
	}

	/// Kept in a plain file, one "key<TAB>value" a line; the path comes from UNITY_PLAYERPREFS.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string Path
		{
			get { return System.Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".game-playerprefs"); }
		}
		static Dictionary<string, string> Values()
		{
			if (values == null || loadedFrom != Path)
			{
				loadedFrom = Path;
				values = new Dictionary<string, string>();
				if (File.Exists(loadedFrom))
					foreach (string line in File.ReadAllLines(loadedFrom))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
			}
			return values;
		}
		static void Set(string key, string value)
		{
			Values()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
			// The whole file is rewritten at every Set here; Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllLines(loadedFrom, lines);
		}

		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static int GetInt(string key) { string v; return Values().TryGetValue(key, out v) && int.TryParse(v, out int i) ? i : 0; }
		public static string GetString(string key) { string v; return Values().TryGetValue(key, out v) ? v : ""; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }
	}
}
