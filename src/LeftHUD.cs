/*
 * Draws the left HUD panel with the countdown as mm:ss and the level number, all rotated by angle
 * around a pivot on the left screen edge. InRotate swings angle from 160 to 0 after rotationDelay,
 * and OutRotate swings it back. The static displayPos, pivotPoint and angle are read by
 * LeftHUDBar, so its bar is placed and rotated with the panel. LeftHUDBar reads them in Start,
 * after this Awake has set them.
 */
using UnityEngine;

public class LeftHUD : MonoBehaviour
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
	
	private Rect levelPos;
	private Rect countdownPos;
	private string countdown;

	private int minutes;
	private int seconds;
	
	void Awake()
	{
		float width = displayTexture.width * scale;
		float height = displayTexture.height * scale;
		
		// Shifts the panel 128 texture pixels, scaled, to the left, so its left part lies off
		// screen.
		float offset = 128 * scale;
		displayPos = new Rect(0 - offset, 0, width, height);
		
		countdownPos = new Rect(displayPos.x + textX, textY, width, height);
		levelPos = new Rect(displayPos.x+115, 30, width, height);
		
		pivotPoint = new Vector2(0, height/2);
	}
	
	public void InRotate()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 160f, "to", 0f, "time", rotationTime, "delay", rotationDelay,
		"easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAngle"));
	}
	
	public void OutRotate()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 160f, "time", rotationTime, 
		"easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAngle"));
	}
	
	void Update ()
	{
		// Splits the rounded-up seconds, e.g. 125 becomes 02:05.
		minutes = Countdown.secondsLeft / 60;
		seconds = Countdown.secondsLeft % 60;
		
		countdown = string.Format("{0:00}:{1:00}", minutes, seconds); 
	}

	void OnGUI()
	{
		GUI.color = new Color(1, 1, 1, StartUp.alpha);
		// The rotation applies to every GUI call after it in this OnGUI.
		GUIUtility.RotateAroundPivot(angle, pivotPoint);
		GUI.DrawTexture(displayPos, displayTexture);
		GUI.Label(countdownPos, countdown, text);
		GUI.Label(levelPos, Stats.level.ToString(), text);
	}
	
	void UpdateAngle(float i)
	{
		angle = i;
	}
}
