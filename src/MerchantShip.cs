using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// A merchant's ship landed at the colony. Once a trade is agreed, the merchant's goods are
	/// unloaded and the ship trades until the colony has brought every resource marked for it.
	/// </summary>
	public class MerchantShip : Selectable
	{
		private int mId;
		private MerchantCategory mCategory;
		private int mCommission;
		private Texture2D mMerchantIcon;
		private GameObject mObject;
		private bool mTrading;
		private bool mSelected;

		public MerchantShip(MerchantCategory category, int commission, Vector3 position)
		{
			mId = Singleton<IdGenerator>.getInstance().generate();
			mCategory = category;
			mCommission = commission;
			mMerchantIcon = ResourceUtil.loadIconColor("Merchants/icon_" + getCategoryId());
			mObject = new GameObject();
			mObject.name = "Merchant Ship";
			mObject.transform.position = position;
			Ship.add(this);
		}

		private string getCategoryId()
		{
			return Util.camelCaseToLowercase(mCategory.ToString());
		}

		public override Transform getTransform()
		{
			return mObject.transform;
		}

		public override bool isDestroyed()
		{
			return mObject == null;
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

		public void setSelected(bool selected)
		{
			mSelected = selected;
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
			Ship.remove(this);
			GameObject.Destroy(mObject);
			mObject = null;
		}

		/// <summary>
		/// The merchant's goods are unloaded beside the ship (techs are acquired at once); the
		/// colony's resources were marked for this ship and are brought to it.
		/// </summary>
		public void onTradeAgreed(ProductAmounts baseProducts, ProductAmounts merchantProducts)
		{
			foreach (ProductAmount productAmount in merchantProducts)
			{
				Product product = productAmount.getProduct();
				for (int i = 0; i < productAmount.getAmount(); ++i)
				{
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
