/*
 * Sets up the meal maker component, which a biologist operates. It takes vegetables or vitromeat
 * as ingredients, turns out meals using two recipes, draws power, wears down over time and costs
 * metal and bioplastic to build.
 */
using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// A biologist cooks the vegetables or vitromeat put into it: a salad from two, else a basic
	/// meal from one.
	/// </summary>
	public class MealMaker : ComponentType
	{
		public MealMaker()
		{
			mFlags = ConstructionComponent.FlagOperator | ConstructionComponent.FlagNeedSingleIngredient;
			mRadius = 1.5f;
			mMaxUsers = 1;
			mOperatorSpecialization = findSpecialization<Biologist>();
			mResourceConsumption = new List<ResourceType> { findResourceType<Vegetables>(), findResourceType<Vitromeat>() };
			mProduction = new List<ProductionItem> { new ProductionItem(findResourceType<Meal>(), ResourceSubtype.Basic) };
			// Each recipe gives the output subtype and then one entry per ingredient: two for the
			// salad and one for the basic meal. The basic meal's Unknown matches any ingredient,
			// the same way ResourceContainer treats Unknown.
			mRecipes = new List<Recipe> { new Recipe(ResourceSubtype.Salad, ResourceSubtype.None, ResourceSubtype.None), new Recipe(ResourceSubtype.Basic, ResourceSubtype.Unknown) };
			mResourceProductionPeriod = 20.0f;
			mEmbeddedResourceCount = 4;
			mHoldResourceCount = 1;
			mConditionDecayTime = 300.0f;
			mRepairTime = GameplayConstants.BuildableRepairTime;
			// A negative generation is a draw, so this component consumes 250 power.
			mPowerGeneration = -250;
			mUsageAnimations = new List<CharacterAnimation> { new CharacterAnimation(CharacterAnimationType.WorkRepair) };
			addCost<Metal>(1);
			addCost<Bioplastic>(1);
		}
	}
}
