/*
 * Sends an idle character standing outside to the nearest airlock and returns goToNearestAirlock's
 * result; a non-idle or non-exterior character yields false.
 */
namespace Planetbase
{
    public class AiRuleGoInterior : AiRule
    {
        public AiRuleGoInterior()
        {
        }

        public override bool update(Character character)
        {
            if (character.getState() != Character.State.Idle)
            {
                return false;
            }

            if (character.getLocation() == Location.Exterior)
            {
                return goToNearestAirlock(character);
            }

            return false;
        }
    }
}
