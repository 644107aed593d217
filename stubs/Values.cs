// Stand-in for Unity's value types (UnityEngine): vectors, rotations, colours, rectangles and the
// maths helpers, with only what the game calls.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 (), one = new Vector3 (1, 1, 1), forward = new Vector3 (0, 0, 1);

		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

		/// <summary>
		/// Any index other than 0 or 1 gives z here, whereas Unity throws for indices outside 0 to
		/// 2; there is no setter either.
		/// </summary>
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }
		/// <summary>
		/// A zero vector gives NaN components here, since it divides by a magnitude of 0, whereas
		/// Unity returns the zero vector for a near-zero one.
		/// </summary>
		public Vector3 normalized { get { return this / magnitude; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator * (float f, Vector3 a) { return a * f; }
		public static Vector3 operator / (Vector3 a, float f) { return new Vector3 (a.x / f, a.y / f, a.z / f); }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public override string ToString () { return string.Format ("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion (0, 0, 0, 1);

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		// Degrees, turned about z, then x, then y, as in Unity.
		public static Quaternion Euler (float x, float y, float z)
		{
			float h = Mathf.Deg2Rad / 2;
			return new Quaternion (0, MathF.Sin (y * h), 0, MathF.Cos (y * h))
				* new Quaternion (MathF.Sin (x * h), 0, 0, MathF.Cos (x * h))
				* new Quaternion (0, 0, MathF.Sin (z * h), MathF.Cos (z * h));
		}

		// Looks along forward with no roll, the world's up above.
		public static Quaternion LookRotation (Vector3 forward)
		{
			float flat = MathF.Sqrt (forward.x * forward.x + forward.z * forward.z);
			return Euler (MathF.Atan2 (-forward.y, flat) * Mathf.Rad2Deg, MathF.Atan2 (forward.x, forward.z) * Mathf.Rad2Deg, 0);
		}

		// Each angle in degrees from 0 to 360.
		public Vector3 eulerAngles {
			get {
				return new Vector3 (
					Degrees (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
					Degrees (MathF.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					Degrees (MathF.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees (float radians) { return (radians * Mathf.Rad2Deg + 360) % 360; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color white = new Color (1, 1, 1), blue = new Color (0, 0, 1);
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	public static class Mathf
	{
		public const float PI = MathF.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI;
		public static int Min (int a, int b) { return Math.Min (a, b); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static int FloorToInt (float f) { return (int)MathF.Floor (f); }
		/// <summary>
		/// Math.Clamp throws when min is above max, while Unity's Mathf.Clamp does not throw.
		/// </summary>
		public static float Clamp (float value, float min, float max) { return Math.Clamp (value, min, max); }
		public static float Clamp01 (float value) { return Math.Clamp (value, 0, 1); }
		// Halves go to the even neighbour, as in Unity.
		public static float Round (float f) { return MathF.Round (f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		// The top is left out.
		public static int Range (int min, int max) { return random.Next (min, max); }
		// Both ends are in.
		public static float Range (float min, float max) { return min + (max - min) * random.Next (16777217) / 16777216f; }
	}
}
