using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Sends an idle character with empty hands to the nearest resource that is wanted elsewhere
	/// and that nobody else fetches: anything a transformer needs first, else what lies free for
	/// storage. AiRuleLoadResource picks it up.
	/// </summary>
	public class AiRuleGoLoadResource : AiRule
	{
		public override bool update(Character character)
		{
			if (character.isLoaded() || !character.isFitForWork())
			{
				return false;
			}

			Resource best = null;
			bool bestForTransformer = false;
			float bestDistance = float.MaxValue;
			foreach (Resource resource in Resource.getResources())
			{
				float distance = (resource.getGameObject().transform.position - character.getPosition()).magnitude;
				if ((distance < bestDistance || !bestForTransformer) && isWanted(character, resource))
				{
					bool forTransformer = ConstructionComponent.findTransformer(character, resource.getResourceType()) != null;
					if (forTransformer == bestForTransformer ? distance < bestDistance : forTransformer)
					{
						best = resource;
						bestForTransformer = forTransformer;
						bestDistance = distance;
					}
				}
			}
			if (best != null)
			{
				DebugManager.getInstance().logAi(character, "Going to load resource");
				return goTarget(character, new Target(best), null, best.getLocation());
			}
			return false;
		}

		private static bool isWanted(Character character, Resource resource)
		{
			Resource.State state = resource.getState();
			if (resource.isTraded() || (state != Resource.State.Idle && state != Resource.State.Stored))
			{
				return false;
			}
			foreach (Character other in Character.getCharacters())
			{
				if (other != character && other.getTargetResource() == resource)
				{
					return false;
				}
			}
			return AiRuleGoStoreResource.findDestination(character, resource, state == Resource.State.Idle) != null;
		}
	}
}
