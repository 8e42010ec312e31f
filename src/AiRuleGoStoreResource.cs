namespace Planetbase
{
	/// <summary>
	/// Takes the carried resource where it is wanted: into a transformer that needs it, else into
	/// storage. AiRuleEmbedResource and AiRuleStoreResource put it down there.
	/// </summary>
	public class AiRuleGoStoreResource : AiRule
	{
		public override bool update(Character character)
		{
			Resource resource = character.getLoadedResource();
			if (resource != null)
			{
				Selectable destination = findDestination(character, resource, true);
				if (destination != null)
				{
					DebugManager.getInstance().logAi(character, "Going to store resource");
					Construction storage = destination as Construction;
					Target target = (storage != null) ? new Target(storage, storage.getRandomWalkablePosition()) : new Target(destination);
					return goTarget(character, target, null, Location.Interior);
				}
			}
			return false;
		}

		/// <summary>
		/// A transformer that needs the resource, else (when it may be stored) a storage component
		/// or module. Null when it is wanted nowhere.
		/// </summary>
		public static Selectable findDestination(Character character, Resource resource, bool storable)
		{
			ResourceType resourceType = resource.getResourceType();
			ConstructionComponent transformer = ConstructionComponent.findTransformer(character, resourceType);
			if (transformer != null || !storable)
			{
				return transformer;
			}
			ConstructionComponent storage = ConstructionComponent.findStorage(character, resourceType);
			if (storage != null)
			{
				return storage;
			}
			return Construction.findNearest(character.getPosition(), Construction.Flags.Storage, false);
		}
	}
}
