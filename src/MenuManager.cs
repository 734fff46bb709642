/*
 * Holds the shared settings that menu elements read, such as the font, a colour set per element
 * type, the target resolution and the menu change time, and brings the main menu in from the null
 * position.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
	/// <summary>
	/// One colour per MenuHelper state, read by MenuElement3D.Update.
	/// </summary>
	[System.Serializable]
	public class StateColors
	{
		public Color normal;
		public Color hover;
		public Color disabled;
	}
	
	public Font font;
	public Material fontMaterial;
	public int fontSize3DMenu;
	
	public Vector2 targetResolution;
	
	public float btnMovSpeed, btnMovScale;
	
	public float menuChangeTime;
	public StateColors buttonColors;
	public StateColors labelColors;
	public StateColors textFieldColors;
	
	[System.NonSerialized]
	public Vector3 lastMousePos;

	private void ResetAnimating()
	{
	}
	
	void Start ()
	{
	}

	public void KickInMenu()
	{
		//get animation positions
		Vector3 activePos = GameObject.Find("ActiveMenuPos").transform.position;
		Vector3 nextPos = GameObject.Find("NextMenuPos").transform.position;
		Vector3 nullPos = GameObject.Find("NullthMenuPos").transform.position;
		
		// The main menu is snapped to the null position first, so it always enters from there; its
		// time is scaled by the null-to-active distance over the normal step.
		GameObject mainMenu = GameObject.Find("MainMenu");
		mainMenu.transform.position = nullPos;
		
		//calculate normal and outer menu distance
		float normalDist = Vector3.Distance(activePos, nextPos);
		float nullDist = Vector3.Distance(activePos, nullPos);
		float normalToNullRatio = nullDist / normalDist;	

		iTween.MoveTo(mainMenu, iTween.Hash("position", activePos, "oncomplete" , "MoveComplete", "oncompletetarget", this.gameObject ,"time", menuChangeTime * normalToNullRatio, "easetype", iTween.EaseType.linear));
	}

	void MoveComplete()
	{
		GameObject.Find("MainMenu").GetComponent<SubMenuManager>().SetLiveRecursively(true);
		GameObject.Find("MainMenu").GetComponent<SubMenuManager>().SetStateRecursively(MenuHelper.State.Normal);
	}
}
