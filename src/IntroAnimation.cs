/*
 * Plays the scene intro: the camera fades in from a full overlay while this object follows the
 * IntroPath path and rotates back to zero, and when the rotation ends the menu root's KickInMenu
 * brings in the main menu.
 */
using UnityEngine;

public class IntroAnimation : MonoBehaviour {

	public float time;
	public float fadeTime;

	void Start ()
	{
		iTween.CameraFadeAdd();
		iTween.CameraFadeFrom(iTween.Hash("amount",1f, "time",fadeTime, "easetype",iTween.EaseType.easeOutSine, "oncomplete", "DestroyFade", "oncompletetarget", gameObject));
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath ("IntroPath"), "time", time, "easetype", iTween.EaseType.easeInOutSine, "islocal", true));
		iTween.RotateTo(gameObject, iTween.Hash("rotation", Vector3.zero, "time", time, "easetype", iTween.EaseType.easeInOutSine, "islocal", true, "oncomplete", "KickInMenu", "oncompletetarget", GameObject.FindWithTag("MenuRoot")));
	}

	void DestroyFade()
	{
		iTween.CameraFadeDestroy();
	}
}
