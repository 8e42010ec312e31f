namespace Planetbase
{
	/// <summary>
	/// Brings what the colony sold to the trading merchant ship: a character carrying a resource
	/// marked for it walks to the ship (AiRuleTrade hands it over there); one with empty hands
	/// goes for the nearest marked resource nobody else fetches (AiRuleLoadResource).
	/// </summary>
	public class AiRuleGoTrade : AiRule
	{
		public override bool update(Character character)
		{
			MerchantShip merchantShip = Ship.getFirstOfType<MerchantShip>();
			if (merchantShip == null || !merchantShip.isTrading())
			{
				return false;
			}
			Resource loadedResource = character.getLoadedResource();
			if (loadedResource != null)
			{
				return loadedResource.getTradingShipId() == merchantShip.getId() && goTarget(character, merchantShip.getTarget(), null, Location.Exterior);
			}

			Resource best = null;
			float bestDistance = float.MaxValue;
			foreach (Resource resource in Resource.getResources())
			{
				float distance = (resource.getGameObject().transform.position - character.getPosition()).magnitude;
				if (resource.getTradingShipId() == merchantShip.getId() && resource.getState() == Resource.State.Stored && distance < bestDistance && !isFetched(character, resource))
				{
					best = resource;
					bestDistance = distance;
				}
			}
			return best != null && goTarget(character, new Target(best), null, best.getLocation());
		}

		private static bool isFetched(Character character, Resource resource)
		{
			return Character.getCharacters().Exists(other => other != character && other.getTargetResource() == resource);
		}
	}
}
