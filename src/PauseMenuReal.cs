/*
 * Pauses play on Escape by setting the time scale to 0, darkening the screen overlay, blocking
 * aiming and freeing the cursor; a zero time scale is itself the paused flag that OnGUI checks.
 * Resume undoes each step, while the tutorial and main menu buttons fade the overlay to opaque
 * over five seconds and then load the chosen level.
 */
using UnityEngine;

public class PauseMenuReal : MonoBehaviour {

	public int mainMenuLevelIndex, tutorialLevelIndex;
	
	public float buttonWidth, buttonHeight, verticalSpace;
	public Vector2 middleOffsetFromCenter;

	public GUISkin guiSkin;

	public float fadeTime = 1f;
	public float darkerAlpha = 0.35f;

	StartUp startUp;

	void Awake ()
	{
		startUp = GameObject.Find("StartUp").GetComponent<StartUp>();
	}

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && Time.timeScale != 0)
		{
			Time.timeScale = 0;

			guiTexture.color = new Color(0, 0, 0, darkerAlpha);

			Aim.canAim = false; 

			Screen.showCursor = true;
			Screen.lockCursor = false;
		}
	}

	void OnGUI()
	{
		if(Time.timeScale == 0)
		{
			GUI.skin = guiSkin;
			
			Vector2 windowStart = new Vector2(Screen.width / 2, Screen.height / 2);
			// centerBias is half the size of the block of three buttons and two gaps, so the block
			// is centred; with height 40 and gap 10 the block is 140 tall and shifts up 70.
			Vector2 centerBias = new Vector2(buttonWidth / 2, (buttonHeight * 3 + verticalSpace * 2) / 2);

			if(GUI.Button(new Rect(windowStart.x + middleOffsetFromCenter.x - centerBias.x, windowStart.y + middleOffsetFromCenter.y - centerBias.y, buttonWidth, buttonHeight), "Resume"))
			{
				Time.timeScale = 1;

				guiTexture.color = new Color(0, 0, 0, 0);
				
				Aim.canAim = true;
				
				Screen.showCursor = false;
				Screen.lockCursor = true;				
			}
			// The quit button sits in an else branch, so it is not drawn on a GUI pass where the
			// tutorial button was clicked.
			if(GUI.Button(new Rect(windowStart.x + middleOffsetFromCenter.x - centerBias.x, windowStart.y + middleOffsetFromCenter.y - centerBias.y + verticalSpace + buttonHeight, buttonWidth, buttonHeight), "Play Tutorial"))
			{
				Time.timeScale = 1;

				startUp.GUIFadeOut();
				
				iTween.ValueTo(gameObject, iTween.Hash("time", 5f, "from", darkerAlpha, "to", 1, "onupdate", "OnUpdateAlpha", "oncomplete", "LoadTutorialLevel", "oncompletetarget", gameObject));
			}
			else if(GUI.Button(new Rect(windowStart.x + middleOffsetFromCenter.x - centerBias.x, windowStart.y + middleOffsetFromCenter.y - centerBias.y + verticalSpace * 2 + buttonHeight * 2, buttonWidth, buttonHeight), "Quit to MainMenu"))
			{
				Time.timeScale = 1;
				
				startUp.GUIFadeOut();
				
				iTween.ValueTo(gameObject, iTween.Hash("time", 5f, "from", darkerAlpha, "to", 1, "onupdate", "OnUpdateAlpha", "oncomplete", "LoadMainMenu", "oncompletetarget", gameObject));
			}					
		}
	}

	void OnUpdateAlpha(float value)
	{
		guiTexture.color = new Color(0, 0, 0, value);
	}

	void LoadMainMenu()
	{
		Application.LoadLevel(mainMenuLevelIndex);
	}

	void LoadTutorialLevel()
	{
		Application.LoadLevel(tutorialLevelIndex);
	}
}
