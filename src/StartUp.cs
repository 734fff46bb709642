/*
 * Owns alpha, the GUI opacity read by the HUD and crosshair scripts, and runs the camera fades.
 * GUIFadeIn and GUIFadeOut tween alpha, and StartFadeIn fades the camera in from black, then
 * removes the overlay. ChangeAnimations fades the GUI out and the camera to black; its callback
 * ChangeFollowUp fades the camera back and the GUI in after delay. EndFadeOut leaves the screen
 * black with the overlay kept.
 */
using UnityEngine;

public class StartUp : MonoBehaviour {

	public float fadeTime;
	
	public static float delay;
	public static float startUpTime;
	
	public static float alpha;
	
	void Awake()
	{
		// Resets the shared timings: GUI fade-in waits 1.5 seconds and lasts 1 second.
		delay = 1.5f;
		startUpTime = 1;
		alpha = 0;
	}
	
	public void StartFadeIn ()
	{
		// CameraFadeAdd creates the overlay that CameraFadeFrom and CameraFadeTo animate.
		iTween.CameraFadeAdd();
		iTween.CameraFadeFrom(iTween.Hash("amount", 1f, "time", fadeTime, 
		"easetype", iTween.EaseType.easeOutSine, "oncomplete", "DestroyFade", "oncompletetarget", gameObject));
	}
	
	public void EndFadeOut()
	{
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", fadeTime, "easetype", iTween.EaseType.easeOutSine));
	}
	
	public void GUIFadeIn()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", startUpTime, "delay", delay,
		"easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAlpha"));
	}
	
	public void GUIFadeOut()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", startUpTime, 
		"easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAlpha"));
	}
	
	public void ChangeAnimations()
	{
		iTween.CameraFadeAdd();
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", startUpTime, 
		"easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAlpha"));
		
		iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", fadeTime, "easetype", iTween.EaseType.easeInSine,
		"oncomplete", "ChangeFollowUp", "oncompletetarget", gameObject));
	}
	
	void ChangeFollowUp()
	{
		iTween.CameraFadeTo(iTween.Hash("amount", 0f, "time", fadeTime, "easetype", iTween.EaseType.easeOutSine,
		"oncomplete", "DestroyFade", "oncompletetarget", gameObject));
		
		// The GUI starts returning delay seconds after the camera starts clearing.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", startUpTime, "delay", delay,
		"easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAlpha"));
	}
	
	void UpdateAlpha(float i)
	{
		alpha = i;
	}
	
	void DestroyFade()
	{
		iTween.CameraFadeDestroy();
	}
}
