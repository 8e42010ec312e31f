/*
 * Builds the single BaseAi that drives every human colonist, once and only when first asked for,
 * from two ordered rule lists. The idle rules are all "go" or wander steps, and the target rules
 * act on what a colonist has reached. A rule that always succeeds has to stay last, so each list
 * is tried from the top and a rule's position is its priority. Fleeing and combat therefore
 * outrank needs, and needs outrank work.
 */
using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// The one AI of all colonist specializations. The rules themselves check what the character's
	/// specialization may do (mining, building, repairing what it operates, fighting...).
	/// </summary>
	public static class HumanAi
	{
		/// <summary>
		/// Null until the first getInstance call, then kept for the rest of the run.
		/// </summary>
		private static BaseAi mHumanAi;

		public static BaseAi getInstance()
		{
			// Only the first call builds the lists, and later calls return the same object.
			if (mHumanAi == null)
			{
				// Mining appears twice: the HighPriorityOnly variant sits above the All variant,
				// so high-priority mining is chosen before the general one.
				List<AiRule> idleRules = new List<AiRule>
				{
					new AiRuleFleeIntruder(),
					new AiRuleGoPickUpWeapon(),
					new AiRuleGoCombat(),
					new AiRuleGoInteriorLowOxygen(),
					new AiRuleGoGetHealing(),
					new AiRuleGoSleep(),
					new AiRuleGoDrink(),
					new AiRuleGoConsumeResource(),
					new AiRuleGoRelax(),
					new AiRuleGoEnterShip(),
					new AiRuleGoEmergencyRepair(),
					new AiRuleGoRestore(),
					new AiRuleGoBuild(),
					new AiRuleGoGetConstructionMaterials(),
					new AiRuleGoDeliverConstructionMaterials(),
					new AiRuleGoGetResourceToRepair(),
					new AiRuleGoRepair(),
					new AiRuleGoMine(AiRule.Priority.HighPriorityOnly),
					new AiRuleGoMine(AiRule.Priority.All),
					new AiRuleGoOperate(),
					new AiRuleDropResource(),
					new AiRuleGoInterior(),
					new AiRuleGetOutOfTheWay(),
					new AiRuleWanderInterior()
				};

				// AiRuleSetIdle always succeeds, so it must stay last.
				List<AiTargetRule> targetRules = new List<AiTargetRule>
				{
					new AiRuleAirlockInteraction(),
					new AiRuleCombat(),
					new AiRulePickUpWeapon(),
					new AiRuleRestore(),
					new AiRuleGetHealing(),
					new AiRuleSleep(),
					new AiRuleDrink(),
					new AiRuleRelax(),
					new AiRuleConsumeResource(),
					new AiRuleDropConstructionMaterials(),
					new AiRuleEmbedResource(),
					new AiRuleStoreResource(),
					new AiRuleTrade(),
					new AiRuleEnterShip(),
					new AiRuleBuild(),
					new AiRuleLoadResource(),
					new AiRuleRepair(),
					new AiRuleMine(),
					new AiRuleOperate(),
					new AiRuleSetIdle()
				};

				// The same rule objects then serve every colonist that uses this AI.
				mHumanAi = new BaseAi(idleRules, targetRules);
			}

			return mHumanAi;
		}
	}
}
