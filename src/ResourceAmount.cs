/*
 * Pairs a resource type with a count that add changes in place. ResourceAmounts keeps one of these
 * per type and merges repeated adds into it.
 */
namespace Planetbase
{
	public class ResourceAmount
	{
		private ResourceType mResourceType;
		private int mAmount;

		public ResourceAmount(ResourceType resourceType, int amount)
		{
			mResourceType = resourceType;
			mAmount = amount;
		}

		public void add(int amount)
		{
			mAmount += amount;
		}

		public int getAmount()
		{
			return mAmount;
		}

		public ResourceType getResourceType()
		{
			return mResourceType;
		}
	}
}
