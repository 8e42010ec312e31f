/*
 * Fixed tuning values for colonist needs, production, ships, hazards, limits and timers, shared
 * across the game. Many durations are written as a count times 60; for example 9 × 60 = 540 for
 * MerchantShipPeriod. These are const, so C# copies the values into the code that uses them, and
 * anything compiled separately has to be rebuilt to pick up a change.
 */
namespace Planetbase
{
	public class GameplayConstants
	{
		public const float MaxWorkingTime = 65.0f;

		/// <summary>
		/// Ship periods come to 540, 240 and 300 with the same unit as the other timers. MiningTime
		/// is 150.
		/// </summary>
		public const float MerchantShipPeriod = 9.0f * 60.0f;
		public const float ColonistShipPeriod = 4.0f * 60.0f;
		public const float VisitorShipPeriod = 5.0f * 60.0f;
		public const float MiningTime = 2.5f * 60.0f;
		/// <summary>
		/// Ratio thresholds, so 0.5 is half of the measured scale.
		/// </summary>
		public const float MinStatusForColonistLanding = 0.5f;
		public const float MinPrestigeForVisitorLanding = 0.075f;

		/// <summary>
		/// Production times: 540 vegetables, 120 metal, 100 bioplastic, 420 bots, 180 medical
		/// supplies, 210 vitromeat, 120 spares, 300 guns and 300 semiconductors.
		/// </summary>
		public const float VegetableProductionTime = 9.0f * 60.0f;
		public const float MetalProductionTime = 2.0f * 60.0f;
		public const float BioplasticProductionTime = 100.0f;
		public const float BotProductionTime = 7.0f * 60.0f;
		public const float MedicalSuppliesProductionTime = 3.0f * 60.0f;
		public const float VitromeatProductionTime = 3.5f * 60.0f;
		public const float SparesProductionTime = 2.0f * 60.0f;
		public const float GunProductionTime = 5.0f * 60.0f;
		public const float SemiconductorProductionTime = 5.0f * 60.0f;

		public const float TreeGrowthTime = 120.0f;

		public const float RageDecisionTime = 30.0f;
		public const float FightRange = 1.5f;
		public const float MaxFightTime = 20.0f;
		public const float FightHealthDecayTime = 120.0f;

		public const float SandstormSpeedFactor = 0.25f;
		public const float SandstormHealthDecayTime = 240.0f;
		public const float SolarFlareHealthDecayTime = 30.0f;

		/// <summary>
		/// These come to 600 and 180.
		/// </summary>
		public const float SandstormConditionDecayTime = 10.0f * 60.0f;
		public const float SolarFlareConditionDecayTime = 3.0f * 60.0f;

		public const float MealFoodRecovery = 0.4f;
		public const float VariedMealMoraleRecovery = 0.025f;
		public const float MealConsumptionTime = 30.0f;

		public const float AlcoholicDrinkMoraleRecovery = 0.3f;
		public const float DrinkConsumptionTime = 90.0f;

		/// <summary>
		/// Nutrition and hydration both come to 1200, and sleep to 1800.
		/// </summary>
		public const float NutritionDecayTime = 20.0f * 60.0f;
		public const float HydrationDecayTime = 20.0f * 60.0f;
		public const float SleepDecayTime = 30.0f * 60.0f;
		public const float SleepRestoreTime = 300.0f;

		public const float BuildableRepairTime = 60.0f;
		public const float FoodComponentRepairTime = 180.0f;
		public const float SolarPanelConditionDecayTime = 2400.0f;
		public const float WindTurbineConditionDecayTime = 3300.0f;
		public const float VegetablePadConditionDecayTime = 720.0f;
		public const float TissueSynthesizerConditionDecayTime = 720.0f;
		public const float HealthKoDecayTime = 20.0f;
		public const float BotConditionDecayTime = 480.0f;
		public const float ConditionDecayGracePeriod = 2400.0f;

		public const float MiningTraumaGracePeriod = 1800.0f;
		public const float MiningAccidentPeriod = 30.0f;
		/// <summary>
		/// Unlike the float timers, these chances are whole-number ints.
		/// </summary>
		public const int MiningTraumaChance = 40;

