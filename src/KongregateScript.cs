/*
 * Keeps itself alive across scene loads and asks the host web page to start the Kongregate API,
 * which calls OnKongregateAPILoaded with pipe-separated user info.
 */
using UnityEngine;

public class KongregateScript : MonoBehaviour
{
	public static string currPName = "Guest";

	void Start ()
	{
		DontDestroyOnLoad(this.gameObject);
	    Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('KongregateObject', 'OnKongregateAPILoaded');};" );
	}
	void OnKongregateAPILoaded(string userInfoString)
	{
		string[] userInfoParams = userInfoString.Split( "|"[0] );
		// The second field becomes the player name; "Guest" stays if the callback never comes.
		currPName = userInfoParams[1];
	}
}
