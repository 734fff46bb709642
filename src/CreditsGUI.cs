/*
 * Draws one fixed name label in rectangle r chosen by whoToShow; None draws nothing.
 */
using UnityEngine;

public class CreditsGUI : MonoBehaviour
{
	public enum Show
	{
		None, Valsano, Dorneza
	}
	
	public Show whoToShow;
	
	public Rect r;
	
	void OnGUI()
	{
		switch(whoToShow)
		{
			case Show.Valsano:
				GUI.Label(r, "Valsano");
				break;			
			case Show.Dorneza:
				GUI.Label(r, "Dorneza");
				break;
		}
	}
}
