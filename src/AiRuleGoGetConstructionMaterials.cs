using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// An empty-handed character goes to pick up (AiRuleLoadResource) a resource that the nearest
	/// buildable awaiting materials still needs. AiRuleGoDeliverConstructionMaterials then takes
	/// it there.
	/// </summary>
	public class AiRuleGoGetConstructionMaterials : AiRule
	{
		public override bool update(Character character)
		{
			if (!character.isLoaded() && character.isFitForWork())
			{
				// Sorted by distance, so the nearest buildable is served first.
				SortedList<float, Buildable> buildables = new SortedList<float, Buildable>();
				Construction.findAwaitingMaterials(character, buildables);
				ConstructionComponent.findConstructionAwaitingMaterials(character, buildables);
				foreach (Buildable buildable in buildables.Values)
				{
					ResourceAmounts pendingCosts = buildable.getPredictedPendingConstructionCosts(character);
					for (int i = 0; i < pendingCosts.getCount(); ++i)
					{
						Resource resource = Resource.findNearest(character, pendingCosts.getAmount(i).getResourceType());
						if (resource != null)
						{
							DebugManager.getInstance().logAi(character, "Going to get construction materials");
							return goTarget(character, new Target(resource), null, resource.getLocation());
						}
					}
				}
			}

			return false;
		}
	}
}
