namespace Planetbase
{
	/// <summary>
	/// Sends a character fit for critical work to the damaged component its specialization
	/// operates, as found by ConstructionComponent.findDamaged, else a builder to a damaged
	/// construction. As AiRuleRepair needs, it goes with empty hands, or carrying the repair
	/// resource when the component asks for one.
	/// </summary>
	public class AiRuleGoRepair : AiRule
	{
		private bool mHighPriorityOnly;

		public AiRuleGoRepair() : this(false)
		{
		}

		protected AiRuleGoRepair(bool highPriorityOnly)
		{
			mHighPriorityOnly = highPriorityOnly;
		}

		public override bool update(Character character)
		{
			if (character.isFitForCriticalWork())
			{
				ConstructionComponent component = ConstructionComponent.findDamaged(character, character.getSpecialization());
				if (component != null && (!mHighPriorityOnly || component.isHighPriority()))
				{
					ResourceType resourceType = component.getRepairResource();
					if ((resourceType == null && !character.isLoaded()) || (resourceType != null && character.isCarrying(resourceType)))
					{
						DebugManager.getInstance().logAi(character, "Going to repair");
						return goTarget(character, new Target(component), null, component.getLocation());
					}
				}

				// Builders repair damaged constructions from outside, standing where they build.
				Construction construction = character.hasFlag(Character.Flags.CanBuild) ? Construction.findDamaged(character) : null;
				if (construction != null && (!mHighPriorityOnly || construction.isHighPriority()) && !character.isLoaded())
				{
					DebugManager.getInstance().logAi(character, "Going to repair");
					Target target = new Target(construction);
					target.setRadius(construction.getRadius() + 0.5f);
					return goTarget(character, target, null, construction.getBuildLocation());
				}
			}

			return false;
		}
	}
}
