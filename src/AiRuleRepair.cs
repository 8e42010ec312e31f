namespace Planetbase
{
    /// <summary>AI rule for repairing buildable.</summary>
    public class AiRuleRepair : AiTargetRule
    {
        public override bool update(Character character)
        {
            // Skip critical injuries so that characters don't try to repair.
            if (character.isFitForCriticalWork())
            {
                Buildable buildable = character.getTargetBuildable();
                // The character must be where the buildable is built from: outside for a construction.
                if (buildable != null && character.getLocation() == buildable.getBuildLocation())
                {
                    ResourceType resourceType = buildable.getRepairResource();
                    // Repair without materials needs empty hands. Material repair needs the
                    // carried resource to match the buildable's repair resource, found by its type
                    // name. Carrying any other resource blocks repair.
                    if ((resourceType == null && !(character.isLoaded()))
                        || (resourceType != null && character.isCarrying(TypeList<ResourceType, ResourceTypeList>.find(resourceType.GetType().Name))))
                    {
                        if (buildable.isDamaged(character.getSpecialization()))
                        {
                            Interaction.create<InteractionRepairBuildable>(character, buildable);
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
