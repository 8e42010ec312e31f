using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// The rules of one kind of character. Idle rules find a new target; target rules perform the
	/// current target once it is reached. Both lists run in order and the first rule that gives an
	/// instruction wins. Without lists from a subclass, the bots' default rules (fetching, storing
	/// and carrying resources) apply.
	/// </summary>
	public class BaseAi
	{
		protected List<AiRule> mIdleRules = new List<AiRule>();
		protected List<AiTargetRule> mTargetRules = new List<AiTargetRule>();

		public BaseAi()
		{
			// Idle rules are used to find new targets.
			mIdleRules.Add(new AiRuleGoSelfRepair());
			mIdleRules.Add(new AiRuleGoTrade());
			mIdleRules.Add(new AiRuleGoStoreResource());
			mIdleRules.Add(new AiRuleDropResource());
			mIdleRules.Add(new AiRuleGoLoadResource());
			mIdleRules.Add(new AiRuleGoInterior());
			mIdleRules.Add(new AiRuleGetOutOfTheWay());
			mIdleRules.Add(new AiRuleWanderInterior());

			// Target rules are used to perform the current target, if there is one.
			mTargetRules.Add(new AiRuleAirlockInteraction());
			mTargetRules.Add(new AiRuleTrade());
			mTargetRules.Add(new AiRuleSelfRestore());
			mTargetRules.Add(new AiRuleEmbedResource());
			mTargetRules.Add(new AiRuleStoreResource());
			mTargetRules.Add(new AiRuleLoadResource());
			// AiRuleSetIdle always succeeds, so it must stay last.
			mTargetRules.Add(new AiRuleSetIdle());
		}

		public BaseAi(List<AiRule> idleRules, List<AiTargetRule> targetRules)
		{
			mIdleRules = idleRules;
			mTargetRules = targetRules;
		}

		public bool update(Character character)
		{
			if (character.getTarget() != null)
			{
				foreach (AiTargetRule rule in mTargetRules)
				{
					if (rule.update(character))
					{
						return true;
					}
				}
			}
			else
			{
				foreach (AiRule rule in mIdleRules)
				{
					if (rule.update(character))
					{
						return true;
					}
				}
			}

			return false;
		}
	}
}
