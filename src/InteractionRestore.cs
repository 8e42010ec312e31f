/*
 * Lets one character restore another, healing a Human or maintaining a Bot over a fixed 50
 * seconds. postInit places the restorer 0.75 units to the right of the target, facing it, and
 * drops any carried resource beside it. Each update adds timeStep/50 to the target's restoration,
 * and on completion destroys any resource the restorer still holds. Descriptions and animations
 * depend on whether the target is a Human or a Bot, and on whether the character asking is the
 * restorer or the target.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
    /// <summary>
    /// Interaction with a character for restoration.
    /// This may be healing or repair depending on the selectable type.
    /// </summary>
    public class InteractionRestore : InteractionCharacters
    {
        protected override void postInit()
        {
            base.postInit();

            // Set up character position and lookAt.
            mCharacter.setPosition(mSelectable.getPosition() + mSelectable.getTransform().right * 0.75f);
            // Facing the target after moving keeps the animation aimed at the character being
            // restored.
            mCharacter.lookAt(mSelectable.getPosition());

            // Drop any carried resource for compatibility with material-based repair.
            Resource resource = mCharacter.getLoadedResource();
            if (resource != null)
            {
                // The carried resource is dropped in the Loaded state beside the restorer, using
                // the same offset rule as the restorer's own placement.
                resource.detach();
                resource.setPosition(mCharacter.getPosition() + mCharacter.getTransform().right * 0.75f);
                resource.setRotation(mCharacter.getRotation());
                resource.drop(Resource.State.Loaded);
            }
        }

        public override bool update(float timeStep)
        {
            if (base.update(timeStep))
            {
                return true;
            }

            // Full restoration takes 50 seconds.
            Character other = mSelectable as Character;
            // With timeStep 0.5, each tick adds 0.01, and full restoration needs 100 such ticks.
            // The cast assumes the target is a Character.
            if (other.restore(timeStep / 50f))
            {
                // A resource still loaded at completion is destroyed along with the finished
                // interaction.
                if (mCharacter.isLoaded())
                {
                    mCharacter.destroyResource();
                }

                return true;
            }

            return false;
        }

        public override string getDescription()
        {
            // Humans are described as being healed. Every other target is described as being
            // maintained.
            if (mSelectable is Human)
            {
                return base.getDescription() + StringList.get("healing", mSelectable.getName());
            }
            else
            {
                return base.getDescription() + StringList.get("maintaining", mSelectable.getName());
            }
        }

        public override string getPassiveDescription()
        {
            if (mSelectable is Human)
            {
                // For a human target, the passive text has the base description added in front of
                // the "being_healed" string.
                return base.getDescription() + StringList.get("being_healed", mCharacter.getName());
            }
            else
            {
                return StringList.get("being_maintained", mCharacter.getName());
            }
        }

        public override List<CharacterAnimation> getCharacterAnimations(Character character)
        {
            List<CharacterAnimation> anim = new List<CharacterAnimation>();

            // The restorer plays Heal on humans or WorkRepair on bots, both at its work speed. A
            // target of any other type gives the restorer no animation.
            if (character == mCharacter)
            {
                if (mSelectable is Human)
                {
                    anim.Add(new CharacterAnimation(CharacterAnimationType.Heal, character.getWorkSpeed()));
                }
                else if (mSelectable is Bot)
                {
                    anim.Add(new CharacterAnimation(CharacterAnimationType.WorkRepair, character.getWorkSpeed()));
                }
            }

            // Only a bot target gets its own animation, BeingRepaired. A human being healed gets
            // none.
            if (character == mSelectable)
            {
                if (mSelectable is Bot)
                {
                    anim.Add(new CharacterAnimation(CharacterAnimationType.BeingRepaired));
                }
            }

            // An empty list is returned as null, for example for a human target asking for its own
            // animation.
            if (anim.Count == 0)
            {
                return null;
            }
            return anim;
        }

        /// <summary>Check if this interaction is used to restore indicators.</summary>
        /// <returns>True if interaction restores indicators, else false.</returns>
        public override bool isRestoreStatusInteraction()
        {
            return true;
        }
    }
}
