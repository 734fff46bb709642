/*
 * Pauses the tutorial on Escape by setting time scale to 0, darkening the guiTexture overlay,
 * blocking aim and freeing the cursor. While time is stopped, OnGUI draws three stacked buttons.
 * Resume undoes the pause. The other two buttons restart time, fade the overlay to opaque, disable
 * the tutorial manager, and load the chosen level through an iTween completion callback.
 */
using UnityEngine;

public class PauseMenuTutorial : MonoBehaviour {

	public TutorialManager em;
	public int mainMenuLevelIndex;
	public int realGameLevelIndex;
	public float fadeTime = 1;
	public float darkerAlpha = 0.35f;
	
	public float buttonWidth;
	public float buttonHeight;
	public float verticalSpace;
	public Vector2 middleOffsetFromCenter;
	public GUISkin guiSkin;
	
	public bool paused = false;

	private StartUp startUp;

	void Awake() {
		
		// Find Scripts
		startUp = GameObject.Find ("StartUp").GetComponent<StartUp> ();
		
	}
	
	void Update () {
		// Pause
		if (Input.GetKeyDown(KeyCode.Escape) && Time.timeScale != 0) {
			Time.timeScale = 0;
			guiTexture.color = new Color(0, 0, 0, darkerAlpha);
			Aim.canAim = false;
		
			Screen.showCursor = true;
			Screen.lockCursor = false;
		}
	}
	
	void OnGUI () {
		if (Time.timeScale == 0) {
			GUI.skin = guiSkin;
			
			Vector2 center = new Vector2(Screen.width/2, Screen.height /2);
			// Half the height of the whole stack: three buttons and two gaps. With height 40 and
			// gap 10 this is 70, so the buttons start at offsets -70, -20 and 30 from the shifted
			// centre.
			Vector2 halfSizeOfOne = new Vector2(buttonWidth/2, (3 * buttonHeight +  verticalSpace * 2f) / 2);
			
			
			if(GUI.Button(new Rect(center.x + middleOffsetFromCenter.x - halfSizeOfOne.x, center.y + middleOffsetFromCenter.y - halfSizeOfOne.y, buttonWidth, buttonHeight),"Resume")) {
				Time.timeScale = 1;
				guiTexture.color = new Color(0, 0, 0, 0);
				paused = false;
				Aim.canAim = true;
				
				Screen.showCursor = false;
				Screen.lockCursor = true;
			}
			if (GUI.Button (new Rect
			                       (center.x + middleOffsetFromCenter.x - halfSizeOfOne.x,
			                        center.y + middleOffsetFromCenter.y - halfSizeOfOne.y + verticalSpace + buttonHeight,
			                        buttonWidth, buttonHeight),
			                                 "Play for Real")) {
			                // Time scale is set back to 1 before the five-second fade starts,
			                // because the tween is not told to ignore time scale.
			                Time.timeScale = 1;
			                startUp.GUIFadeOut();
			                
				// Fades from the paused darkness up to full black. When it finishes, iTween calls
				// LoadRealLevel on this object.
				iTween.ValueTo(gameObject, iTween.Hash("time", 5.0f,
			                                       "from", darkerAlpha, "to", 1,
			                                       "onupdate", "OnUpdateAlpha",
			                                       "oncomplete", "LoadRealLevel",
			                                       "oncompletetarget", gameObject));
				
				em.enabled = false;

			} else if(GUI.Button(new Rect(center.x + middleOffsetFromCenter.x - halfSizeOfOne.x, 
			                              center.y + middleOffsetFromCenter.y - halfSizeOfOne.y
			                              + 2* verticalSpace + 2 * buttonHeight,
			                              buttonWidth,buttonHeight),"Quit to MainMenu")) {
				Time.timeScale = 1;
				startUp.GUIFadeOut();
				
				iTween.ValueTo(gameObject, iTween.Hash("time", 5.0f,
			                                       "from", darkerAlpha, "to", 1,
			                                       "onupdate", "OnUpdateAlpha",
			                                       "oncomplete", "LoadMainMenu",
			                                       "oncompletetarget", gameObject));
				em.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Keeps the overlay black and changes only its alpha.
	/// </summary>
	void OnUpdateAlpha(float value) {
		guiTexture.color = new Color(0, 0, 0, value);
	}

	void LoadMainMenu() {
		Application.LoadLevel (mainMenuLevelIndex);
	}

	void LoadRealLevel () {
		Application.LoadLevel (realGameLevelIndex);
	}
}
