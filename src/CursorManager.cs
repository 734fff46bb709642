/*
 * Shows and unlocks the mouse cursor when the scene starts.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour
{
	void Start ()
	{
		Screen.showCursor = true;
		Screen.lockCursor = false;
	}
}
