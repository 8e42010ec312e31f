using System.Collections.Generic;

namespace Planetbase
{
	/*
	 * AI type for the Driller specialization.
	 */
	public class DrillerAi : BaseAi
	{
		public DrillerAi()
		{
			mIdleRules = new List<AiRule>();
			mTargetRules = new List<AiTargetRule>();

			// Idle rules are used to find new targets.
			mIdleRules.Add(new AiRuleGoSelfRepair());
			// High-priority mining targets are tried before the same rule is repeated for all
			// targets.
			mIdleRules.Add(new AiRuleGoMine(AiRule.Priority.HighPriorityOnly));
			mIdleRules.Add(new AiRuleGoMine(AiRule.Priority.All));
			mIdleRules.Add(new AiRuleGoInterior());
			mIdleRules.Add(new AiRuleWanderInterior());

			// Target rules are used to perform the current target, if there is one.
			mTargetRules.Add(new AiRuleAirlockInteraction());
			mTargetRules.Add(new AiRuleMine());
			mTargetRules.Add(new AiRuleSelfRestore());
			// AiRuleSetIdle always succeeds, so it must stay last.
			mTargetRules.Add(new AiRuleSetIdle());
		}


		public static DrillerAi getInstance()
		{
			if(mDrillerAi == null)
			{
				mDrillerAi = new DrillerAi();
			}
			return mDrillerAi;
		}


		private static DrillerAi mDrillerAi;
	}
}
