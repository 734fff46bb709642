/*
 * Moves a screen-space aim point with the mouse and turns either the two primary guns or the
 * secondary gun toward it, and the space key swaps between the two gun sets. The static fields are
 * shared with other scripts: Crosshair draws at targetCenter, and canAim gates all input. A swap
 * first clears canAim, tweens the aim back to screen centre through CenterAim and rotates the guns
 * with iTween. Only the completion callback, SwitchToSG or SwitchToPG, flips the active flags,
 * zeroes the offset and sets canAim again. Update reads the camera component on this same object.
 */
using UnityEngine;

public class Aim : MonoBehaviour
{
	public float sensitivity;
	public float limitRadius; // 0 <> 1
	public float speed;
	
	public GameObject rightGun;
	public GameObject leftGun;
	
	public GameObject secondaryGun;
	public GameObject secondaryGunHolder;
	
	public float switchTime;
	
	public static Vector2 targetCenter;
	public static bool canAim;
	public static bool primaryActive;
	/// <summary>
	/// Mouse offset from origo in pixels, kept within a circle of radius limit.
	/// </summary>
	public static Vector2 currentPoint;
	public static bool secondaryActive;
	
	/// <summary>
	/// Pixel radius taken as Screen.width * limitRadius, e.g. 1920 * 0.25 = 480.
	/// </summary>
	private float limit;
	private Vector2 origo;
	private Vector2 lastPoint;
	
	private Transform rGTransform;
	private Transform lGTransform;
	private Transform sGTransform;
	
	private Vector3 aimRG;
	private Vector3 aimLG;
	private Vector3 aimSG;
	
	void Start ()
	{
		// calculate origo
		origo = new Vector2(Screen.width / 2, Screen.height / 2);
		// calculate limit
		limit = Screen.width * limitRadius;

		targetCenter = new Vector2(Screen.width / 2, Screen.height / 2);
		
		rGTransform = rightGun.transform;
		lGTransform = leftGun.transform;
		sGTransform = secondaryGun.transform;
		
		canAim = false;
		primaryActive = true;
		secondaryActive = false;
	}
	
	void Update()
	{
		if(canAim)
		{
			// Each frame's smoothing starts from where the aim is now, not from the raw mouse
			// target.
			lastPoint = targetCenter;
		
			// calculate current toucg point
			currentPoint.x += Input.GetAxis("Mouse X") * sensitivity;
			currentPoint.y += Input.GetAxis("Mouse Y") * sensitivity;
		
			// Caps the offset's length without changing its direction, e.g. with limit 480 the
			// offset (600, 0) becomes (480, 0).
			currentPoint = Vector2.ClampMagnitude(currentPoint, limit);			
			Vector2 destination = currentPoint + origo;
			
			// Eases targetCenter part of the way toward destination at rate speed, so the aim
			// trails the mouse.
			targetCenter = iTween.Vector2Update(lastPoint, destination, speed);
		}
		
		// Switches from primary to secondary: the holder swings to zero local rotation and
		// SwitchToSG runs when it finishes.
		if (Input.GetKeyDown("space") && !secondaryActive && canAim)
		{
			canAim = false;
			iTween.ValueTo(gameObject, iTween.Hash("from", targetCenter, "to", origo, "time", switchTime, 
				"easetype", iTween.EaseType.easeInOutSine, "onupdate", "CenterAim"));
			
			iTween.RotateTo(secondaryGunHolder, iTween.Hash("rotation", Vector3.zero, "time", switchTime, 
				"easetype", iTween.EaseType.easeOutSine, "islocal", true, "oncomplete", "SwitchToSG", "oncompletetarget", gameObject));
		}
		else if (Input.GetKeyDown("space") && secondaryActive && canAim && SecondaryShot.finished)
		{
			// Switches back to primary, but only once SecondaryShot.finished is set; guns return
			// to the angles saved in SwitchToSG.
			canAim = false;
			
			iTween.ValueTo(gameObject, iTween.Hash("from", targetCenter, "to", origo, "time", switchTime, 
				"easetype", iTween.EaseType.easeInOutSine, "onupdate", "CenterAim"));
			
			iTween.RotateTo(rightGun, iTween.Hash("rotation", aimRG, "islocal", true, "time", switchTime, 
				"easetype", iTween.EaseType.easeInOutSine));
			
			// Only this tween carries oncomplete, so SwitchToPG runs once rather than once per
			// gun.
			iTween.RotateTo(leftGun, iTween.Hash("rotation", aimLG, "islocal", true, "time", switchTime, 
				"easetype", iTween.EaseType.easeInOutSine, "oncomplete", "SwitchToPG", "oncompletetarget", gameObject));
		}
		
		// Projects the aim point to a world point 20 units in front of the camera for LookAt.
		Vector3 worldPoint = camera.ScreenToWorldPoint(new Vector3(targetCenter.x, targetCenter.y, 20));
		
		if(primaryActive)
		{
			rGTransform.LookAt(worldPoint, transform.up);
			lGTransform.LookAt(worldPoint, transform.up);
		}
		
		if(secondaryActive)
		{
			sGTransform.LookAt(worldPoint, transform.up);
		}
	}
	
	/// <summary>
	/// Recentres the aim without touching the active or canAim flags.
	/// </summary>
	public void OutCenter()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", targetCenter, "to", origo, "time", switchTime, 
			"easetype", iTween.EaseType.easeInOutSine, "onupdate", "CenterAim"));
	}
	
	void CenterAim(Vector2 i)
	{
		targetCenter = i;
	}
	
	void SwitchToSG()
	{
		secondaryActive = true;
		primaryActive = false;
		
		currentPoint = Vector2.zero;
		canAim = true;
		
		// Saves the primary guns' aim angles before they are tucked into the fixed poses below.
		aimRG = rGTransform.localEulerAngles;
		aimLG = lGTransform.localEulerAngles;
		
		iTween.RotateTo(rightGun, iTween.Hash("rotation", new Vector3(15, 10, 0), "islocal", true, "time", switchTime, 
			"easetype", iTween.EaseType.easeInOutSine));
		
		iTween.RotateTo(leftGun, iTween.Hash("rotation", new Vector3(15, -10, 0), "islocal", true, "time", switchTime, 
			"easetype", iTween.EaseType.easeInOutSine));
	}
	
	void SwitchToPG()
	{
		primaryActive = true;
		secondaryActive = false;
		
		currentPoint = Vector2.zero;
		canAim = true;
		
		// Swings the secondary holder back out to 60 degrees on x, reversing the zero rotation
		// used when switching to it.
		iTween.RotateTo(secondaryGunHolder, iTween.Hash("rotation", new Vector3(60, 0, 0), "time", switchTime, 
			"easetype", iTween.EaseType.easeInSine, "islocal", true));
	}
}
