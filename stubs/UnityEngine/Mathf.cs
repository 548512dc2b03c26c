// Stand-in for the Unity engine: Mathf
using System;

namespace UnityEngine {
	public struct Mathf {
		public const float PI = 3.14159274f;
		public const float Deg2Rad = 0.0174532924f;
		public const float Rad2Deg = 57.29578f;
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
		/// <summary>
		/// Returns the raw remainder; Unity also clamps the result to the range 0..length.
		/// </summary>
		public static float Repeat(float t, float length) { return t - Floor(t / length) * length; }
		public static int NextPowerOfTwo(int value) { int p = 1; while (p < value) p <<= 1; return p; }
	}
}
