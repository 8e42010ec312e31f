/*
 * Holds the fixed description of one kind of component. Subclass constructors fill it in through
 * the protected fields and addCost, and other code reads it through the getters. The base
 * constructor derives the name string, icon and prefab from the runtime class name, so a subclass
 * needs matching assets and string entries. Generation values are signed, and the processors'
 * negative power is consumption. Lookups go through the shared type lists, so all components refer
 * to the same resource and specialization instances.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Base for component types; the strings, model and icon come from the class name. The flags
	/// are ConstructionComponent's. A recovery time of 0 means the indicator is not recovered.
	/// </summary>
	public class ComponentType : Localizable
	{
		protected string mName;
		protected Texture2D mIcon;
		protected GameObject mModel;
		protected int mFlags;
		protected float mRadius;
		protected int mMaxUsers;
		protected float mMaxUsageTime;
		protected float mUsageCooldown;
		protected float mConditionDecayTime;
		protected float mRepairTime;
		protected ResourceType mRepairResource;
		protected ResourceAmounts mConstructionCosts = new ResourceAmounts();
		protected int mPowerGeneration;
		protected int mWaterGeneration;
		protected int mOxygenGeneration;
		/// <summary>
		/// One entry per character indicator, indexed by its enum value; every entry starts at 0,
		/// so types that set none return 0 from getStatusRecoveryTime.
		/// </summary>
		protected float[] mStatusRecoveryTimes = new float[(int)CharacterIndicator.Count];
		protected CharacterIndicator mPrimaryStatusRecovery;
		protected ResourceType mConsumedResource;
		protected List<ResourceType> mResourceConsumption;
		protected List<ResourceType> mStoredResources;
		protected List<ProductionItem> mProduction;
		protected List<Recipe> mRecipes;
		protected float mResourceProductionPeriod;
		protected int mEmbeddedResourceCount;
		protected int mHoldResourceCount;
		protected Specialization mOperatorSpecialization;
		protected ModuleType mOperatedModuleType;
		protected int mSurveyedConstructionCount;
		protected List<CharacterAnimation> mUsageAnimations;
		protected CharacterAnimation[] mTransitionInAnimations;
		protected CharacterAnimation[] mTransitionOutAnimations;

		public ComponentType()
		{
			initStrings();
			// Runs in the base constructor, before the subclass constructor sets any field, so
			// only the class name feeds these lookups.
			mIcon = ResourceUtil.loadIconColor("Components/icon_" + getTypeId());
			// Uses the raw class name, so BotWorkshop loads Prefabs/Components/PrefabBotWorkshop.
			mModel = ResourceUtil.loadPrefab("Prefabs/Components/Prefab" + GetType().Name);
		}

		public void initStrings()
		{
			// Can be called again to refresh mName from the string table.
			mName = StringList.get("component_" + getTypeId());
		}

		private string getTypeId()
		{
			return Util.camelCaseToLowercase(GetType().Name);
		}

		public GameObject createModel()
		{
			// Each call instantiates a new copy of the loaded prefab, which the caller then owns.
			return GameObject.Instantiate(mModel);
		}

		public bool hasFlag(int flag)
		{
			// Matches if any bit of flag is set: BotWorkshop sets FlagOperator and
			// FlagChooseProducedItem, so testing either one returns true.
			return (mFlags & flag) != 0;
		}

		/// <summary>
		/// Makes resources out of nothing or out of other resources.
		/// </summary>
		public bool isProducer()
		{
			return mProduction != null;
		}

		/// <summary>
		/// Makes resources out of other resources.
		/// </summary>
		public bool isTransformer()
		{
			// Both processors set production and consumption, so they count as producers and as
			// transformers.
			return mProduction != null && mResourceConsumption != null;
		}

		public bool requiresMaintenance()
		{
			// A zero decay time, the field default, means condition never wears down; both
			// processors use 300.
			return mConditionDecayTime > 0f;
		}

		public string getUsageDescription()
		{
			return StringList.get("usage_" + getTypeId());
		}

		public string getPassiveUsageDescription(string characterName)
		{
			return StringList.get("passive_usage_" + getTypeId(), characterName);
		}

		/// <summary>
		/// One line per recipe: the meal, then its ingredients.
		/// </summary>
		public string getRecipeDescription()
		{
			// Produces one line per recipe, the meal's subtype name, a colon, then each
			// ingredient's name after a space. With no recipes set it stays empty.
			string description = string.Empty;
			if (mRecipes != null)
			{
				foreach (Recipe recipe in mRecipes)
				{
					description += StringList.get("resource_subtype_" + Util.camelCaseToLowercase(recipe.getMeal().ToString())) + ":";
					foreach (ResourceSubtype ingredient in recipe.getIngredients())
					{
						description += " " + StringList.get("resource_subtype_" + Util.camelCaseToLowercase(ingredient.ToString()));
					}
					description += "\n";
				}
			}
			return description;
		}

		public float getStatusRecoveryTime(CharacterIndicator indicator)
		{
			return mStatusRecoveryTimes[(int)indicator];
		}

		protected void addCost<T>(int amount) where T : ResourceType
		{
			// Adds the shared instance of T to the cost: BioplasticProcessor's two calls give 2
			// metal and 1 bioplastic.
			mConstructionCosts.add(TypeList<ResourceType, ResourceTypeList>.find<T>(), amount);
		}

		protected static ResourceType findResourceType<T>() where T : ResourceType
		{
			return TypeList<ResourceType, ResourceTypeList>.find<T>();
		}

		protected static Specialization findSpecialization<T>() where T : Specialization
		{
			return TypeList<Specialization, SpecializationList>.find<T>();
		}

		public string getName() { return mName; }
		public Texture2D getIcon() { return mIcon; }
		public float getRadius() { return mRadius; }
		public int getMaxUsers() { return mMaxUsers; }
		public float getMaxUsageTime() { return mMaxUsageTime; }
		public float getUsageCooldown() { return mUsageCooldown; }
		public float getConditionDecayTime() { return mConditionDecayTime; }
		public float getRepairTime() { return mRepairTime; }
		public ResourceType getRepairResource() { return mRepairResource; }
		public ResourceAmounts getConstructionCosts() { return mConstructionCosts; }
		public int getPowerGeneration() { return mPowerGeneration; }
		public int getWaterGeneration() { return mWaterGeneration; }
		public int getOxygenGeneration() { return mOxygenGeneration; }
		public CharacterIndicator getPrimaryStatusRecovery() { return mPrimaryStatusRecovery; }
		public ResourceType getConsumedResource() { return mConsumedResource; }
		public List<ResourceType> getResourceConsumption() { return mResourceConsumption; }
		public List<ResourceType> getStoredResources() { return mStoredResources; }
		public List<ProductionItem> getProduction() { return mProduction; }
		public List<Recipe> getRecipes() { return mRecipes; }
		public float getResourceProductionPeriod() { return mResourceProductionPeriod; }
		public int getEmbeddedResourceCount() { return mEmbeddedResourceCount; }
		public int getHoldResourceCount() { return mHoldResourceCount; }
		public Specialization getOperatorSpecialization() { return mOperatorSpecialization; }
		public ModuleType getOperatedModuleType() { return mOperatedModuleType; }
		public int getSurveyedConstructionCount() { return mSurveyedConstructionCount; }
		public List<CharacterAnimation> getUsageAnimations() { return mUsageAnimations; }
		public CharacterAnimation[] getTransitionInAnimations() { return mTransitionInAnimations; }
		public CharacterAnimation[] getTransitionOutAnimations() { return mTransitionOutAnimations; }
	}
}
