// Stand-in for the Unity engine's math types: only the members that the game's scripts, the HOTween
// replacement and the example use.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 up => new Vector2(0, 1);
		/// <summary>
		/// Any index other than 0 gives y, unlike Unity, which throws for indices outside 0 and 1.
		/// </summary>
		public float this[int i] => i == 0 ? x : y;
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public override string ToString() => string.Format("({0:F2}, {1:F2})", x, y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		/// <summary>
		/// t is not clamped here, unlike Unity's Vector3.Lerp, which clamps it to 0..1.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
		public override string ToString() => string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	// Turns about z alone: the game is 2D.
	public struct Quaternion {
		public float angle;
		public static Quaternion identity => new Quaternion();
		public static Quaternion Euler(float x, float y, float z) => new Quaternion{ angle = z };
		public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion{ angle = axis.z < 0 ? -angle : angle };
		// Takes the shorter way round.
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion{ angle = a.angle + (((b.angle - a.angle) % 360 + 540) % 360 - 180) * Mathf.Clamp(t, 0, 1) };
		public static Vector3 operator *(Quaternion q, Vector3 v){
			float r = q.angle * Mathf.Deg2Rad, cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)Math.PI / 180, Rad2Deg = 180 / (float)Math.PI;
		public static float Abs(float f) => Math.Abs(f);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
	}
}
