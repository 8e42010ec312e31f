namespace Planetbase
{
	/// <summary>
	/// Eating in two walks: a character low in what a resource restores (a meal restores
	/// Nutrition) fetches the nearest one (AiRuleLoadResource picks it up), then carries it to the
	/// nearest place to consume it, where AiRuleConsumeResource starts the eating.
	/// </summary>
	public class AiRuleGoConsumeResource : AiRule
	{
		public override bool update(Character character)
		{
			Resource loaded = character.getLoadedResource();
			if (loaded != null)
			{
				CharacterIndicator indicator = loaded.getResourceType().getStatusRecovery();
				if (indicator != CharacterIndicator.Count && character.isIndicatorLow(indicator))
				{
					ConstructionComponent component = ConstructionComponent.findPlaceToConsume(character, loaded.getResourceType());
					if (component != null)
					{
						DebugManager.getInstance().logAi(character, "Going to consume resource");
						return goTarget(character, new Target(component), null, component.getLocation());
					}
				}
				return false;
			}

			foreach (ResourceType resourceType in TypeList<ResourceType, ResourceTypeList>.get())
			{
				CharacterIndicator indicator = resourceType.getStatusRecovery();
				if (indicator != CharacterIndicator.Count && character.isIndicatorLow(indicator) && ConstructionComponent.findPlaceToConsume(character, resourceType) != null)
				{
					Resource resource = Resource.findNearest(character, resourceType);
					if (resource != null)
					{
						DebugManager.getInstance().logAi(character, "Going to get resource to consume");
						return goTarget(character, new Target(resource), null, resource.getLocation());
					}
				}
			}

			return false;
		}
	}
}
