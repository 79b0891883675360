// Stand-in for the engine's math types (Vector2/3, Quaternion, Matrix4x4, Color, Color32, Rect, Mathf), written from the game's callers.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		internal static Vector3 Mul(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		internal float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + Mul(b - a, Mathf.Clamp01(t));
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		// Turns a towards b as directions and lerps the length.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float ma = a.magnitude, mb = b.magnitude;
			if (ma < 1e-6f || mb < 1e-6f) return Lerp(a, b, t);
			Vector3 na = Mul(a, 1f / ma), nb = Mul(b, 1f / mb);
			float dot = Math.Max(-1f, Math.Min(1f, na.x * nb.x + na.y * nb.y + na.z * nb.z));
			Vector3 rel = nb - Mul(na, dot);
			float rl = rel.magnitude;
			// When a and b point opposite ways, this stub falls back to a straight Lerp that
			// passes through the origin. The engine instead turns about an axis perpendicular to
			// a.
			if (rl < 1e-6f) return Lerp(a, b, t);
			float th = (float)Math.Acos(dot) * t;
			Vector3 dir = Mul(na, (float)Math.Cos(th)) + Mul(rel, (float)Math.Sin(th) / rl);
			return Mul(dir, ma + (mb - ma) * t);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		// Degrees, applied z, then x, then y (the engine's order).
		internal static Quaternion Euler(Vector3 e)
		{
			double r = Math.PI / 360.0;
			double cx = Math.Cos(e.x * r), sx = Math.Sin(e.x * r), cy = Math.Cos(e.y * r), sy = Math.Sin(e.y * r), cz = Math.Cos(e.z * r), sz = Math.Sin(e.z * r);
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
		}

		/// <summary>
		/// Angles come out signed here: x is between -90 and 90, and y and z are between -180 and
		/// 180. The engine's eulerAngles gives each angle between 0 and 360.
		/// </summary>
		internal Vector3 ToEuler()
		{
			double d = 180.0 / Math.PI, sinx = Math.Max(-1.0, Math.Min(1.0, 2.0 * (w * x - y * z)));
			if (Math.Abs(sinx) > 0.9999)
				return new Vector3((float)(Math.Asin(sinx) * d), (float)(Math.Atan2(-2.0 * (x * z - w * y), 1 - 2.0 * (y * y + z * z)) * d), 0f);
			return new Vector3((float)(Math.Asin(sinx) * d),
				(float)(Math.Atan2(2.0 * (x * z + w * y), 1 - 2.0 * (x * x + y * y)) * d),
				(float)(Math.Atan2(2.0 * (x * y + w * z), 1 - 2.0 * (x * x + z * z)) * d));
		}
	}

	// A mutable struct: callers set it in place through a field.
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

		public void SetTRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			float x = q.x, y = q.y, z = q.z, w = q.w;
			m00 = (1 - 2 * (y * y + z * z)) * s.x; m01 = 2 * (x * y - w * z) * s.y; m02 = 2 * (x * z + w * y) * s.z; m03 = pos.x;
			m10 = 2 * (x * y + w * z) * s.x; m11 = (1 - 2 * (x * x + z * z)) * s.y; m12 = 2 * (y * z - w * x) * s.z; m13 = pos.y;
			m20 = 2 * (x * z - w * y) * s.x; m21 = 2 * (y * z + w * x) * s.y; m22 = (1 - 2 * (x * x + y * y)) * s.z; m23 = pos.z;
			m30 = 0; m31 = 0; m32 = 0; m33 = 1;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color Lerp(Color a, Color b, float t) => LerpUnclamped(a, b, Mathf.Clamp01(t));
		internal static Color LerpUnclamped(Color a, Color b, float t) =>
			new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }
	}

	public struct Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float MoveTowards(float current, float target, float maxDelta) =>
			Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		public static float PingPong(float t, float length)
		{
			float l2 = length * 2f, r = t - (float)Math.Floor(t / l2) * l2;
			return length - Math.Abs(r - length);
		}
		// Halves go to the even number, like the engine's.
		public static float Round(float f) => (float)Math.Round(f);
		internal static float Clamp01(float t) => t < 0f ? 0f : t > 1f ? 1f : t;
	}
}
