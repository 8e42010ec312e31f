/*
 * Holds one instance of each achievement in a fixed array. get hands out that same array, so every
 * caller shares it.
 */
namespace Planetbase
{
	public static class AchievementList
	{
		private static Achievement[] mAchievements = {
			new AchievementCapitalist(),
			new AchievementCyberMiner(),
			new AchievementHighSpirits(),
			new AchievementRoboColony(),
			new AchievementStargazer()
		};

		public static Achievement[] get()
		{
			return mAchievements;
		}

		public static int getCount()
		{
			return mAchievements.Length;
		}
	}
}
