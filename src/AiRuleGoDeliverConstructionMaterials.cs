using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// A character carrying a resource takes it to the nearest buildable awaiting materials whose
	/// pending costs include it, where AiRuleDropConstructionMaterials drops it off. As in
	/// AiRuleGoBuild, the character stops just outside the buildable's radius.
	/// </summary>
	public class AiRuleGoDeliverConstructionMaterials : AiRule
	{
		public override bool update(Character character)
		{
			Resource resource = character.getLoadedResource();
			if (resource != null)
			{
				SortedList<float, Buildable> buildables = new SortedList<float, Buildable>();
				Construction.findAwaitingMaterials(character, buildables);
				ConstructionComponent.findConstructionAwaitingMaterials(character, buildables);
				foreach (Buildable buildable in buildables.Values)
				{
					if (buildable.getPredictedPendingConstructionCosts(character).containsResourceType(resource.getResourceType()))
					{
						DebugManager.getInstance().logAi(character, "Going to deliver construction materials");
						Target target = new Target(buildable);
						target.setRadius(buildable.getRadius() + 0.5f);
						return goTarget(character, target, null, buildable.getBuildLocation());
					}
				}
			}

			return false;
		}
	}
}
