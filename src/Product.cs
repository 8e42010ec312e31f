using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Something a merchant trades: a resource type or a tech.
	/// </summary>
	public class Product
	{
		private ResourceType mResourceType;
		private Tech mTech;

		public Product(ResourceType resourceType)
		{
			mResourceType = resourceType;
		}

		public Product(Tech tech)
		{
			mTech = tech;
		}

		public ResourceType getResourceType()
		{
			return mResourceType;
		}

		public Tech getTech()
		{
			return mTech;
		}

		public string getName()
		{
			return mResourceType != null ? mResourceType.getName() : mTech.getName();
		}

		public Texture2D getIcon()
		{
			return mResourceType != null ? mResourceType.getIcon() : mTech.getIcon();
		}

		public int getValue()
		{
			return mResourceType != null ? mResourceType.getValue() : mTech.getValue();
		}

		/// <summary>
		/// Cargo space of one unit; techs take none.
		/// </summary>
		public int getSize()
		{
			return mResourceType != null ? mResourceType.getSize() : 0;
		}

		/// <summary>
		/// Marks one stored resource of this type, not yet traded, for the merchant ship; false
		/// when there is none (or this is a tech).
		/// </summary>
		public bool markForTrading(int merchantShipId)
		{
			Resource resource = findResource(IdGenerator.InvalidId);
			if (resource == null)
			{
				return false;
			}
			resource.setTradingShipId(merchantShipId);
			return true;
		}

		/// <summary>
		/// Clears the mark of one resource of this type marked for the merchant ship.
		/// </summary>
		public void unmarkForTrading(int merchantShipId)
		{
			Resource resource = findResource(merchantShipId);
			if (resource != null)
			{
				resource.setTradingShipId(IdGenerator.InvalidId);
			}
		}

		private Resource findResource(int tradingShipId)
		{
			if (mResourceType == null)
			{
				return null;
			}
			return Resource.getResources().Find(resource => resource.getResourceType() == mResourceType && resource.getState() == Resource.State.Stored && resource.getTradingShipId() == tradingShipId);
		}
	}
}
