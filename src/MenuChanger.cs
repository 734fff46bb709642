/*
 * A button that switches from its own menu to nextMenu. Hovering parks nextMenu at the next
 * position as a preview, not live and disabled; leaving moves it to the null position. Clicking
 * disables the current menu and slides it out left while nextMenu slides into the active position,
 * then makes nextMenu live when the tweens finish. Every handler skips its work while any iTween
 * runs on nextMenu, so a menu already in motion is not moved or reset.
 */
using UnityEngine;

public class MenuChanger : MenuElement3D
{
	//the submenu
	public Transform nextMenu;
	
	protected override void OnMouseEnter()
	{
		base.OnMouseEnter();

		if(live && iTween.Count(nextMenu.gameObject) == 0)
		{
			nextMenu.position = GameObject.Find ("NextMenuPos").transform.position;
			nextMenu.GetComponent<SubMenuManager>().SetLiveRecursively(false);
			nextMenu.GetComponent<SubMenuManager>().SetStateRecursively(MenuHelper.State.Disabled);
		}
	}
	
	protected override void OnMouseOver()
	{
		base.OnMouseOver();

		if(live && iTween.Count(nextMenu.gameObject) == 0)
		{
			nextMenu.position = GameObject.Find ("NextMenuPos").transform.position;
			nextMenu.GetComponent<SubMenuManager>().SetLiveRecursively(false);
			nextMenu.GetComponent<SubMenuManager>().SetStateRecursively(MenuHelper.State.Disabled);
		}
	}
	
	protected override void OnMouseExit()
	{
		base.OnMouseExit();

		if(live && iTween.Count(nextMenu.gameObject) == 0)
		{
			nextMenu.position = GameObject.Find ("NullthMenuPos").transform.position;
		}
	}
	
	protected virtual void OnMouseDown()
	{
		if(live && iTween.Count(nextMenu.gameObject) == 0)
		{
			alignRelativeTo.GetComponent<SubMenuManager>().SetLiveRecursively(false);
			alignRelativeTo.GetComponent<SubMenuManager>().SetStateRecursively(MenuHelper.State.Disabled);


			
			//get animation positions
			Vector3 activePos = GameObject.Find("ActiveMenuPos").transform.position;
			Vector3 nextPos = GameObject.Find("NextMenuPos").transform.position;
			Vector3 outerPos = GameObject.Find("LeftOuterPos").transform.position;
			
			//calculate normal and outer menu distance
			float normalDist = Vector3.Distance(activePos, nextPos);
			// The outgoing menu travels farther than nextMenu, so its time is multiplied by the
			// distance ratio to keep both moving at the same speed.
			float outerDist = Vector3.Distance(activePos, outerPos);
			float normalToOuterRatio = outerDist / normalDist;
			
			//set menu position
			nextMenu.position = nextPos;
			nextMenu.GetComponent<SubMenuManager>().SetLiveRecursively(false);
			nextMenu.GetComponent<SubMenuManager>().SetStateRecursively(MenuHelper.State.Disabled);

			//move main menu
			//time is spend synch * ratio to make them move same speed
			iTween.MoveTo(alignRelativeTo.gameObject, iTween.Hash("position", outerPos, "oncomplete" , "OnMovedInTarget", "oncompletetarget", this.gameObject ,"time", menuManager.menuChangeTime * normalToOuterRatio, "easetype", iTween.EaseType.linear));
			

			// Both tweens name OnMovedInTarget as their completion callback, so it runs twice per
			// switch; the second call repeats the same assignments.
			iTween.MoveTo(nextMenu.gameObject, iTween.Hash("position", activePos, "oncomplete" , "OnMovedInTarget", "oncompletetarget", this.gameObject ,"time", menuManager.menuChangeTime, "easetype", iTween.EaseType.linear));
		}
	}

	void OnMovedInTarget()
	{
		nextMenu.GetComponent<SubMenuManager>().SetLiveRecursively(true);
		nextMenu.GetComponent<SubMenuManager>().SetStateRecursively(MenuHelper.State.Normal);
	}
}
