namespace Planetbase
{
	// Achievement for unlocking Robo Colony.
	//
	public class AchievementRoboColony : Achievement
	{
		/// <summary>
		/// Unlocks at 100 colonists or more only when bots outnumber a third of them. For example,
		/// 120 colonists need 41 bots, because 40 * 3 = 120 is not greater.
		/// </summary>
		public AchievementRoboColony()
		{
		}
		
		public override bool check()
		{
			// If there are (more than) 100 colonists, and colonist count is less than 3 times bot count.
			//
			int colonistCount = Character.getCountOfType<Colonist>();
			int botCount = Character.getCountOfType<Bot>();
			return colonistCount >= 100 && botCount * 3 > colonistCount;
		}
	}
}
