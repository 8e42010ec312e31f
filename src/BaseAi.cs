using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// The rules of one kind of character. Idle rules find a new target; target rules perform the
	/// current target once it is reached. Both lists run in order and the first rule that gives an
	/// instruction wins. Without lists from a subclass, both are empty.
	/// </summary>
	public class BaseAi
	{
		protected List<AiRule> mIdleRules = new List<AiRule>();
		protected List<AiTargetRule> mTargetRules = new List<AiTargetRule>();

		public BaseAi()
		{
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
