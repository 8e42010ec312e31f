/*
 * Sets up the ore processor, which a worker operates. It turns ore into metal once every
 * MetalProductionTime, embeds up to four resources, draws 500 power and decays over 300.
 */
using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// A worker smelts the ore put into it into metal.
	/// </summary>
	public class Processor : ComponentType
	{
		public Processor()
		{
			mFlags = ConstructionComponent.FlagOperator;
			mRadius = 1.5f;
			mMaxUsers = 1;
			mOperatorSpecialization = findSpecialization<Worker>();
			mResourceConsumption = new List<ResourceType> { findResourceType<Ore>() };
			mProduction = new List<ProductionItem> { new ProductionItem(findResourceType<Metal>()) };
			mResourceProductionPeriod = GameplayConstants.MetalProductionTime;
			mEmbeddedResourceCount = 4;
			mConditionDecayTime = 300.0f;
			mRepairTime = GameplayConstants.BuildableRepairTime;
			// Repairs use metal, the same resource this component produces.
			mRepairResource = findResourceType<Metal>();
			mPowerGeneration = -500;
			mUsageAnimations = new List<CharacterAnimation> { new CharacterAnimation(CharacterAnimationType.WorkRepair) };
			addCost<Metal>(2);
			addCost<Bioplastic>(1);
		}
	}
}
