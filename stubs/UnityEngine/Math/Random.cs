// Stand-in for the Unity engine's Random (math only): written for this build, not Unity's code.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random rng = new System.Random();

		// Uniform in [0, 1], both ends included.
		public static float value => rng.Next(0, 16777217) / 16777216f;

		public static float Range(float min, float max)
		{
			float result = min + (max - min) * value;
			return min <= max ? Mathf.Clamp(result, min, max) : Mathf.Clamp(result, max, min);
		}

		// max is exclusive; if max < min the result lies in (max, min].
		public static int Range(int min, int max)
		{
			if (min < max)
			{
				return rng.Next(min, max);
			}
			if (min == max)
			{
				return min;
			}
			return (int)(min - rng.NextInt64((long)min - max));
		}
	}
}
