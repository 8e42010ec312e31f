/*
 * Configures the bot workshop type with the operator and choose-produced-item flags, so a single
 * engineer works it. It consumes metal and bioplastic to make one of three bot specializations. It
 * draws 1000 power, plays the repair animation while used, and costs 3 metal and 2 bioplastic.
 */
using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// An engineer assembles the bot chosen in its panel out of metal and bioplastic.
	/// </summary>
	public class BotWorkshop : ComponentType
	{
		public BotWorkshop()
		{
			mFlags = ConstructionComponent.FlagOperator | ConstructionComponent.FlagChooseProducedItem;
			mRadius = 1.5f;
			mMaxUsers = 1;
			mOperatorSpecialization = findSpecialization<Engineer>();
			mResourceConsumption = new List<ResourceType> { findResourceType<Metal>(), findResourceType<Bioplastic>() };
			// These production items are specializations rather than resource types; the one
			// produced is picked through FlagChooseProducedItem.
			mProduction = new List<ProductionItem> { new ProductionItem(findSpecialization<Carrier>()), new ProductionItem(findSpecialization<Constructor>()), new ProductionItem(findSpecialization<Driller>()) };
			mResourceProductionPeriod = GameplayConstants.BotProductionTime;
			mEmbeddedResourceCount = 2;
			mConditionDecayTime = 300.0f;
			mRepairTime = GameplayConstants.BuildableRepairTime;
			mPowerGeneration = -1000;
			mUsageAnimations = new List<CharacterAnimation> { new CharacterAnimation(CharacterAnimationType.WorkRepair) };
			addCost<Metal>(3);
			addCost<Bioplastic>(2);
		}
	}
}
