namespace Planetbase
{
	/// <summary>
	/// Sends a character fit for critical work to the damaged component its specialization
	/// operates, as found by ConstructionComponent.findDamaged. As AiRuleRepair needs, it goes with
	/// empty hands, or carrying the repair resource when the component asks for one.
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
			}

			return false;
		}
	}
}
