/*
 * Lets a character that can build, and carries nothing, start a build interaction when it stands
 * in the target buildable's build location and that buildable is waiting for a builder.
 */
namespace Planetbase
{
    /// <summary>AI rule for building a buildable.</summary>
    public class AiRuleBuild : AiTargetRule
    {
        public override bool update(Character character)
        {
            if (!character.isLoaded() && character.hasFlag(Character.Flags.CanBuild))
            {
                Buildable buildable = character.getTargetBuildable();
                // The location check makes the character wait until it has reached the side the
                // buildable is built from, whether interior or exterior.
                if (buildable != null && buildable.getBuildLocation() == character.getLocation() && buildable.isAwaitingBuilder())
                {
                    Interaction.create<InteractionBuild>(character, buildable);
                    return true;
                }
            }

            return false;
        }
    }
}
