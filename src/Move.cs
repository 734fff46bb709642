/*
 * Turns the object about x by the vertical axis and about y by the negated horizontal axis, scaled
 * by speed and deltaTime so the rate does not depend on frame rate.
 */
using UnityEngine;

public class Move : MonoBehaviour {
	
	public float speed;
	
	private Transform myTransform;
	
	void Awake()
	{
		myTransform = transform;
	}
	
	void Update ()
	{
		float rotatePointX = Input.GetAxis("Vertical")*Time.deltaTime*speed;
		float rotatePointY = Input.GetAxis("Horizontal")*Time.deltaTime*speed*(-1);
		
		myTransform.Rotate(rotatePointX, rotatePointY, 0);
	}
}
