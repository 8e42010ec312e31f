/*
 * Holds two rules that drop off a carried resource at the character's target. AiRuleEmbedResource
 * embeds a non-traded resource, in the Busy state, into a built component that lists its type as
 * needed, but only while the component has space. AiRuleStoreResource handles interior resources:
 * it stores them into an operational storage module, or embeds them in the Stored state into a
 * built component whose type stores that resource, and then idles the character.
 */
using System.Collections.Generic;

namespace Planetbase
{
    /// <summary>AI rule for embedding resource into construction.</summary>
    public class AiRuleEmbedResource : AiTargetRule
    {
        public override bool update(Character character)
        {
            Resource resource = character.getLoadedResource();
            // Traded resources are never embedded by this rule.
            if (resource != null && !resource.isTraded())
            {
                ConstructionComponent component = character.getTargetComponent();
                if (component != null && component.isBuilt())
                {
                    List<ResourceType> neededResources = component.getNeededResources();
                    // A null needed list means the component takes no resources, so the rule
                    // declines.
                    if (neededResources != null && component.getNeededResources().Contains(resource.getResourceType()))
                    {
                        if (component.isSpaceAvailable())
                        {
                            character.embedResource(component, Resource.State.Busy);
                            return true;
                        }
                        else
                        {
                            // A full component makes the rule decline, and the character keeps the
                            // resource.
                            return false;
                        }
                    }
                }
            }

            return false;
        }
    }

    /// <summary>AI rule for storing resource.</summary>
    public class AiRuleStoreResource : AiTargetRule
    {
        public override bool update(Character character)
        {
            Resource resource = character.getLoadedResource();
            // Only resources inside the base are stored, so exterior pickups never reach storage
            // through this rule.
            if (resource != null && resource.getLocation() == Location.Interior)
            {
                Module module = character.getTargetConstruction() as Module;
                // Storage modules take priority. The component path below is tried only when the
                // target is not an operational storage module.
                if (module != null && module.isOperational() && module.hasFlag(Module.Flags.Storage))
                {
                    character.storeResource(module);
                    // Cross-fading into idle smooths the change from carrying to standing once the
                    // resource has been stored.
                    character.setIdle(null, CharacterAnimation.PlayMode.CrossFade);
                    return true;
                }

                // If target construction is a component and it has been built, store into storage location if possible.
                ConstructionComponent component = character.getTargetComponent();
                if (component != null && component.isBuilt())
                {
                    List<ResourceType> storedResources = component.getComponentType().getStoredResources();
                    if (storedResources != null && storedResources.Contains(resource.getResourceType()))
                    {
                        // Stored state, unlike the Busy state used by the embed rule, marks the
                        // resource as kept in storage.
                        character.embedResource(component, Resource.State.Stored);
                        character.setIdle(null, CharacterAnimation.PlayMode.CrossFade);
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
