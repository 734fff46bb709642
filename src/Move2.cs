/*
 * Each physics step, pushes the rigidbody along its own up and right axes for WASD or arrow keys.
 * ForceMode.Acceleration ignores mass, and holding opposite keys cancels out.
 */
using UnityEngine;

public class Move2 : MonoBehaviour
{
	public float force;
	public float limit;
	
	private Transform myTransform;
	
	void Start()
	{
		myTransform = transform;
	}
	
	void FixedUpdate ()
	{
		if (Input.GetKey("w") || Input.GetKey("up"))
		{
			rigidbody.AddForce(myTransform.up * force, ForceMode.Acceleration);
		}
		if (Input.GetKey("s") || Input.GetKey("down"))
		{
			rigidbody.AddForce(myTransform.up * -1 * force, ForceMode.Acceleration);
		}
		if (Input.GetKey("a") || Input.GetKey("left"))
		{
			rigidbody.AddForce(myTransform.right * -1 * force, ForceMode.Acceleration);
		}
		if (Input.GetKey("d") || Input.GetKey("right"))
		{
			rigidbody.AddForce(myTransform.right * force, ForceMode.Acceleration);
		}
	}
}
