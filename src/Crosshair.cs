/*
 * Draws the crosshair texture centred on Aim.targetCenter and faded by StartUp.alpha.
 */
using UnityEngine;

public class Crosshair : MonoBehaviour {
	
	public Texture2D crosshairTex;
	public float size;
	
	private float alpha;
	
	private Rect crosshairPos;
	
	void Update ()
	{
		// GUI y grows downward, so the screen y is flipped: Screen.height - (y + size/2) gives the
		// rectangle's top.
		crosshairPos = new Rect(
			Aim.targetCenter.x - size / 2, 
			Screen.height - (Aim.targetCenter.y + size / 2), 
			size, size);
	}
	
	void OnGUI ()
	{
		GUI.color = new Color(1, 1, 1, StartUp.alpha);
		GUI.DrawTexture(crosshairPos, crosshairTex, ScaleMode.ScaleToFit);
	}
}
