// Stand-in for the Unity engine: the Quaternion struct (left-handed, Unity's Euler order Z, X, Y).
namespace UnityEngine
{
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion AngleAxis(float deg, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			if (n.sqrMagnitude == 0) return identity;
			double h = deg * System.Math.PI / 360;
			float s = (float)System.Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)System.Math.Cos(h));
		}

		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		/// <summary>
		/// Read-only here; Unity's Quaternion.eulerAngles also has a setter.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				// Rotation matrix of Ry * Rx * Rz: m12 = -sin x, m02/m22 give y, m10/m11 give z.
				double m02 = 2 * (x * z + y * w), m22 = 1 - 2 * (x * x + y * y), m12 = 2 * (y * z - x * w);
				double m10 = 2 * (x * y + z * w), m11 = 1 - 2 * (x * x + z * z);
				double m00 = 1 - 2 * (y * y + z * z), m20 = 2 * (x * z - y * w);
				double sx = -m12, ex, ey, ez;
				if (System.Math.Abs(sx) < 0.99999)
				{
					ex = System.Math.Asin(sx); ey = System.Math.Atan2(m02, m22); ez = System.Math.Atan2(m10, m11);
				}
				else
				{
					ex = System.Math.PI / 2 * System.Math.Sign(sx); ey = System.Math.Atan2(-m20, m00); ez = 0;
				}
				return new Vector3(Deg(ex), Deg(ey), Deg(ez));
			}
		}

		static float Deg(double rad)
		{
			double d = rad * 180 / System.Math.PI % 360;
			float f = (float)(d < 0 ? d + 360 : d);
			return f >= 360f ? 0f : f + 0f;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n == 0) return q;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude == 0) return identity;
			Vector3 r = Vector3.Cross(up, f).normalized;
			if (r.sqrMagnitude == 0)
			{
				// up is parallel to forward: the shortest turn from Vector3.forward onto f.
				if (f.z < -0.999999f) return new Quaternion(0, 1, 0, 0);
				float s = (float)System.Math.Sqrt(2 * (1 + f.z));
				return new Quaternion(-f.y / s, f.x / s, 0, s / 2);
			}
			Vector3 u = Vector3.Cross(f, r);
			// Matrix columns r, u, f; m[row][col].
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float tr = m00 + m11 + m22, k;
			if (tr > 0)
			{
				k = (float)System.Math.Sqrt(tr + 1) * 2;
				return new Quaternion((m21 - m12) / k, (m02 - m20) / k, (m10 - m01) / k, k / 4);
			}
			if (m00 > m11 && m00 > m22)
			{
				k = (float)System.Math.Sqrt(1 + m00 - m11 - m22) * 2;
				return new Quaternion(k / 4, (m01 + m10) / k, (m02 + m20) / k, (m21 - m12) / k);
			}
			if (m11 > m22)
			{
				k = (float)System.Math.Sqrt(1 + m11 - m00 - m22) * 2;
				return new Quaternion((m01 + m10) / k, k / 4, (m12 + m21) / k, (m02 - m20) / k);
			}
			k = (float)System.Math.Sqrt(1 + m22 - m00 - m11) * 2;
			return new Quaternion((m02 + m20) / k, (m12 + m21) / k, k / 4, (m10 - m01) / k);
		}
	}
}
