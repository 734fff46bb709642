// The start program: loads the menu and runs frames, reading typed commands that stand for the mouse and keyboard.
using System.Globalization;
using UnityEngine;

public static class Program
{
	static readonly string[] Commands = { "run", "mouse", "key", "hold", "release", "button", "point", "click", "press", "send", "gui", "look" };

	public static void Main()
	{
		Boot();
		string line;
		while ((line = System.Console.ReadLine()) != null)
			Execute(line);
	}

	public static void Boot()
	{
		Scenes.Register();
		Engine.LoadLevel(0);
	}

	// One typed command; anything it cannot do is told, and the program goes on.
	public static void Execute(string line)
	{
		// A null separator splits on any whitespace, and the limit of two keeps everything after
		// the command word together: "send Core Hit 5" gives "send" and "Core Hit 5".
		string[] w = line.Trim().Split((char[])null, 2, System.StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		string rest = w.Length > 1 ? w[1].Trim() : "";
		// The limit of three lets the last word keep its spaces, so "Core Hit 5 more" gives Core,
		// Hit and "5 more". Commands that need the whole text use rest instead.
		string[] a = rest.Split((char[])null, 3, System.StringSplitOptions.RemoveEmptyEntries);
		GameObject go;
		// Only the first words in Commands are accepted, and any other is reported as unknown.
		// "gui" and "point" may also run with no argument; a bare "point" then passes null to
		// Engine.PointAt.
		if (System.Array.IndexOf(Commands, w[0]) < 0)
			Say("unknown command: " + w[0]);
		else if (rest == "" && w[0] != "gui" && w[0] != "point")
			Say("missing argument: " + line.Trim());
		else try
		{
			// Too few words make a[0] or a[1] index past the end, and a word that is not a number
			// fails to parse. Both are caught below and reported as a bad argument.
			switch (w[0])
			{
				case "run": Engine.Run(Num(a[0])); break;
				case "mouse": Input.SetMouse(Num(a[0]), Num(a[1])); break;
				case "key": Input.PressKey(rest); break;
				case "hold": Input.HoldKey(rest, true); break;
				case "release": Input.HoldKey(rest, false); break;
				case "button": Input.PressButton(rest); break;
				case "point":
					go = rest == "" ? null : Live(rest);
					if (rest == "" || go != null)
						Engine.PointAt(go);
					break;
				case "click":
					if ((go = Live(rest)) != null)
						Engine.Click(go);
					break;
				case "press": GUI.PressButton(rest); break;
				case "send":
					// The optional third word is sent as the message's string argument, or null
					// when it is absent.
					if ((go = Live(a[0])) != null)
						go.SendMessage(a[1], a.Length > 2 ? a[2] : null);
					break;
				case "gui": Gui(); break;
				case "look": Look(rest); break;
			}
		}
		catch (System.Exception e) when (e is System.FormatException || e is System.IndexOutOfRangeException)
		{
			// Only these two exception types are reported here. Any other exception thrown by the
			// engine leaves Execute uncaught and so ends Main.
			Say("bad argument: " + line.Trim());
		}
	}

	static void Say(string text)
	{
		Engine.Print(text);
	}

	static float Num(string s)
	{
		// Invariant culture makes a dot the decimal separator whatever the machine's locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static GameObject Live(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
			Say("nothing named " + name);
		return go;
	}

	static void Gui()
	{
		foreach (GUI.Draw d in GUI.Drawn)
			Say(d.ToString());
		foreach (GameObject go in Engine.Objects)
		{
			GUITexture t = go.GetComponent<GUITexture>();
			if (t != null)
				Say("GUITexture " + go.name + " " + t.color + (t.enabled ? "" : " (disabled)"));
		}
		Say("cursor " + (Screen.showCursor ? "shown" : "hidden") + (Screen.lockCursor ? " locked" : "") + ", time scale " + Time.timeScale);
	}

	static void Look(string name)
	{
		int found = 0;
		// Unlike Live, which takes the first match, this prints the tree of every object with the
		// name.
		foreach (GameObject go in Engine.Objects)
			if (go.name == name)
			{
				Tree(go.transform, "");
				found++;
			}
		if (found == 0)
			Say("nothing named " + name);
	}

	/// <summary>
	/// Prints one line per transform, then recurses into each child with two more spaces of indent.
	/// </summary>
	static void Tree(Transform t, string indent)
	{
		string s = indent + t.name + " at " + t.position + " rot " + t.eulerAngles;
		Renderer r = t.GetComponent<Renderer>();
		if (r != null)
			s += r.enabled ? " renderer " + r.material.color : " renderer off";
		if (r is LineRenderer)
			s += " line of " + ((LineRenderer)r).positions.Length + " points";
		TextMesh text = t.GetComponent<TextMesh>();
		if (text != null)
			s += " text \"" + text.text + "\"";
		Light light = t.GetComponent<Light>();
		if (light != null)
			s += " light " + light.intensity.ToString("0.##", CultureInfo.InvariantCulture);
		Say(s);
		for (int i = 0; i < t.childCount; i++)
			Tree(t.GetChild(i), indent + "  ");
	}
}
