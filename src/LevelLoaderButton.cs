/*
 * A menu button that, when clicked while live, hands levelIndex and fadeDuration to the main
 * camera's CamFadeBlack, then disables its menu and slides it to the left outer position at the
 * speed of a normal menu change. Nothing here waits for that slide to finish.
 */
using UnityEngine;

public class LevelLoaderButton : MenuElement3D {

	public float fadeDuration;
	public int levelIndex = 0;

	void OnMouseDown()
	{
		if(live)
		{
			GameObject.FindWithTag("MainCamera").GetComponent<CamFadeBlack>().FadeBlackNLoadLevel(levelIndex, fadeDuration);

			alignRelativeTo.GetComponent<SubMenuManager>().SetLiveRecursively(false);
			alignRelativeTo.GetComponent<SubMenuManager>().SetStateRecursively(MenuHelper.State.Disabled);
			
			Vector3 activePos = GameObject.Find("ActiveMenuPos").transform.position;
			Vector3 nextPos = GameObject.Find("NextMenuPos").transform.position;
			Vector3 outerPos = GameObject.Find("LeftOuterPos").transform.position;
			
			float normalDist = Vector3.Distance(activePos, nextPos);
			float outerDist = Vector3.Distance(activePos, outerPos);
			float normalToOuterRatio = outerDist / normalDist;
			
			iTween.MoveTo(alignRelativeTo.gameObject, iTween.Hash("position", outerPos, "time", menuManager.menuChangeTime * normalToOuterRatio, "easetype", iTween.EaseType.linear));
		}
	}

}
