// Stand-in for the engine: the current quality level (an index into the project's levels).
namespace UnityEngine
{
	public static class QualitySettings
	{
		private static int mLevel;

		public static int GetQualityLevel()
		{
			return mLevel;
		}

		public static void SetQualityLevel(int index)
		{
			mLevel = index;
		}
	}
}
