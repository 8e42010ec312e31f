/*
 * Sets up the vegetable pad. It produces vegetables every VegetableProductionTime without
 * consuming any resource, draws 100 water, wears and is repaired on the food timings, and costs
 * two bioplastic.
 */
using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// Grows vegetables on its own with water; biologists tend it.
	/// </summary>
	public class VegetablePad : ComponentType
	{
		public VegetablePad()
		{
			// No operator flag is set here, unlike MealMaker and Processor, although a biologist
			// is named as the operator specialization.
			mRadius = 1.5f;
			mMaxUsers = 1;
			mOperatorSpecialization = findSpecialization<Biologist>();
			mProduction = new List<ProductionItem> { new ProductionItem(findResourceType<Vegetables>()) };
			mResourceProductionPeriod = GameplayConstants.VegetableProductionTime;
			mConditionDecayTime = GameplayConstants.VegetablePadConditionDecayTime;
			mRepairTime = GameplayConstants.FoodComponentRepairTime;
			mWaterGeneration = -100;
			addCost<Bioplastic>(2);
		}
	}
}
