/*
 * Floating score popup. ShowScoreChange sets the text and starts two tweens together. One fades 0
 * to 1, then FadeOut fades to 0 and SelfDestruct removes the object. The other moves the text from
 * 30 to -400 pixels relative to screen middle.
 */
using UnityEngine;

public class ScoreChangeGUI : MonoBehaviour
{
	public float fadeInTime;
	public float fadeOutTime;
	public float moveSpeed;
	
	public GUIStyle textStyle;
	
	private string textString;
	
	private float alpha;
	
	private Rect textPos;
	
	void Start()
	{
		alpha = 1;
		// A 100 by 50 rectangle centred horizontally; when spawned by ScoreChange, Start runs
		// after ShowScoreChange, and the tweens then overwrite alpha and y.
		textPos = new Rect((Screen.width / 2) - 50, (Screen.height /2) + 30, 100, 50);
	}
	
	public void ShowScoreChange(float score)
	{
		textString = score.ToString();
		
		FadeIn();
		Move();
	}
	
	void FadeIn()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", fadeInTime, "easetype", iTween.EaseType.easeOutSine,
		"onupdate", "UpdateAlpha", "oncomplete", "FadeOut"));
	}
	
	void FadeOut()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", fadeOutTime, "easetype", iTween.EaseType.easeInSine,
		"onupdate", "UpdateAlpha", "oncomplete", "SelfDestruct"));
	}
	
	void UpdateAlpha(float i)
	{
		alpha = i;
	}
		
	void Move()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 30f, "to", -400f, "speed", moveSpeed, "easetype", iTween.EaseType.linear,
		"onupdate", "UpdatePosition"));
	}
	
	void UpdatePosition(float i)
	{
		// Negative offsets move the text up, since GUI y grows downward.
		textPos.y = (Screen.height /2) + i;
	}
	
	void OnGUI()
	{
		GUI.color = new Color(1, 1, 1, alpha);
		
		GUI.Label(textPos, textString, textStyle);
	}
	
	/// <summary>
	/// Reached only through FadeOut's completion, so the popup lives about fadeInTime +
	/// fadeOutTime.
	/// </summary>
	void SelfDestruct()
	{
		Destroy(gameObject);
	}
}
