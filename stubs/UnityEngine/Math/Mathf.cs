// Stand-in for the Unity engine's Mathf (math only): written for this build, not Unity's code.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Epsilon = float.Epsilon;
		public const float Rad2Deg = 180f / PI;

		private static readonly int[] perm = BuildPermutation();

		public static float Abs(float f) => Math.Abs(f);

		public static float Max(float a, float b) => a > b ? a : b;

		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
			{
				return min;
			}
			if (value > max)
			{
				return max;
			}
			return value;
		}

		public static float Clamp01(float value) => Clamp(value, 0f, 1f);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;

		public static float Sign(float f) => f >= 0f ? 1f : -1f;

		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Log(float f) => (float)Math.Log(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);

		/// <summary>
		/// This stub builds its noise from its own shuffled table, so its values need not match
		/// Unity's at the same point. It also clamps the result to [0, 1], while Unity's result may
		/// fall slightly below 0 or above 1.
		/// </summary>
		public static float PerlinNoise(float x, float y)
		{
			double fx = Math.Floor((double)x);
			double fy = Math.Floor((double)y);
			int xi = (int)((long)fx & 255);
			int yi = (int)((long)fy & 255);
			float xf = (float)(x - fx);
			float yf = (float)(y - fy);
			float u = Fade(xf);
			float v = Fade(yf);
			int aa = perm[perm[xi] + yi];
			int ab = perm[perm[xi] + yi + 1];
			int ba = perm[perm[xi + 1] + yi];
			int bb = perm[perm[xi + 1] + yi + 1];
			float bottom = LerpUnclamped(Grad(aa, xf, yf), Grad(ba, xf - 1f, yf), u);
			float top = LerpUnclamped(Grad(ab, xf, yf - 1f), Grad(bb, xf - 1f, yf - 1f), u);
			return Clamp01(0.5f + 0.5f * LerpUnclamped(bottom, top, v));
		}

		private static float Fade(float t)
		{
			return t * t * t * (t * (t * 6f - 15f) + 10f);
		}

		private static float Grad(int hash, float x, float y)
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

		private static int[] BuildPermutation()
		{
			int[] p = new int[512];
			for (int i = 0; i < 256; i++)
			{
				p[i] = i;
			}
			uint state = 0x9E3779B9u;
			for (int i = 255; i > 0; i--)
			{
				state ^= state << 13;
				state ^= state >> 17;
				state ^= state << 5;
				int j = (int)(state % (uint)(i + 1));
				int tmp = p[i];
				p[i] = p[j];
				p[j] = tmp;
			}
			for (int i = 0; i < 256; i++)
			{
				p[256 + i] = p[i];
			}
			return p;
		}
	}
}
