/*
 * Draws a bar in the left HUD whose right edge grows with Stats.atomCount on a 0..80 scale, where
 * 80 adds 78 pixels of width. Changes are animated linearly, and the texture changes with how full
 * the bar is.
 */
using UnityEngine;

public class LeftHUDBar : MonoBehaviour
{
	public Texture2D bar1;
	public Texture2D bar2;
	public Texture2D bar3;
	
	public float scaleX;
	public float scaleY;
	public float posX;
	public float posY;
	
	public float valueUpdateSpeed;
	public float startingNumber; // 0..80
	
	private Texture2D barTexture;
	private Rect barPos;
	private float angle;
	private Vector2 pivotPoint;
	
	private float barX;
	private float width;
	private float atomCount;
	private Color barColor;
	
	void Start ()
	{	
		barTexture = bar1;
		
		width = barTexture.width * scaleX;
		float height = barTexture.height * scaleY;
		
		barX = LeftHUD.displayPos.x + posX;
		float barY = LeftHUD.displayPos.y + posY;
		
		barPos = new Rect(barX, barY, width, height);
		
		atomCount = Stats.atomCount;
		// Initial length from startingNumber, e.g. 40 adds 78 * 40 / 80 = 39 pixels.
		barPos.xMax = barX + width + (78 * startingNumber / 80);
		
		barColor = Color.white;
	}
	
	void Update ()
	{
		// atomCount jumps to the new value at once, so each change starts one tween from the old
		// value at valueUpdateSpeed.
		if(atomCount != Stats.atomCount)
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", atomCount, "to", Stats.atomCount, "speed", valueUpdateSpeed,
			"easetype", iTween.EaseType.linear, "onupdate", "UpdateAtomCount"));
	
			atomCount = Stats.atomCount;
		}
		
		// Picks the texture from the target count, not the animated one: below 56 bar1, below 72
		// bar2, from 72 bar3.
		if(atomCount/80 < 0.7f)			{barTexture = bar1; }
		else if(atomCount/80 < 0.9f)	{barTexture = bar2; }
		else if(atomCount/80 >= 0.9f)	{barTexture = bar3; }
		
		barColor.a = StartUp.alpha;
	}
	
	void OnGUI()
	{
		GUI.color = barColor;
		// Uses LeftHUD's angle and pivot so the bar turns with the panel.
		GUIUtility.RotateAroundPivot(LeftHUD.angle, LeftHUD.pivotPoint);
		GUI.DrawTexture(barPos, barTexture);
	}
	
	void UpdateAtomCount(float i)
	{
		barPos.xMax = barX + width + (i * 78 / 80);
	}
}
