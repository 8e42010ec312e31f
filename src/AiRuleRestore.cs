/*
 * Starts a restore interaction on the target character when that character needs restoring and
 * names the acting character's specialization as its restorer.
 */
namespace Planetbase
{
    /// <summary>AI rule for restoring character.</summary>
    public class AiRuleRestore : AiTargetRule
    {
        public override bool update(Character character)
        {
            Character other = character.getTargetCharacter();
            if (other != null && other.needsRestoring() && other.getRestorerSpecialization() == character.getSpecialization())
            {
                Interaction.create<InteractionRestore>(character, other);
                return true;
            }

            return false;
        }
    }
}
