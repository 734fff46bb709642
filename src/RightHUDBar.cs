/*
 * Draws a bar in the right HUD whose left edge extends leftward with Stats.extraPower, 150 mapping
 * to 78 pixels, animated linearly at valueUpdateSpeed.
 */
using UnityEngine;

public class RightHUDBar : MonoBehaviour
{
	public Texture2D bar1;
	public Texture2D bar2;
	
	public float scaleX;
	public float scaleY;
	public float posX;
	public float posY;
	
	public float valueUpdateSpeed;
	
	private Texture2D barTexture;
	private Rect barPos;
	
	private float extraPower;
	
	private float angle;
	private Vector2 pivotPoint;
	
	private float barX;
	
	void Start ()
	{	
		barTexture = bar1;
		
		float width = barTexture.width * scaleX;
		float height = barTexture.height * scaleY;
		
		barX = RightHUD.displayPos.x + posX;
		float barY = RightHUD.displayPos.y + posY;
		
		barPos = new Rect(barX, barY, width, height);
		
		extraPower = Stats.extraPower;
		// Sets the starting length directly, with no tween.
		UpdateExtraPower(extraPower);
	}
	
	void Update ()
	{
		if(extraPower != Stats.extraPower)
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", extraPower, "to", Stats.extraPower, "speed", valueUpdateSpeed,
			"easetype", iTween.EaseType.linear, "onupdate", "UpdateExtraPower"));
	
			extraPower = Stats.extraPower;		
		}
		
		// bar2 shows only when the left edge is exactly 78 pixels out, which UpdateExtraPower
		// gives for a value of 150.
		if(barPos.xMin == barX - 78) { barTexture = bar2; }
		else { barTexture = bar1; }
	}
	
	void OnGUI()
	{
		GUI.color = new Color(1, 1, 1, StartUp.alpha);
		GUIUtility.RotateAroundPivot(RightHUD.angle, RightHUD.pivotPoint);
		GUI.DrawTexture(barPos, barTexture);
	}
	
	void UpdateExtraPower(float i)
	{
		// E.g. 75 moves the left edge 75 * 78 / 150 = 39 pixels left of barX.
		barPos.xMin = barX - (i * 78 / 150);
	}
}
