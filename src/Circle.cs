// Note: Make sure to add a 'LineRenderer' Component!

using UnityEngine;

public class Circle : MonoBehaviour {
	public int segments;
	public float radius;

	private LineRenderer line;
	 
	/* ========================================================================================================== */
	void Start () {
		line = gameObject.GetComponent<LineRenderer>();
		// One extra vertex repeats the start point so the line closes; local space keeps the
		// circle attached to the object.
		line.SetVertexCount(segments + 1);
		line.useWorldSpace = false;
		CreatePoints ();
	}
	 
	/* ========================================================================================================== */
	void CreatePoints () {
		float x, y;
		float z = 0f;
		float angle = 0f;

		for (int i = 0; i < (segments + 1); i++) {
			// Angle 0 gives the top point (0, radius), and later points advance by 360/segments
			// degrees.
			x = Mathf.Sin (Mathf.Deg2Rad * angle);
			y = Mathf.Cos (Mathf.Deg2Rad * angle);

			line.SetPosition (i, new Vector3(x, y, z) * radius);
			angle += (360f / segments);
		}
	}
}
