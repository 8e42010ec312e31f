/*
 * Grants the achievement once at least five telescope modules are operational.
 */
namespace Planetbase
{
	// Achievement for operating several telescopes.
	//
	public class AchievementStargazer : Achievement
	{
		public AchievementStargazer()
		{
		}
		
		public override bool check()
		{
			return Module.getOperationalCountOfType(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeTelescope>()) >= 5;
		}
	}
}
