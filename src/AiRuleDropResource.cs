/*
 * Unloads any resource the character is carrying, putting it in the Idle state, and returns true;
 * a character carrying nothing makes the rule return false.
 */
using UnityEngine;

namespace Planetbase
{
    public class AiRuleDropResource : AiRule
    {
        public AiRuleDropResource()
        {
        }

        public override bool update(Character character)
        {
            Resource resource = character.getLoadedResource();
            if (resource != null)
            {
                character.unloadResource(Resource.State.Idle);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
