// Stand-in for Unity's math types (UnityEngine): Vector3, Quaternion, Ray, Mathf and Random, with the
// members that the scripts and the start call.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		/// <summary>
		/// A zero vector gives NaN components here, where Unity's normalized returns the zero
		/// vector.
		/// </summary>
		public Vector3 normalized => this * (1 / magnitude);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		/// <summary>
		/// Only a t above 1 is clamped, so a negative t extrapolates behind a; Unity's Lerp clamps
		/// t to 0..1.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Min(t, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		// Degrees about z, then about x, then about y.
		public static Quaternion Euler(float x, float y, float z) =>
			Eje(new Vector3(0, 1, 0), y) * Eje(new Vector3(1, 0, 0), x) * Eje(new Vector3(0, 0, 1), z);
		static Quaternion Eje(Vector3 e, float grados) {
			var s = (float)Math.Sin(grados * Math.PI / 360);
			return new Quaternion(e.x * s, e.y * s, e.z * s, (float)Math.Cos(grados * Math.PI / 360));
		}
		// Forward along the direction, with no roll.
		public static Quaternion LookRotation(Vector3 forward) {
			var f = forward.normalized;
			return Euler((float)(-Math.Asin(Math.Clamp(f.y, -1, 1)) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		/// <summary>
		/// The direction is kept as given, while Unity's Ray normalizes it; Physics.Raycast here
		/// normalizes its own copy.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public static class Mathf {
		public static float PingPong(float t, float length) {
			t %= 2 * length;
			return t > length ? 2 * length - t : t;
		}
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public static class Random {
		static readonly System.Random azar = new System.Random();
		public static float Range(float min, float max) => min + (max - min) * (float)azar.NextDouble();
		public static int Range(int min, int max) => azar.Next(min, max);
	}
}
