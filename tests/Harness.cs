using System.Collections.Generic;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// Starts the program as a user would, with its own highscore file, a seed and the engine's
/// printed lines kept.
public abstract class Harness
{
	protected readonly List<string> printed = new List<string>();

	protected Harness()
	{
		System.Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.GetTempFileName());
		Engine.Reset();
		Random.seed = 7;
		Engine.Print = printed.Add;
		Program.Boot();
	}

	protected void Do(params string[] lines)
	{
		foreach (string line in lines) Program.Execute(line);
	}

	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	protected static List<string> Drawn(string kind)
	{
		return GUI.Drawn.FindAll(d => d.kind == kind).ConvertAll(d => d.text);
	}
}
