using System.Collections.Generic;

namespace Planetbase
{
	/*
	 * AI type for the Carrier specialization.
	 */
	public class CarrierAi : BaseAi
	{
		public CarrierAi()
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

		/// <summary>
		/// Created on first call and shared by all carriers.
		/// </summary>
		public static CarrierAi getInstance()
		{
			if(mCarrierAi == null)
			{
				mCarrierAi = new CarrierAi();
			}
			return mCarrierAi;
		}

		private static CarrierAi mCarrierAi;
	}
}
