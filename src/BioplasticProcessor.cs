/*
 * Configures the bioplastic processor type. One engineer operates it, and it turns vegetables into
 * bioplastic every BioplasticProductionTime. Its power generation is -500, which Grid reads as
 * consumption. It has a condition decay time of 300 and costs 2 metal and 1 bioplastic.
 */
using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// Turns vegetables into bioplastic on its own; engineers keep it in repair.
	/// </summary>
	public class BioplasticProcessor : ComponentType
	{
		public BioplasticProcessor()
		{
			mRadius = 1.5f;
			mMaxUsers = 1;
			mOperatorSpecialization = findSpecialization<Engineer>();
			mResourceConsumption = new List<ResourceType> { findResourceType<Vegetables>() };
			mProduction = new List<ProductionItem> { new ProductionItem(findResourceType<Bioplastic>()) };
			mResourceProductionPeriod = GameplayConstants.BioplasticProductionTime;
			mEmbeddedResourceCount = 4;
			mConditionDecayTime = 300.0f;
			mRepairTime = GameplayConstants.BuildableRepairTime;
			mPowerGeneration = -500;
			addCost<Metal>(2);
			addCost<Bioplastic>(1);
		}
	}
}
