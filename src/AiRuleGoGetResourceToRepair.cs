namespace Planetbase
{
	/// <summary>
	/// When the damaged component the character would repair needs a repair resource, the
	/// character first goes to pick one up (AiRuleLoadResource), then AiRuleGoRepair takes it there.
	/// </summary>
	public class AiRuleGoGetResourceToRepair : AiRule
	{
		public override bool update(Character character)
		{
			if (!character.isLoaded() && character.isFitForCriticalWork())
			{
				ConstructionComponent component = ConstructionComponent.findDamaged(character, character.getSpecialization());
				if (component != null && component.getRepairResource() != null)
				{
					Resource resource = Resource.findNearest(character, component.getRepairResource());
					if (resource != null)
					{
						DebugManager.getInstance().logAi(character, "Going to get resource to repair");
						return goTarget(character, new Target(resource), null, resource.getLocation());
					}
				}
			}

			return false;
		}
	}
}
