/*
 * Sits on a menu root and sets state or live on every MenuElement3D below it at once, ignoring
 * their setStateRecursively flags; Start applies initialMenuState.
 */
using UnityEngine;

public class SubMenuManager : MonoBehaviour {

	public MenuHelper.State initialMenuState;
	
	protected virtual void Start () {
		SetStateRecursively(initialMenuState);
	}
	
	public void SetStateRecursively(MenuHelper.State menuState)
	{
		MenuElement3D[] subElements = GetComponentsInChildren<MenuElement3D>();
		foreach(MenuElement3D i in subElements)
		{
			i.state = menuState;
		}		
	}
	
	public void SetLiveRecursively(bool live)
	{
		MenuElement3D[] subElements = GetComponentsInChildren<MenuElement3D>();
		foreach(MenuElement3D i in subElements)
		{
			i.live = live;
		}		
	}
}
