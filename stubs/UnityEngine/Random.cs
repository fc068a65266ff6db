// Stand-in for UnityEngine.Random (Unity engine).

namespace UnityEngine
{
	// One seeded generator for the whole game; setting the seed makes a run repeat. Main thread only.
	public static class Random
	{
		private static System.Random rng = new System.Random();

		public static void InitState(int seed)
		{
			rng = new System.Random(seed);
		}

		// 0..1, both ends included (24-bit steps, as a float can hold them exactly).
		public static float value
		{
			get { return rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
		}

		// min..max, max included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min..max-1; min when the range is empty.
		public static int Range(int min, int max)
		{
			if (min >= max)
			{
				return min;
			}
			return rng.Next(min, max);
		}
	}
}
