// Replacement for iTween's path component: a named list of nodes that iTween.MoveTo can follow.
using System.Collections.Generic;
using UnityEngine;

/// A named path; iTweenPath.GetPath(name) returns the nodes of the live path of that name.
public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public Vector3[] nodes = new Vector3[0];

	static List<iTweenPath> paths = new List<iTweenPath>();

	void Awake()
	{
		if (!paths.Contains(this))
			paths.Add(this);
	}

	public static Vector3[] GetPath(string name)
	{
		paths.RemoveAll(p => !p);
		// The newest live path of that name wins.
		for (int i = paths.Count - 1; i >= 0; i--)
			if (paths[i].pathName == name && paths[i].nodes != null)
				return (Vector3[])paths[i].nodes.Clone();
		return null;
	}
}
