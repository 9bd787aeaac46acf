// Stand-in for the Unity engine: Vector3, Vector4, Quaternion, Color, Mathf and Random, as the game's scripts use them.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public static Vector4 zero { get { return new Vector4(); } }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { Quaternion q = new Quaternion(); q.w = 1; return q; } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;

		public static float Sin(float f) { return (float)System.Math.Sin(f); }
		public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }
		public static int RoundToInt(float f) { return (int)System.Math.Round(f); }
	}

	public static class Random
	{
		static System.Random ms_pRand = new System.Random();

		public static int seed { set { ms_pRand = new System.Random(value); } }

		// max is exclusive.
		public static int Range(int min, int max) { return max <= min ? min : ms_pRand.Next(min, max); }
		/// <summary>
		/// Never returns max, since NextDouble stays below 1; Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (max - min) * (float)ms_pRand.NextDouble(); }
	}
}
