/*
 * Assigns a fit, unloaded character to operate an operational component whose operator
 * specialization matches its own, but only when nobody is interacting with it. InteractionOperate
 * then keeps the operator in place until one of these happens: the base class ends it, the maximum
 * usage time passes, the parent construction becomes unsurvivable for the character, the component
 * stops operating or can no longer produce, or the operator becomes unfit. Animation speed follows
 * the operator's work speed.
 */
using System.Collections.Generic;

namespace Planetbase
{
    /// <summary>AI rule for operating a component.</summary>
    public class AiRuleOperate : AiTargetRule
    {
        public override bool update(Character character)
        {
            if (!character.isLoaded() && character.isFitForWork())
            {
                ConstructionComponent component = character.getTargetComponent();
                // Only the matching specialization may operate the component. A mismatch leaves it
                // for another character.
                if (component != null && component.isOperational() && component.getComponentType().getOperatorSpecialization() == character.getSpecialization())
                {
                    // Any existing interaction blocks a new operator, so each component has at
                    // most one operator started by this rule.
                    if (!component.anyInteractions())
                    {
                        Interaction.create<InteractionOperate>(character, component);
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>Interaction with a ConstructionComponent for the sake of operation.</summary>
    public class InteractionOperate : InteractionComponent
    {
        public override bool update(float timeStep)
        {
            if (base.update(timeStep))
            {
                return true;
            }

            // Fetched after the base check, because the base check may already have ended the
            // interaction.
            ConstructionComponent component = getComponent();

            // Cancel operate at maximum time.
            if (mTime > kMaxUsageTime)
            {
                return true;
            }

            // Cancel if parent construction takes damage that makes it unsurvivable.
            if (!component.getParentConstruction().isSurvivable(mCharacter))
            {
                return true;
            }

            // Cancel if component becomes inoperable.
            if (!component.isOperational())
            {
                return true;
            }

            // Cancel if component will become useless.
            if (!component.canProduce())
            {
                // Stopping when the component cannot produce keeps the operator from staying at a
                // component with no output left to make.
                return true;
            }

            // Cancel if operator becomes unable to work for some reason.
            if (!mCharacter.isFitForWork())
            {
                return true;
            }

            return false;
        }

        public override List<CharacterAnimation> getCharacterAnimations(Character character)
        {
            List<CharacterAnimation> anim = getComponent().getComponentType().getUsageAnimations();

            // Each animation in the list returned by the component type gets its speed set from
            // the operator's work speed. A work speed of 1.5 plays every usage animation at 1.5×.
            for (int i = 0; i < anim.Count; ++i)
            {
                anim[i].setSpeed(character.getWorkSpeed());
            }
            return anim;
        }

        public override string getDescription()
        {
            // Appends the localized "operating" text, formatted with the component's name, to the
            // base description.
            return base.getDescription() + StringList.get("operating", mSelectable.getName());
        }

        public override string getPassiveDescription()
        {
            return StringList.get("being_operated", mCharacter.getName());
        }
    }
}
