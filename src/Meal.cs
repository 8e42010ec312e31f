/*
 * Describes the meal resource: the constructor sets its look, a small size, a value of 5,
 * nutrition recovery and consumption timing, the food merchant category and the food flag.
 */
using UnityEngine;

namespace Planetbase
{
	/*
	 * Meal resource.
	 */
	public class Meal : ResourceType
	{
		public Meal()
		{
			mStatsColor = new Color32(252, 165, 122, 255);
			mModel = loadModel();
			// Four unpacked model variants, one per meal kind.
			mUnpackedModels = new GameObject[4];
			mUnpackedModels[0] = loadModelUnpacked("Basic");
			mUnpackedModels[1] = loadModelUnpacked("Salad");
			mUnpackedModels[2] = loadModelUnpacked("Pasta");
			mUnpackedModels[3] = loadModelUnpacked("Burger");
			mIcon = loadIcon();
			mSize = SmallResourceSize;
			mValue = 5;
			mStatusRecovery = CharacterIndicator.Nutrition;
			mStatusRecoveryAmount = GameplayConstants.MealFoodRecovery;
			mConsumptionTime = GameplayConstants.MealConsumptionTime;
			mMerchantCategory = MerchantCategory.Food;

			// Set resource flags.
			mFlags |= Flags.Food;
		}
	}
}
