using UnityEngine;

/// <summary>
/// Shared menu definitions.
/// </summary>
public class MenuHelper
{
	/// <summary>
	/// How a menu element is shown and whether it reacts to the mouse.
	/// </summary>
	public enum State
	{
		Normal,
		Hover,
		Disabled
	}
}
