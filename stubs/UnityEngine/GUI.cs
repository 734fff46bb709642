// Stand-in for the Unity engine: immediate-mode GUI, recorded instead of drawn; Gizmos (editor only).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyle
	{
		public int fontSize;
		public Font font;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle(), box = new GUIStyle(), button = new GUIStyle();
	}

	public static class GUI
	{
		/// One recorded draw: its kind (Label, Box, Button, Texture), rect, text, alpha and rotation.
		public class Draw
		{
			public string kind, text;
			public Rect rect;
			public float alpha, angle;
			public Texture image;
			public override string ToString()
			{
				return kind + " " + rect + " \"" + text + "\" alpha " + alpha.ToString("0.##") + (angle != 0f ? " angle " + angle.ToString("0.#") : "");
			}
		}

		static readonly GUISkin defaultSkin = new GUISkin();
		static List<Draw> drawing = new List<Draw>();
		static string pressed, clicking;
		internal static float angle;

		/// What the last frame's OnGUI calls drew.
		public static List<Draw> Drawn { get; private set; } = new List<Draw>();
		public static Color color = Color.white;
		public static GUISkin skin = defaultSkin;

		/// A click on the button showing this text, in the next frame's OnGUI.
		public static void PressButton(string text) { pressed = text; }

		internal static void Clear() { Drawn = new List<Draw>(); drawing = new List<Draw>(); pressed = clicking = null; }
		internal static void BeginFrame() { drawing = new List<Draw>(); clicking = pressed; pressed = null; }
		internal static void BeginScript() { color = Color.white; skin = defaultSkin; angle = 0f; }
		internal static void EndFrame() { Drawn = drawing; clicking = null; }

		static void Add(string kind, Rect r, string text, Texture image)
		{
			drawing.Add(new Draw { kind = kind, rect = r, text = text, alpha = color.a, angle = angle, image = image });
		}
		public static void Label(Rect position, string text) { Add("Label", position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Add("Label", position, text, null); }
		public static void Box(Rect position, string text) { Add("Box", position, text, null); }
		public static bool Button(Rect position, string text)
		{
			Add("Button", position, text, null);
			return clicking == text;
		}
		public static void DrawTexture(Rect position, Texture image) { Add("Texture", position, image != null ? image.name : "", image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
	}

	public static class GUIUtility
	{
		/// Rotates what is drawn after it in the same OnGUI.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.angle += angle; }
	}

	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
	}
}
