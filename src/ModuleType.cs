using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Base for module types; the strings, icon and models come from the class name with
	/// "ModuleType" removed. A module is built in one of the sizes from min to max (0 to 4); a
	/// negative generation is a consumption. Costs, generations and storage are for each size step.
	/// </summary>
	public class ModuleType : Localizable
	{
		/// <summary>
		/// A management window a module can open.
		/// </summary>
		public enum Panel
		{
			Invalid,
			LandingPermissions,
			SecurityControls,
			ManufacturingLimits
		}

		/// <summary>
		/// Radius of each module size.
		/// </summary>
		private static readonly float[] SizeRadii = { 3.0f, 4.5f, 6.0f, 7.5f, 9.0f };

		protected string mName;
		protected Texture2D mIcon;
		protected int mMinSize;
		protected int mMaxSize;
		// Types are named by class, so that no type list is asked for while the lists are built.
		protected System.Type mRequiredModuleType;
		protected System.Type[] mComponentTypes = new System.Type[0];
		protected Construction.Flags mFlags;
		protected Panel mPanel;
		protected int mMaxUsers;
		protected int mPowerGeneration;
		protected int mWaterGeneration;
		protected int mOxygenGeneration;
		protected int mPowerStorageCapacity;
		protected int mWaterStorageCapacity;
		protected ResourceAmounts mConstructionCosts = new ResourceAmounts();

		public ModuleType()
		{
			initStrings();
			mIcon = ResourceUtil.loadIconColor("Modules/icon_" + Util.camelCaseToLowercase(getTypeId()));
		}

		public void initStrings()
		{
			mName = StringList.get("module_type_" + Util.camelCaseToLowercase(getTypeId()));
		}

		private string getTypeId()
		{
			return GetType().Name.Replace("ModuleType", string.Empty);
		}

		public GameObject createModel(int size)
		{
			return GameObject.Instantiate(ResourceUtil.loadPrefab("Prefabs/Modules/PrefabModule" + getTypeId() + size));
		}

		public float getRadius(int size)
		{
			return SizeRadii[size];
		}

		/// <summary>
		/// The type's construction costs, once for each size step: size 2 costs three times size 0.
		/// </summary>
		public ResourceAmounts calculateCost(int size)
		{
			ResourceAmounts cost = new ResourceAmounts();
			foreach (ResourceAmount resourceAmount in mConstructionCosts)
			{
				cost.add(resourceAmount.getResourceType(), resourceAmount.getAmount() * (size + 1));
			}
			return cost;
		}

		protected void addCost<T>(int amount) where T : ResourceType
		{
			mConstructionCosts.add(TypeList<ResourceType, ResourceTypeList>.find<T>(), amount);
		}

		public string getName() { return mName; }
		public Texture2D getIcon() { return mIcon; }
		public int getMinSize() { return mMinSize; }
		public int getMaxSize() { return mMaxSize; }

		public ModuleType getRequiredModuleType()
		{
			return mRequiredModuleType != null ? TypeList<ModuleType, ModuleTypeList>.find(mRequiredModuleType.Name) : null;
		}

		/// <summary>
		/// The component types that can be placed in a module of this type.
		/// </summary>
		public List<ComponentType> getComponentTypes()
		{
			List<ComponentType> componentTypes = new List<ComponentType>();
			foreach (System.Type componentType in mComponentTypes)
			{
				componentTypes.Add(TypeList<ComponentType, ComponentTypeList>.find(componentType.Name));
			}
			return componentTypes;
		}
		public Construction.Flags getFlags() { return mFlags; }
		public Panel getPanel() { return mPanel; }
		public int getMaxUsers() { return mMaxUsers; }
		public int getPowerGeneration() { return mPowerGeneration; }
		public int getWaterGeneration() { return mWaterGeneration; }
		public int getOxygenGeneration() { return mOxygenGeneration; }
		public int getPowerStorageCapacity() { return mPowerStorageCapacity; }
		public int getWaterStorageCapacity() { return mWaterStorageCapacity; }
	}
}
