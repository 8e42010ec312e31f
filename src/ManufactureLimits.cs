using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// Upper limits on how many resources of a type the colony manufactures. A limit is made on
	/// first ask, switched off; types without a limit switched on are made without end.
	/// </summary>
	public class ManufactureLimits : Singleton<ManufactureLimits>
	{
		private Dictionary<ResourceType, RefBool> mLimitsEnabled = new Dictionary<ResourceType, RefBool>();
		private Dictionary<ResourceType, RefInt> mLimits = new Dictionary<ResourceType, RefInt>();

		public RefBool getLimitEnabled(ResourceType resourceType)
		{
			if (!mLimitsEnabled.ContainsKey(resourceType))
			{
				mLimitsEnabled.Add(resourceType, new RefBool(false));
			}
			return mLimitsEnabled[resourceType];
		}

		public RefInt getLimit(ResourceType resourceType)
		{
			if (!mLimits.ContainsKey(resourceType))
			{
				mLimits.Add(resourceType, new RefInt());
			}
			return mLimits[resourceType];
		}

		/// <summary>
		/// False only when the component's first product has its limit on and the colony holds
		/// that many resources of it or more.
		/// </summary>
		public bool isUnderLimit(ConstructionComponent component)
		{
			List<ProductionItem> production = component.getComponentType().getProduction();
			ResourceType resourceType = production != null ? production[0].getResourceType() : null;
			if (resourceType == null || !getLimitEnabled(resourceType).get())
			{
				return true;
			}
			return Resource.getTotalAmounts().getAmount(resourceType) < getLimit(resourceType).get();
		}
	}
}
