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
			mResourceProductionPeriod = 30.0f;
			mEmbeddedResourceCount = 4;
			mConditionDecayTime = 300.0f;
			mRepairTime = 10.0f;
			mPowerGeneration = -500;
			addCost<Metal>(2);
			addCost<Bioplastic>(1);
		}
	}
}
