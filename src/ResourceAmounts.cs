/*
 * Collects per-type amounts in a list, looked up by comparing resource types with ==. add merges
 * into the existing entry or appends a new one, so there is never more than one entry per type and
 * the order stays first-added. Lookups walk the list, and reads of a missing type give 0.
 */
using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// Amounts of resource types, one entry per type, in the order the types were first added.
	/// </summary>
	public class ResourceAmounts
	{
		private List<ResourceAmount> mAmounts = new List<ResourceAmount>();

		public ResourceAmounts()
		{
		}

		/// <summary>
		/// The resource products among the given products; techs are left out.
		/// </summary>
		public ResourceAmounts(ProductAmounts productAmounts)
		{
			foreach (ProductAmount productAmount in productAmounts)
			{
				ResourceType resourceType = productAmount.getProduct().getResourceType();
				if (resourceType != null)
				{
					// Products that share a resource type merge into one entry through add.
					add(resourceType, productAmount.getAmount());
				}
			}
		}

		public void add(ResourceType resourceType, int amount)
		{
			// Example: adding Metal 2 and then Metal 3 leaves one Metal entry of 5; a type not
			// seen before is appended at the end.
			ResourceAmount resourceAmount = find(resourceType);
			if (resourceAmount != null)
			{
				resourceAmount.add(amount);
			}
			else
			{
				mAmounts.Add(new ResourceAmount(resourceType, amount));
			}
		}

		public ResourceAmounts clone()
		{
			// Rebuilt through add with new ResourceAmount objects, so changing a count in the
			// clone leaves this one untouched.
			ResourceAmounts clone = new ResourceAmounts();
			foreach (ResourceAmount resourceAmount in mAmounts)
			{
				clone.add(resourceAmount.getResourceType(), resourceAmount.getAmount());
			}
			return clone;
		}

		public int getAmount(ResourceType resourceType)
		{
			ResourceAmount resourceAmount = find(resourceType);
			// A type never added reads as 0 rather than failing.
			return resourceAmount != null ? resourceAmount.getAmount() : 0;
		}

		public ResourceAmount getAmount(int index)
		{
			// The index follows first-added order, and an index out of range throws from the list.
			return mAmounts[index];
		}

		public bool containsResourceType(ResourceType resourceType)
		{
			return find(resourceType) != null;
		}

		public int getCount()
		{
			return mAmounts.Count;
		}

		/// <summary>
		/// A public GetEnumerator is enough for foreach to work without the class implementing
		/// IEnumerable.
		/// </summary>
		public IEnumerator<ResourceAmount> GetEnumerator()
		{
			return mAmounts.GetEnumerator();
		}

		private ResourceAmount find(ResourceType resourceType)
		{
			return mAmounts.Find(amount => amount.getResourceType() == resourceType);
		}
	}
}
