// Stand-in for the engine: the shared random generator, seedable with InitState.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random mRandom = new System.Random();

		public static void InitState(int seed)
		{
			mRandom = new System.Random(seed);
		}

		// A float in [0, 1).
		public static float value { get { return (float)mRandom.NextDouble(); } }

		// min inclusive, max exclusive (min when max <= min).
		public static int Range(int min, int max)
		{
			return max <= min ? min : mRandom.Next(min, max);
		}

		// min and max inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)mRandom.NextDouble();
		}
	}
}
