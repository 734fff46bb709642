// Stand-in for the Unity engine: Transform, the parent tree with local and world pose (no scale).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Transform up_;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return up_; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (up_ != null) up_.children.Remove(this);
				up_ = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform root { get { return up_ == null ? this : up_.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Matches only direct children by name; Unity's Transform.Find also follows paths such as
		/// "a/b".
		/// </summary>
		public Transform Find(string childName)
		{
			foreach (Transform t in children) if (t.name == childName && !t.destroyed) return t;
			return null;
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return up_ == null ? lp : up_.TransformPoint(lp); }
			set { lp = up_ == null ? value : up_.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return up_ == null ? lr : up_.rotation * lr; }
			set { lr = up_ == null ? value : Quaternion.Inverse(up_.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>
		/// Ignores scale, as this Transform keeps none; Unity's TransformPoint applies scale too.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * p; }
		public Vector3 InverseTransformPoint(Vector3 p) { return Quaternion.Inverse(rotation) * (p - position); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 f = worldPosition - position;
			if (f.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(f, worldUp);
		}
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void Rotate(Vector3 eulerAngles) { lr = lr * Quaternion.Euler(eulerAngles); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	}
}
