/*
 * A menu button that, when clicked while live, disables its whole menu, slides it out to the left
 * outer position and then draws an immediate-mode high score window. The score list is fetched at
 * click time, but the window only appears once the slide-out tween calls OnMovedOut. The window's
 * Back button hides it and asks the MenuManager to bring the main menu back in.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighscoreButton : MenuElement3D {

	private bool showGUI = false;
	/// <summary>
	/// Starts empty in Awake and is replaced wholesale by RefreshList on each click.
	/// </summary>
	private List<ScoreManager.HighScoreEntry> highScoreEntries;
	
	public GUISkin skin;

	public int titleFontSize;
	public int otherLabelFontSize;

	public Rect box;
	public Rect backButton;
	
	public Rect windowTitle;
	public Rect nameLabel;
	public Rect score;
	public Rect dateLabel;

	public float entryTitleEntryVertSpace;
	public float entryEntryVertSpace;
	public float entryHeight;
	public float entryStartY;

	void Awake () 
	{
		highScoreEntries = new List<ScoreManager.HighScoreEntry>();
	}

	private void RefreshList()
	{
		highScoreEntries = ScoreManager.LocalGetTopX();
	}

	void OnMouseDown()
	{
		if(live)
		{
			alignRelativeTo.GetComponent<SubMenuManager>().SetLiveRecursively(false);
			alignRelativeTo.GetComponent<SubMenuManager>().SetStateRecursively(MenuHelper.State.Disabled);

			Vector3 activePos = GameObject.Find("ActiveMenuPos").transform.position;
			Vector3 nextPos = GameObject.Find("NextMenuPos").transform.position;
			Vector3 outerPos = GameObject.Find("LeftOuterPos").transform.position;

			float normalDist = Vector3.Distance(activePos, nextPos);
			float outerDist = Vector3.Distance(activePos, outerPos);
			// Scales the tween time by distance so this longer move runs at the same speed as a
			// normal menu change; an outer distance of 15 against a normal distance of 10 gives
			// 1.5 times menuChangeTime.
			float normalToOuterRatio = outerDist / normalDist;

			iTween.MoveTo(alignRelativeTo.gameObject, iTween.Hash("position", outerPos, "oncomplete" , "OnMovedOut", "oncompletetarget", gameObject, "time", menuManager.menuChangeTime * normalToOuterRatio, "easetype", iTween.EaseType.linear));

			RefreshList();
		}
	}

	void OnMovedOut()
	{
		showGUI = true;
	}

	void OnGUI()
	{
		if(showGUI)
		{
			GUI.skin = skin;

			// Layout rects are authored for targetResolution and stretched per axis; at 1920 wide
			// against a target of 1280 every x value and width is multiplied by 1.5.
			float guiRatioX = Screen.width / menuManager.targetResolution.x;
			float guiRatioY = Screen.height / menuManager.targetResolution.y;
			
			Rect finalBox = new Rect(box.x * guiRatioX, box.y * guiRatioY, box.width * guiRatioX, box.height * guiRatioY);
			Rect finalBackButton = new Rect(backButton.x * guiRatioX, backButton.y * guiRatioY, backButton.width * guiRatioX, backButton.height * guiRatioY);

			Rect finalWindowTitle = new Rect(windowTitle.x * guiRatioX, windowTitle.y * guiRatioY, windowTitle.width * guiRatioX, windowTitle.height * guiRatioY);

			float height = entryHeight * guiRatioY;
			float startY = entryStartY * guiRatioY;

			Rect finalNameLabel = new Rect(nameLabel.x * guiRatioX, startY, nameLabel.width * guiRatioX, height);
			Rect finalScore = new Rect(score.x * guiRatioX, startY, score.width * guiRatioX, height);
			Rect finalDateLabel = new Rect(dateLabel.x * guiRatioX, startY, dateLabel.width * guiRatioX, height);

			GUI.Box(finalBox, string.Empty);

			GUI.skin.label.fontSize = titleFontSize;

			GUI.Label(finalWindowTitle, "Top " + ScoreManager.topHowMany.ToString () + " Scores");

			GUI.skin.label.fontSize = otherLabelFontSize;

			GUI.Label(finalNameLabel, "Name");
			GUI.Label(finalScore, "Score");

			// The first row sits entryTitleEntryVertSpace below the column headers, and each later
			// row adds entryEntryVertSpace plus the row height, so with startY 100, spacing 20,
			// gap 5 and height 30, row 2 lands at 100 + 20 + 35 * 2 = 190.
			if(highScoreEntries.Count != 0)
			{
				GUI.Label(new Rect(finalNameLabel.x, finalNameLabel.y + entryTitleEntryVertSpace, finalNameLabel.width, height), highScoreEntries[0].pName);

				GUI.Label(new Rect(finalScore.x, finalScore.y + entryTitleEntryVertSpace, finalScore.width, height), highScoreEntries[0].score.ToString());

				for(int i = 1; i < highScoreEntries.Count; i++)
				{
					GUI.Label(new Rect(finalNameLabel.x, startY + entryTitleEntryVertSpace + (entryEntryVertSpace + height) * i, finalNameLabel.width, height), highScoreEntries[i].pName);

					GUI.Label(new Rect(finalScore.x, startY + entryTitleEntryVertSpace + (entryEntryVertSpace + height) * i, finalScore.width, height), highScoreEntries[i].score.ToString());
				}
			}

			// Hiding the window first keeps it from drawing over the main menu while KickInMenu
			// slides that menu back in.
			if(GUI.Button(finalBackButton, "Back"))
			{
				showGUI = false;
				GameObject.FindWithTag("MenuRoot").GetComponent<MenuManager>().KickInMenu();
			}
		}
	}

}