		public const float ContagionPeriod = 30.0f;
		public const int ContagionChance = 3;
		public const float ContagionDistance = 10.0f;
		/// <summary>
		/// Derived from ContagionDistance as 10 × 10 = 100, so it follows automatically when the
		/// distance changes. It is meant for comparisons against squared distances.
		/// </summary>
		public const float SqrContagionDistance = ContagionDistance * ContagionDistance;

		public const int BasicMealMalnutritionCount = 15;

		public const float HealthRecoverTime = 300.0f;

		public const float DrinkingFountainWaterRecoveryTime = 20.0f;

		public const float RestoreTime = 50.0f;
		public const float WorkMoraleDecayTime = 720.0f;
		public const float CarryMoraleDecayTime = 720.0f;
		
		public const float DeathDecayMoraleRadius = 10.0f;
		public const float DeathDecayMoraleAmount = 0.2f;

        public const float BedMoraleRestoreTime = 480.0f;
        public const float DefaultMoraleRestoreTime = 360.0f;

        /// <summary>
        /// Comes to 480.
        /// </summary>
        public const float HumanOxygenExteriorDecayTime = 48.0f * 10.0f;
		public const float HumanOxygenInteriorRestoreTime = 20.0f;
		public const float HumanOxygenInteriorDecayTime = 20.0f;
		public const int HumanOxygenConsumption = 1;

		public const float HumanWalkingSpeed = 4.0f;
		public const float BotWalkingSpeed = 6.0f;

		public const float TerrainSize = 2000.0f;
		public const float GameAreaSize = 750.0f;

		/// <summary>
		/// IntruderPeriod comes to 4200 and its variance to 1800.
		/// </summary>
		public const float IntruderPeriod = 70.0f * 60.0f;
		public const float IntruderPeriodVariance = 30.0f * 60.0f;
		public const float IntruderAggressionTime = 60.0f;
		public const float IntruderLeaveTime = 120.0f;

		/// <summary>
		/// Bot lifetime ranges from 9600 to 19200.
		/// </summary>
		public const float BotLifetimeMin = 160.0f * 60.0f;
		public const float BotLifetimeMax = 320.0f * 60.0f;

		/// <summary>
		/// Comes to 3600.
		/// </summary>
		public const float ResourceDecayTime = 60.0f * 60.0f;

		/// <summary>
		/// Population has a soft limit of 300 and a hard limit of 500.
		/// </summary>
		public const int PopulationSoftLimit = 300;
		public const int PopulationHardLimit = 500;
		public const int ModuleLimit = 200;
		public const int VisitorBaseFee = 5;

		public const int MaxAirlockInteractions = 5;

		public const float GunRange = 10.0f;

		/// <summary>
		/// EventPeriod is 900, with disaster warnings at 300 and 120.
		/// </summary>
		public const float EventPeriod = 15.0f * 60.0f;
		public const float DisasterWarningTime1 = 5.0f * 60.0f;
		public const float DisasterWarningTime2 = 2.0f * 60.0f;
		public const int MinEventVisitorCount = 5;
		/// <summary>
		/// Visitor event counts bracket the range 5 to 15.
		/// </summary>
		public const int MaxEventVisitorCount = 15;

		public const float WanderTime = 10.0f;

		public const float HighPriorityDistanceOffset = 100.0f;
	
		/// <summary>
		/// A fraction of 0.8.
		/// </summary>
		public const float ConstructionRecycleRatio = 0.8f;

		/// <summary>
		/// Comes to 900, the same value as EventPeriod.
		/// </summary>
		public const float AutoSaveFrequency = 15.0f * 60.0f;

		/// <summary>
		/// LaserRadius comes to 10 × 50 = 500, and LaserRechargeTime to 120.
		/// </summary>
		public const float LaserRadius = 10.0f * 50.0f;
		public const float LaserDepletionTime = 4.0f;
		public const float LaserRechargeTime = 2.0f * 60.0f;
	}
}
