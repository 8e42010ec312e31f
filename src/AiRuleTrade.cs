namespace Planetbase
{
	/*
	 * Rule that allows a character to return a trade resource to a merchant returning from the dropship.
	 */
	public class AiRuleTrade : AiTargetRule
	{
		public override bool update(Character character)
		{
			// Check if we are carrying a suitable trade.
			Resource resource = character.getLoadedResource();
			if(resource != null)
			{
				if(resource.isTraded())
				{
					// Check if we are returning a trade to a merchant ship.
					MerchantShip merchantShip = character.getTargetSelectable() as MerchantShip;
					if(merchantShip != null)
					{
						// If the ship has stopped trading, the character keeps the resource and
						// the rule does not match.
						if(merchantShip.isTrading())
						{
							// The resource is unloaded as Idle before it is passed to the ship's
							// tradeResource.
							character.unloadResource(Resource.State.Idle);
							merchantShip.tradeResource(resource);
							return true;
						}
					}
				}
			}
			return false;
		}
	}
}
