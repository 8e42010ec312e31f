/*
 * Describes one output of a component. Which constructor is called decides what it is: a resource
 * type with a subtype, or a bot specialization.
 */
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// What a component produces: a resource (with its subtype) or a bot of a specialization.
	/// </summary>
	public class ProductionItem
	{
		private ResourceType mResourceType;
		private ResourceSubtype mSubtype;
		private Specialization mBotType;

		public ProductionItem(ResourceType resourceType, ResourceSubtype subtype = ResourceSubtype.None)
		{
			mResourceType = resourceType;
			// The subtype defaults to None; MealMaker passes Basic for its meals.
			mSubtype = subtype;
		}

		public ProductionItem(Specialization botType)
		{
			mBotType = botType;
		}

		public ResourceType getResourceType()
		{
			return mResourceType;
		}

		public ResourceSubtype getSubtype()
		{
			return mSubtype;
		}

		public Specialization getBotType()
		{
			return mBotType;
		}

		public string getName()
		{
			// An item built from a specialization has no resource type, so a null resource type
			// makes both this method and getIcon fall back to the bot's specialization.
			return mResourceType != null ? mResourceType.getName() : mBotType.getName();
		}

		public Texture2D getIcon()
		{
			return mResourceType != null ? mResourceType.getIcon() : mBotType.getIcon();
		}
	}
}
