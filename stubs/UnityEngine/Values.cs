// Stand-in for the Unity engine: the Color, Rect and Bounds structs and the Mathf and Random classes.
namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
		public static Color clear => new Color(0, 0, 0, 0);
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
		public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture,
			"RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public struct Rect
	{
		float mx, my, mw, mh;
		public Rect(float x, float y, float width, float height) { mx = x; my = y; mw = width; mh = height; }
		public float x { get => mx; set => mx = value; }
		public float y { get => my; set => my = value; }
		public float width { get => mw; set => mw = value; }
		public float height { get => mh; set => mh = value; }
		public float xMin { get => mx; set { float r = xMax; mx = value; mw = r - value; } }
		public float xMax { get => mx + mw; set => mw = value - mx; }
		/// <summary>
		/// Unlike Unity's Rect, where yMin and yMax can also be set, these two can only be read
		/// here.
		/// </summary>
		public float yMin => my;
		public float yMax => my + mh;
		public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture,
			"(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", mx, my, mw, mh);
	}

	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 center { get; set; }
		public Vector3 extents { get; set; }
		public Vector3 size { get => extents * 2; set => extents = value * 0.5f; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
	}

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Abs(float f) => System.Math.Abs(f);
		public static int Abs(int i) => System.Math.Abs(i);
		public static float Ceil(float f) => (float)System.Math.Ceiling(f);
		public static float Floor(float f) => (float)System.Math.Floor(f);
		public static int FloorToInt(float f) => (int)System.Math.Floor(f);
		public static float Round(float f) => (float)System.Math.Round(f);
		public static int RoundToInt(float f) => (int)System.Math.Round(f);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Sign(float f) => f >= 0 ? 1f : -1f;
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
		public static float Sin(float f) => (float)System.Math.Sin(f);
		public static float Cos(float f) => (float)System.Math.Cos(f);
		public static float Acos(float f) => (float)System.Math.Acos(f);
		public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>
		/// Setting the seed restarts a System.Random, so a seed gives that class's sequence rather
		/// than Unity's. Unlike in Unity, the seed cannot be read back here.
		/// </summary>
		public static int seed { set => rng = new System.Random(value); }
		public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) =>
			min < max ? rng.Next(min, max) : min > max ? rng.Next(max + 1, min + 1) : min;
		public static Quaternion rotation
		{
			get
			{
				double u = rng.NextDouble(), a = 2 * System.Math.PI * rng.NextDouble(), b = 2 * System.Math.PI * rng.NextDouble();
				double p = System.Math.Sqrt(1 - u), q = System.Math.Sqrt(u);
				return new Quaternion((float)(p * System.Math.Sin(a)), (float)(p * System.Math.Cos(a)),
					(float)(q * System.Math.Sin(b)), (float)(q * System.Math.Cos(b)));
			}
		}
		public static Vector3 onUnitSphere
		{
			get
			{
				double z = 2 * rng.NextDouble() - 1, a = 2 * System.Math.PI * rng.NextDouble(), r = System.Math.Sqrt(1 - z * z);
				return new Vector3((float)(r * System.Math.Cos(a)), (float)(r * System.Math.Sin(a)), (float)z);
			}
		}
		public static Vector3 insideUnitSphere => onUnitSphere * (float)System.Math.Cbrt(rng.NextDouble());
	}
}
