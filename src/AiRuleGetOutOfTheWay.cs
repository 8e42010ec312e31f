namespace Planetbase
{
	/// <summary>
	/// An idle character standing on blocked ground (its nearest navigation node is inactive, for
	/// instance under a newly placed structure) walks to the nearest node that is still active.
	/// </summary>
	public class AiRuleGetOutOfTheWay : AiRule
	{
		public override bool update(Character character)
		{
			if (character.getState() != Character.State.Idle)
			{
				return false;
			}

			Location location = character.getLocation();
			NavigationGraph graph = NavigationGraph.getInstance(location);
			NavigationNode node = graph.findNearestNode(character.getPosition(), NavigationGraph.FlagIncludeInactive);
			if (node != null && !node.isActive())
			{
				NavigationNode freeNode = graph.findNearestNode(character.getPosition());
				if (freeNode != null)
				{
					return goTarget(character, new Target(freeNode.getPosition(), location));
				}
			}

			return false;
		}
	}
}
