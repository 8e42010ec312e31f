namespace Planetbase
{
    /// <summary>AI rule involving an external target.</summary>
    public abstract class AiTargetRule
    {
        /// <summary>Update called by @ref Character to give it instructions.</summary>
        /// <param name="character">Character requiring instructions.</param>
        /// <returns>True if instruction given, else false.</returns>
        public abstract bool update(Character character);
    }

    /// <summary>AI rule for loading resource.</summary>
    public class AiRuleLoadResource : AiTargetRule
    {
        /// <summary>
        /// Succeeds only for a live resource that is dropped or stored, and only when the character
        /// carries nothing. Any other state leaves the character unchanged.
        /// </summary>
        public override bool update(Character character)
        {
            Resource resource = character.getTargetResource();
            if (resource != null && !(resource.isDestroyed()) && !(character.isLoaded()))
            {
                // Check resource is still in dropped state for use, or is stored state for consumption/fuel.
                if (resource.getState() == Resource.State.Idle || resource.getState() == Resource.State.Stored)
                {
                    if (resource.isEmbedded())
                    {
                        // An embedded resource is extracted first so that its container no longer
                        // holds it once the character carries it.
                        resource.getContainer().extract(resource);
                    }

                    // Load resource onto character.
                    character.loadResource(resource);
                    // Switches to idle immediately instead of cross-fading.
                    character.setIdle(null, CharacterAnimation.PlayMode.Immediate);
                    return true;
                }
            }

            return false;
        }
    }
}
