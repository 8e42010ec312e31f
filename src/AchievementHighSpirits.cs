namespace Planetbase
{
	// Achievement for a large colony with high welfare.
	//
	public class AchievementHighSpirits : Achievement
	{
		public AchievementHighSpirits()
		{
		}
		
		public override bool check()
		{
			// If there are (more than) 100 colonists, and welfare indicator is (at least) 95%.
			//
			int colonistCount = Character.getCountOfType<Colonist>();
			// getRatio returns 0 for an invalid value, so an invalid welfare reading never unlocks
			// this.
			return colonistCount >= 100 && Colony.getInstance().getWelfareIndicator().getRatio() >= 0.95f;
		}
	}
}
