// Stand-in for the Unity engine (UnityEngine): vectors, rotations, matrices, colours, bounds, Mathf and Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		internal static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public void Normalize()
		{
			float m = magnitude;
			this = m > 1e-5f ? this / m : zero;
		}
		internal Vector3 normalized { get { Vector3 v = this; v.Normalize(); return v; } }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		/// <summary>
		/// Any index other than 0 or 1 reads and writes z in this stub, whereas Unity's Vector3
		/// indexer throws for indices outside 0 to 2.
		/// </summary>
		internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return Dot(d, d) < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis.Normalize();
			float h = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		// Unity's order: rotate about z, then x, then y (all in world axes).
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal Quaternion inverse { get { return new Quaternion(-x, -y, -z, w); } }

		internal Vector3 Rotate(Vector3 v)
		{
			// v + 2w(q x v) + 2 q x (q x v)
			Vector3 q = new Vector3(x, y, z);
			Vector3 t = Cross(q, v) * 2;
			return v + t * w + Cross(q, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public Vector3 eulerAngles
		{
			get
			{
				// Rotation matrix of Ry * Rx * Rz: m12 = -sin(x), m02/m22 give y, m10/m11 give z.
				float m12 = 2 * (y * z - x * w), m02 = 2 * (x * z + y * w), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + z * w), m11 = 1 - 2 * (x * x + z * z);
				float m00 = 1 - 2 * (y * y + z * z), m01 = 2 * (x * y - z * w);
				float sx = Math.Clamp(-m12, -1f, 1f);
				float ex = (float)Math.Asin(sx), ey, ez;
				if (Math.Abs(sx) < 0.99999f) { ey = (float)Math.Atan2(m02, m22); ez = (float)Math.Atan2(m10, m11); }
				else { ey = (float)Math.Atan2(sx * m01, m00); ez = 0; }
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
			set { this = Euler(value.x, value.y, value.z); }
		}

		static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }
	}

	public struct Matrix4x4
	{
		// The rotation-and-scale part (rows).
		Vector3 r0, r1, r2;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			// The position argument is ignored: this stub keeps only rotation and scale, which is
			// all MultiplyVector uses, as in Unity.
			Vector3 c0 = q.Rotate(new Vector3(s.x, 0, 0)), c1 = q.Rotate(new Vector3(0, s.y, 0)), c2 = q.Rotate(new Vector3(0, 0, s.z));
			Matrix4x4 m;
			m.r0 = new Vector3(c0.x, c1.x, c2.x);
			m.r1 = new Vector3(c0.y, c1.y, c2.y);
			m.r2 = new Vector3(c0.z, c1.z, c2.z);
			return m;
		}

		public Vector3 MultiplyVector(Vector3 v) { return new Vector3(Vector3.Dot(r0, v), Vector3.Dot(r1, v), Vector3.Dot(r2, v)); }
	}

	public struct Color
	{
		/// <summary>
		/// Only alpha exists in this stub; Unity's Color also carries r, g and b.
		/// </summary>
		public float a;
	}

	public struct Bounds
	{
		internal Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 center { get; }
		internal Vector3 size { get; }
		internal Vector3 min { get { return center - size / 2; } }
		internal Vector3 max { get { return center + size / 2; } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		// Halves go to the even neighbour (Math.Round's default).
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		// The shortest signed difference of two angles in degrees, in -180..180.
		public static float DeltaAngle(float current, float target)
		{
			float d = (target - current) % 360;
			if (d < 0) d += 360;
			return d > 180 ? d - 360 : d;
		}

		// 2D gradient noise: random gradients on the integer lattice, blended with a quintic fade.
		static readonly int[] perm = MakePermutation();

		static int[] MakePermutation()
		{
			int[] p = new int[512];
			// The fixed seed makes the noise repeat from run to run, but its values are not
			// Unity's. Unity's PerlinNoise may also return slightly below 0 or above 1, which the
			// final Clamp here prevents.
			System.Random rng = new System.Random(1337);
			for (int i = 0; i < 256; i++) p[i] = i;
			for (int i = 255; i > 0; i--) { int j = rng.Next(i + 1); int k = p[i]; p[i] = p[j]; p[j] = k; }
			for (int i = 0; i < 256; i++) p[256 + i] = p[i];
			return p;
		}

		static float Grad(int hash, float x, float y)
		{
			switch (hash & 7)
			{
				case 0: return x + y;
				case 1: return -x + y;
				case 2: return x - y;
				case 3: return -x - y;
				case 4: return x;
				case 5: return -x;
				case 6: return y;
				default: return -y;
			}
		}

		static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }

		public static float PerlinNoise(float x, float y)
		{
			int xi = (int)Math.Floor(x), yi = (int)Math.Floor(y);
			float xf = x - xi, yf = y - yi;
			xi &= 255; yi &= 255;
			int aa = perm[perm[xi] + yi], ab = perm[perm[xi] + yi + 1], ba = perm[perm[xi + 1] + yi], bb = perm[perm[xi + 1] + yi + 1];
			float u = Fade(xf), v = Fade(yf);
			float x1 = Lerp(Grad(aa, xf, yf), Grad(ba, xf - 1, yf), u);
			float x2 = Lerp(Grad(ab, xf, yf - 1), Grad(bb, xf - 1, yf - 1), u);
			return Clamp((Lerp(x1, x2, v) + 1) / 2, 0, 1);
		}
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random();
		/// <summary>
		/// NextDouble never returns 1, so value here stays below 1, while Unity's Random.value can
		/// return 1.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }
	}
}
