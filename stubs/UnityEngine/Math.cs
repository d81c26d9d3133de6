// Stand-in for Unity's math types (UnityEngine): vectors, rotations, colours, rays and random numbers.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		/// <summary>
		/// Unlike Unity's Vector3.Lerp, which clamps t to the range 0 to 1, this stub leaves t
		/// unclamped, so it extrapolates. For example, a = zero, b = (2, 0, 0) and t = 1.5 give (3,
		/// 0, 0) here, where Unity gives (2, 0, 0).
		/// </summary>
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode (); }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		static Quaternion Axis (Vector3 axis, float degrees)
		{
			double h = degrees * Math.PI / 360;
			float s = (float)Math.Sin (h);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (h));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z) { return Axis (Vector3.up, y) * Axis (Vector3.right, x) * Axis (Vector3.forward, z); }
		public static Quaternion Euler (Vector3 e) { return Euler (e.x, e.y, e.z); }
		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			float yaw = (float)(Math.Atan2 (f.x, f.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Asin (Math.Max (-1, Math.Min (1, f.y))) * 180 / Math.PI);
			return Euler (pitch, yaw, 0);
		}

		public Vector3 eulerAngles {
			get {
				double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				return new Vector3 (Deg (Math.Asin (Math.Max (-1, Math.Min (1, -m12)))), Deg (Math.Atan2 (m02, m22)), Deg (Math.Atan2 (m10, m11)));
			}
		}

		static float Deg (double radians)
		{
			double d = radians * 180 / Math.PI % 360;
			return (float)(d < -1e-4 ? d + 360 : Math.Max (d, 0));
		}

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
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f, 1); } }
		public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f, 1); } }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs (f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		/// <summary>max is left out.</summary>
		public static int Range (int min, int max) { return max > min ? random.Next (min, max) : min; }

		/// <summary>Both ends can come out.</summary>
		public static float Range (float min, float max) { return min + (max - min) * random.Next (0, (1 << 24) + 1) / (float)(1 << 24); }
	}
}
