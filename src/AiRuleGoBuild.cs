/*
 * Sends a character that may build toward a construction or construction component awaiting a
 * builder and returns whatever goTarget returns; otherwise the rule returns false.
 */
namespace Planetbase
{
    public class AiRuleGoBuild : AiRule
    {
        public AiRuleGoBuild()
        {
        }

        public override bool update(Character character)
        {
            if (canBuild(character) && hasBuildPriority(character) && character.hasFlag(Character.Flags.CanBuild))
            {
                // Whole constructions are searched first; components are searched only when no
                // construction is found.
                Buildable buildable = Construction.findAwaitingBuilder(character);
                if (buildable == null)
                {
                    buildable = ConstructionComponent.findAwaitingBuilder(character);
                }

                if (buildable != null)
                {
                    DebugManager.getInstance().logAi(character, "Going to build");

                    Target target = new Target(buildable);
                    // The character stops half a unit outside the buildable's radius, e.g. a
                    // radius of 3 gives a target radius of 3.5.
                    target.setRadius(buildable.getRadius() + 0.5f);
                    return goTarget(character, target, null, buildable.getBuildLocation());
                }
            }

            return false;
        }
    }
}
