/*
 * Fades the camera to black with iTween and, when the fade completes, loads the scene whose build
 * index was passed in.
 */
using UnityEngine;

public class CamFadeBlack : MonoBehaviour
{
	private int levelIndex;
	
	public void FadeBlackNLoadLevel (int levelIndex, float fadeDuration)
	{
		iTween.CameraFadeAdd();
		
		iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", fadeDuration, "easetype", iTween.EaseType.easeOutSine,
		"oncomplete", "DestroyFadeNLoadLevel", "oncompletetarget", gameObject));
		
		this.levelIndex = levelIndex;
	}
	
	void DestroyFadeNLoadLevel()
	{
		Application.LoadLevel(levelIndex);
	}
}
