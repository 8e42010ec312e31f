using System.Xml;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// A merchant's ship landed at the colony, carrying goods of its category. Once a trade is
	/// agreed, the merchant's goods are unloaded and the ship trades until the colony has brought
	/// every resource marked for it; then, or when dismissed, it takes off.
	/// </summary>
	public class MerchantShip : LandingShip
	{
		private const int CargoCapacity = 100;

		private int mId;
		private MerchantCategory mCategory;
		private int mCommission;
		private Texture2D mMerchantIcon;
		private ProductAmounts mStock = new ProductAmounts();
		private bool mTrading;
		private bool mTraded;
		private bool mDismissed;
		private bool mSelected;

		/// <summary>
		/// The stock: a few of each resource of the category, and the category's techs the colony
		/// lacks.
		/// </summary>
		public MerchantShip(MerchantCategory category, int commission, Module landingPad) : base(landingPad, Size.Large, new System.Collections.Generic.List<Specialization>())
		{
			mId = Singleton<IdGenerator>.getInstance().generate();
			mCategory = category;
			mCommission = commission;
			mMerchantIcon = ResourceUtil.loadIconColor("Merchants/icon_" + getCategoryId());
			foreach (ResourceType resourceType in TypeList<ResourceType, ResourceTypeList>.get())
			{
				if (resourceType.getMerchantCategory() == category && resourceType != ResourceTypeList.CoinsInstance)
				{
					Product product = new Product(resourceType);
					for (int i = Random.Range(4, 12); i > 0; --i)
					{
						mStock.add(product);
					}
				}
			}
			foreach (Tech tech in TypeList<Tech, TechList>.get())
			{
				if (tech.getMerchantCategory() == category && !Singleton<TechManager>.getInstance().isAcquired(tech))
				{
					mStock.add(new Product(tech));
				}
			}
		}

		public MerchantShip(XmlNode node) : this((MerchantCategory)Serialization.deserializeInt(node["category"]), Serialization.deserializeInt(node["commission"]), findLandingPad(node))
		{
			deserialize(node);
		}

		/// <summary>
		/// The stock has a node for each product, named after its resource type or tech.
		/// </summary>
		public override void serialize(XmlNode parent, string name)
		{
			base.serialize(parent, name);
			XmlNode node = parent.LastChild;
			Serialization.serializeInt(node, "id", mId);
			Serialization.serializeInt(node, "category", (int)mCategory);
			Serialization.serializeInt(node, "commission", mCommission);
			Serialization.serializeBool(node, "trading", mTrading);
			Serialization.serializeBool(node, "traded", mTraded);
			Serialization.serializeBool(node, "dismissed", mDismissed);
			XmlNode stockNode = Serialization.createNode(node, "stock");
			foreach (ProductAmount productAmount in mStock)
			{
				Product product = productAmount.getProduct();
				Serialization.serializeInt(stockNode, product.getResourceType() != null ? product.getResourceType().GetType().Name : product.getTech().GetType().Name, productAmount.getAmount());
			}
		}

		protected override void deserialize(XmlNode node)
		{
			base.deserialize(node);
			mId = Serialization.deserializeId(node["id"]);
			mTrading = Serialization.deserializeBool(node["trading"]);
			mTraded = Serialization.deserializeBool(node["traded"]);
			mDismissed = Serialization.deserializeBool(node["dismissed"]);
			mStock = new ProductAmounts();
			foreach (XmlNode productNode in node["stock"].ChildNodes)
			{
				ResourceType resourceType = TypeList<ResourceType, ResourceTypeList>.find(productNode.Name);
				Product product = resourceType != null ? new Product(resourceType) : new Product(TypeList<Tech, TechList>.find(productNode.Name));
				for (int i = Serialization.deserializeInt((XmlElement)productNode); i > 0; --i)
				{
					mStock.add(product);
				}
			}
		}

		private string getCategoryId()
		{
			return Util.camelCaseToLowercase(mCategory.ToString());
		}

		public override string getName()
		{
			return getMerchantName();
		}

		public override Texture2D getIcon()
		{
			return mMerchantIcon;
		}

		public int getId()
		{
			return mId;
		}

		public string getMerchantName()
		{
			return StringList.get("merchant_" + getCategoryId());
		}

		public string getMerchantDescription()
		{
			return StringList.get("merchant_" + getCategoryId() + "_description");
		}

		public Texture2D getMerchantIcon()
		{
			return mMerchantIcon;
		}

		/// <summary>
		/// Percentage added to the price of the merchant's goods.
		/// </summary>
		public int getCommission()
		{
			return mCommission;
		}

		public int getCargoCapacity()
		{
			return CargoCapacity;
		}

		public ProductAmounts getStock()
		{
			return mStock;
		}

		public void setSelected(bool selected)
		{
			mSelected = selected;
		}

		public bool isTraded()
		{
			return mTraded;
		}

		public override bool isDone()
		{
			return mDismissed || (mTraded && !mTrading);
		}

		public bool isTrading()
		{
			return mTrading;
		}

		public void cancelTrading()
		{
			mTrading = false;
		}

		/// <summary>
		/// The merchant leaves.
		/// </summary>
		public void dismiss()
		{
			mTrading = false;
			mDismissed = true;
		}

		/// <summary>
		/// The merchant's goods are unloaded beside the ship (techs are acquired at once) and leave
		/// its stock; the colony's resources were marked for this ship and are brought to it.
		/// </summary>
		public void onTradeAgreed(ProductAmounts baseProducts, ProductAmounts merchantProducts)
		{
			foreach (ProductAmount productAmount in merchantProducts)
			{
				Product product = productAmount.getProduct();
				for (int i = 0; i < productAmount.getAmount(); ++i)
				{
					mStock.remove(product);
					if (product.getResourceType() != null)
					{
						Resource.create(product.getResourceType(), getPosition(), Location.Exterior).drop(Resource.State.Idle);
					}
					else
					{
						Singleton<TechManager>.getInstance().acquireTech(product.getTech());
					}
				}
			}
			mTraded = true;
			mTrading = hasMarkedResources();
		}

		/// <summary>
		/// Takes a resource brought by the colony; trading ends with the last one.
		/// </summary>
		public void tradeResource(Resource resource)
		{
			resource.destroy();
			mTrading = hasMarkedResources();
		}

		private bool hasMarkedResources()
		{
			return Resource.getResources().Exists(resource => resource.getTradingShipId() == mId);
		}
	}
}
