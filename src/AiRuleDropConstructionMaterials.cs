namespace Planetbase
{
    /// <summary>AI rule for dropping construction materials for buildings that are awaiting construction materials.</summary>
    public class AiRuleDropConstructionMaterials : AiTargetRule
    {
        public override bool update(Character character)
        {
            Resource resource = character.getLoadedResource();

            if (resource != null)
            {
                Buildable buildable = character.getTargetBuildable();

                // Drops a resource only if the buildable awaits materials and its predicted
                // pending costs for this character include the resource's type.
                if (buildable != null && buildable.isAwaitingMaterials() &&
                    buildable.getPredictedPendingConstructionCosts(character).containsResourceType(resource.getResourceType()))
                {
                    // CAN use the resource for construction at the construction site, so drop it off
                    buildable.addConstructionMaterial(resource);
                    character.unloadResource(Resource.State.Busy);
                    // The character then walks 1.5 radii back from its facing, e.g. 6 units for a
                    // radius of 4, and stays outside.
                    character.startWalking(character.getPosition() - character.getDirection() * buildable.getRadius() * 1.5f, 
                        Location.Exterior);
                    return true;
                }
            }

            return false;
        }
    }
}
