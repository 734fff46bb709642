/*
 * Draws the right HUD panel with Stats.score, rotated by angle around a pivot on the right screen
 * edge. InRotate swings angle from 200 to 360 after rotationDelay, and OutRotate swings it back.
 * The shown number counts to a new score through a linear tween over valueUpdateTime. The static
 * displayPos, pivotPoint and angle are read by RightHUDBar.
 */
using UnityEngine;

public class RightHUD : MonoBehaviour
{
	public Texture2D displayTexture;
	public float scale;
	
	public float textX;
	public float textY;
	
	public float rotationTime;
	public float rotationDelay;
	public float valueUpdateTime;
	
	public GUIStyle text;
	
	public static Vector2 pivotPoint;
	
	public static float angle;	
	public static Rect displayPos;
	
	private float energy;
	private string energyText;
	
	private Rect textPos;
	
	void Awake()
	{
		float width = displayTexture.width * scale;
		float height = displayTexture.height * scale;
		
		// Places the panel 384 texture pixels, scaled, in from the right edge.
		float offset = 384 * scale;
		displayPos = new Rect(Screen.width - offset, 0, width, height);
		
		textPos = new Rect(displayPos.x + textX, textY, width, height);
		pivotPoint = new Vector2(Screen.width, height / 2);
		
		energy = Stats.score;
		energyText = Stats.score.ToString();
	}
	
	public void InRotate()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 200f, "to", 360f, "time", rotationTime, "delay", rotationDelay, 
		"easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAngle"));
	}
	
	public void OutRotate()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 360f, "to", 200f, "time", rotationTime, 
		"easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAngle"));
	}
	
	void OnGUI()
	{
		GUI.color = new Color(1, 1, 1, StartUp.alpha);
		GUIUtility.RotateAroundPivot(angle, pivotPoint);
		GUI.DrawTexture(displayPos, displayTexture);
		GUI.Label(textPos, energyText, text);
	}
	
	void Update ()
	{
		// energy takes the target at once, so each score change starts one tween from the previous
		// value.
		if(energy != Stats.score)
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", energy, "to", Stats.score, "time", valueUpdateTime,
			"easetype", iTween.EaseType.linear, "onupdate", "UpdateEnergyText"));
	
			energy = Stats.score;
		}
	}
	
	void UpdateAngle(float i)
	{
		angle = i;
	}
	
	void UpdateEnergyText(float i)
	{
		// The cast drops the animated value's fraction, e.g. 41.7 shows as 41.
		energyText = ((int)i).ToString();
	}
}
