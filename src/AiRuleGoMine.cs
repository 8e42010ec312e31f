namespace Planetbase
{
	/// <summary>
	/// Sends a work-fit miner with empty hands to the nearest operational mine that still has a
	/// free user slot. AiRuleMine starts the work there, outside.
	/// </summary>
	public class AiRuleGoMine : AiRule
	{
		private Priority mPriority;

		public AiRuleGoMine(Priority priority)
		{
			mPriority = priority;
		}

		public override bool update(Character character)
		{
			if (character.isFitForWork() && !character.isLoaded() && character.getSpecialization().hasFlag(Specialization.FlagMiner))
			{
				Construction mine = Construction.findNearest(character.getPosition(), Construction.Flags.Mine, mPriority == Priority.HighPriorityOnly);
				if (mine != null && mine.getPotentialUserCount(character) < mine.getMaxUsers())
				{
					DebugManager.getInstance().logAi(character, "Going to mine");
					Target target = new Target(mine);
					target.setRadius(mine.getRadius() + 0.5f);
					return goTarget(character, target, null, Location.Exterior);
				}
			}

			return false;
		}
	}
}
