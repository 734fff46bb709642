/*
 * Counts the shared timeLimit down in real seconds while canCount is set and publishes the whole
 * seconds left, rounded up, e.g. 4.2 gives 5.
 */
using UnityEngine;

public class Countdown : MonoBehaviour {
	
	public static float timeLimit;
	public static int secondsLeft;
	public static bool canCount;
	
	void Awake ()
	{
		canCount = false;
	}
	
	void Update ()
	{
		if(timeLimit > 0 && canCount)
			timeLimit -= Time.deltaTime;
		
		secondsLeft = (int)Mathf.Ceil(timeLimit);
	}
}
