/*
 * Spins the object by x, y and z degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	public float x = 0.0f;
	public float y = 0.0f;
	public float z;
	
    void Update()
    {
		transform.Rotate( new Vector3( x, y, z ) * Time.deltaTime );
    }
}
