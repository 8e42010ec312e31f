using System.Collections.Generic;

namespace Planetbase
{
	/*
	 * AI type for the Constructor specialization.
	 */
	public class ConstructorAi : BaseAi
	{
		public ConstructorAi()
		{
			mIdleRules = new List<AiRule>();
			mTargetRules = new List<AiTargetRule>();

			// Idle rules are used to find new targets.
			mIdleRules.Add(new AiRuleGoEmergencyRepair());
			mIdleRules.Add(new AiRuleGoSelfRepair());
			mIdleRules.Add(new AiRuleGoBuild());
			mIdleRules.Add(new AiRuleGoGetConstructionMaterials());
			mIdleRules.Add(new AiRuleGoDeliverConstructionMaterials());
			mIdleRules.Add(new AiRuleGoGetResourceToRepair());
			mIdleRules.Add(new AiRuleGoRepair());
			mIdleRules.Add(new AiRuleDropResource());
			mIdleRules.Add(new AiRuleGoInterior());
			mIdleRules.Add(new AiRuleGetOutOfTheWay());
			mIdleRules.Add(new AiRuleWanderInterior());

			// Target rules are used to perform the current target, if there is one.
			mTargetRules.Add(new AiRuleAirlockInteraction());
			mTargetRules.Add(new AiRuleDropConstructionMaterials());
			mTargetRules.Add(new AiRuleSelfRestore());
			mTargetRules.Add(new AiRuleBuild());
			mTargetRules.Add(new AiRuleLoadResource());
			mTargetRules.Add(new AiRuleRepair());
			// AiRuleSetIdle always succeeds, so it must stay last.
			mTargetRules.Add(new AiRuleSetIdle());
		}


		/// <summary>
		/// Created on first call and shared by all constructors.
		/// </summary>
		public static ConstructorAi getInstance()
		{
			if(mConstructorAi == null)
			{
				mConstructorAi = new ConstructorAi();
			}
			return mConstructorAi;
		}


		private static ConstructorAi mConstructorAi;
	}
}
