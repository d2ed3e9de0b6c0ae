// Stand-in for the Unity engine (not Unity): the math types, with Unity's conventions (left-handed,
// y up, Euler angles applied z, then x, then y).
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0f, 0f); } }

		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
		public override string ToString () { return $"({x:F2}, {y:F2})"; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Any index other than 0 and 1 gives z here, whereas Unity throws for an index outside 0
		/// to 2.
		/// </summary>
		public float this [int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3 (1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3 (0f, 0f, -1f); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		// Equal when closer than 1e-5, as in Unity.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode () { return (x, y, z).GetHashCode (); }
		public override string ToString () { return $"({x:F2}, {y:F2}, {z:F2})"; }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		/// <summary>
		/// AngleAxis is private in this stub and is only called with unit axes; in Unity it is
		/// public.
		/// </summary>
		static Quaternion AngleAxis (float degrees, Vector3 axis) {
			double half = degrees * Math.PI / 360.0;
			var v = axis * (float)Math.Sin (half);
			return new Quaternion (v.x, v.y, v.z, (float)Math.Cos (half));
		}

		/// <summary>
		/// Only the Vector3 form exists here; Unity also takes three separate floats.
		/// </summary>
		public static Quaternion Euler (Vector3 euler) {
			return AngleAxis (euler.y, Vector3.up) * AngleAxis (euler.x, Vector3.right) * AngleAxis (euler.z, Vector3.forward);
		}

		/// <summary>The rotation whose forward is forward and whose up lies toward upwards.</summary>
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards) {
			var f = forward.normalized;
			// A zero forward gives identity silently here, whereas Unity also logs that the
			// viewing vector is zero. Upwards also lacks Unity's default of Vector3.up.
			if (f == Vector3.zero) {
				return identity;
			}
			var r = Vector3.Cross (upwards, f).normalized;
			var u = Vector3.Cross (f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0f) {
				float s = (float)Math.Sqrt (trace + 1f) * 2f;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4f);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt (1f + r.x - u.y - f.z) * 2f;
				return new Quaternion (s / 4f, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float)Math.Sqrt (1f + u.y - r.x - f.z) * 2f;
				return new Quaternion ((u.x + r.y) / s, s / 4f, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = (float)Math.Sqrt (1f + f.z - r.x - u.y) * 2f;
			return new Quaternion ((f.x + r.z) / t, (f.y + u.z) / t, t / 4f, (r.y - u.x) / t);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp (t, 0f, 1f);
			float cos = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = 1f;
			if (cos < 0f) {
				cos = -cos;
				sign = -1f;
			}
			float wa = 1f - t, wb = t;
			if (cos < 0.9995f) {
				double angle = Math.Acos (cos), sin = Math.Sin (angle);
				wa = (float)(Math.Sin (wa * angle) / sin);
				wb = (float)(Math.Sin (wb * angle) / sin);
			}
			wb *= sign;
			var q = new Quaternion (wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float n = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var u = new Vector3 (q.x, q.y, q.z);
			var t = 2f * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}

		public override string ToString () { return $"({x:F3}, {y:F3}, {z:F3}, {w:F3})"; }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp (Color a, Color b, float t) {
			t = Math.Clamp (t, 0f, 1f);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString () { return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"; }
	}

	public static class Mathf {
		public static float Abs (float f) {
			return Math.Abs (f);
		}

		// Math.Round: a half goes to the even number, as in Unity.
		public static int RoundToInt (float f) {
			return (int)Math.Round (f);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public enum Space { World, Self }

	/// <summary>Named only in an alias of Controls_Multitouch_new.</summary>
	public static class Random {
	}
}
