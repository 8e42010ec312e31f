using System.Collections.Generic;
using System.Xml;

namespace Planetbase
{
	/// <summary>
	/// Upper limits on how many resources of a type the colony manufactures. A limit is made on
	/// first ask, switched off; types without a limit switched on are made without end. Bots have one
	/// limit for all of them.
	/// </summary>
	public class ManufactureLimits : Singleton<ManufactureLimits>
	{
		private Dictionary<ResourceType, RefBool> mLimitsEnabled = new Dictionary<ResourceType, RefBool>();
		private Dictionary<ResourceType, RefInt> mLimits = new Dictionary<ResourceType, RefInt>();
		private RefBool mBotLimitEnabled = new RefBool(false);
		private RefInt mBotLimit = new RefInt();

		public RefBool getBotLimitEnabled()
		{
			return mBotLimitEnabled;
		}

		public RefInt getBotLimit()
		{
			return mBotLimit;
		}

		/// <summary>
		/// One node for each resource type asked about so far, named after its class.
		/// </summary>
		public void serialize(XmlNode parent, string name)
		{
			XmlNode node = Serialization.createNode(parent, name);
			Serialization.serializeBool(node, "bot-limit-enabled", mBotLimitEnabled.get());
			Serialization.serializeInt(node, "bot-limit", mBotLimit.get());
			foreach (ResourceType resourceType in mLimitsEnabled.Keys)
			{
				XmlNode limitNode = Serialization.createNode(node, "limit", resourceType.GetType().Name);
				Serialization.serializeBool(limitNode, "enabled", getLimitEnabled(resourceType).get());
				Serialization.serializeInt(limitNode, "amount", getLimit(resourceType).get());
			}
		}

		public void deserialize(XmlNode node)
		{
			mBotLimitEnabled.set(Serialization.deserializeBool(node["bot-limit-enabled"]));
			mBotLimit.set(Serialization.deserializeInt(node["bot-limit"]));
			foreach (XmlNode limitNode in node.SelectNodes("limit"))
			{
				ResourceType resourceType = TypeList<ResourceType, ResourceTypeList>.find(Serialization.deserializeType(limitNode));
				getLimitEnabled(resourceType).set(Serialization.deserializeBool(limitNode["enabled"]));
				getLimit(resourceType).set(Serialization.deserializeInt(limitNode["amount"]));
			}
		}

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
		/// that many resources of it or more; for a bot maker, that many bots.
		/// </summary>
		public bool isUnderLimit(ConstructionComponent component)
		{
			List<ProductionItem> production = component.getComponentType().getProduction();
			ResourceType resourceType = production != null ? production[0].getResourceType() : null;
			if (production != null && production[0].getBotType() != null)
			{
				return !mBotLimitEnabled.get() || Character.getCountOfType<Bot>() < mBotLimit.get();
			}
			if (resourceType == null || !getLimitEnabled(resourceType).get())
			{
				return true;
			}
			return Resource.getTotalAmounts().getAmount(resourceType) < getLimit(resourceType).get();
		}
	}
}
