/*
 * Spins the object about a random axis in the x-y plane, with speed ramping linearly from 0 to the
 * configured value over time seconds and then held there.
 */
using UnityEngine;

public class MenuRotation : MonoBehaviour {

		public float time;
		public float speed;

		private Vector3 axis;
		
		void Start()
		{
		do
		{
			axis = new Vector3(Random.Range(1f, -1f), Random.Range(1f, -1f), 0);
		} while (axis == Vector3.zero);

		axis.Normalize();

		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", speed, "time", time, "easetype", iTween.EaseType.linear, "onupdate", "UpdateSpeed"));
		}

		void Update()
		{
			transform.Rotate(axis * speed * Time.deltaTime);
		}

		void UpdateSpeed(float i)
		{
			speed = i;
		}
}
