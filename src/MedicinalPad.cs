using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// The pad for medicinal plants; unlike the other pads it has a help page of its own.
	/// </summary>
	public class MedicinalPad : ComponentType
	{
		public MedicinalPad()
		{
			mRadius = 1.5f;
			mMaxUsers = 1;
			mOperatorSpecialization = findSpecialization<Biologist>();
			mProduction = new List<ProductionItem> { new ProductionItem(findResourceType<MedicalSupplies>()) };
			mResourceProductionPeriod = GameplayConstants.MedicalSuppliesProductionTime;
			mConditionDecayTime = 400.0f;
			mRepairTime = GameplayConstants.BuildableRepairTime;
			mWaterGeneration = -100;
			addCost<Bioplastic>(2);
		}
	}
}
