// Stand-in for Unity 4's Mathf and Random (one System.Random, re-seeded by PlayerLoop.Boot).
using System;
namespace UnityEngine {
	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180;
		public static float Abs(float _f) { return Math.Abs(_f); }
		public static float Min(float _a, float _b) { return _a < _b ? _a : _b; }
		public static int Min(int _a, int _b) { return _a < _b ? _a : _b; }
		public static float Max(float _a, float _b) { return _a > _b ? _a : _b; }
		public static int Max(int _a, int _b) { return _a > _b ? _a : _b; }
		public static float Clamp(float _v, float _min, float _max) { return _v < _min ? _min : _v > _max ? _max : _v; }
		public static float Clamp01(float _v) { return Clamp(_v, 0, 1); }
		public static float Lerp(float _a, float _b, float _t) { return _a + (_b - _a) * Clamp01(_t); }
		public static int FloorToInt(float _f) { return (int)Math.Floor(_f); }
		public static int CeilToInt(float _f) { return (int)Math.Ceiling(_f); }
		public static int RoundToInt(float _f) { return (int)Math.Round(_f); }
		public static float Log10(float _f) { return (float)Math.Log10(_f); }
		public static float Sin(float _f) { return (float)Math.Sin(_f); }
		public static float Cos(float _f) { return (float)Math.Cos(_f); }
	}

	public static class Random {
		/// <summary>
		/// The seed is fixed at 0 here, so every run gives the same numbers; Unity's generator
		/// starts from a varying seed.
		/// </summary>
		static System.Random s_rnd = new System.Random(0);
		internal static void Seed(int _seed) { s_rnd = new System.Random(_seed); }
		// both ends inclusive, in either order
		public static float Range(float _min, float _max) { return _min + (_max - _min) * (float)(s_rnd.Next(0x1000001) / (double)0x1000000); }
		// max exclusive; with min > max the value lies in (max, min]
		public static int Range(int _min, int _max) { return _min <= _max ? s_rnd.Next(_min, _max) : _min - s_rnd.Next(_min - _max); }
	}
}
