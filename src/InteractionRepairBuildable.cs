/*
 * Runs the repair of a buildable. When the repairing character can build, postInit creates a
 * sparks effect and attaches it to the character's particle point, its anchor point, or a fixed
 * offset, in that order of preference. It then drops any carried resource beside the character.
 * Each update, mostly for builders, plays a looped repair sound. It then advances the repair by
 * work speed over repair time, and ends when the repair reports completion or a stop condition
 * applies. Stop conditions are: the maximum usage time, unfitness for critical work, ordinary
 * unfitness after 19.5 seconds, or an interior buildable becoming unsurvivable. destroy stops the
 * sparks and sound and destroys any held resource.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
    /// <summary>Interaction with a Buildable for repair.</summary>
    public class InteractionRepairBuildable : InteractionBuildable
    {
        /// <summary>
        /// Remains null for characters without the CanBuild flag, and is set back to null in
        /// destroy after the effect stops.
        /// </summary>
        protected ParticleSystemData mSparks = null;
        /// <summary>
        /// -1 means no looping sound is playing yet. update starts the sound only while the id is
        /// still -1.
        /// </summary>
        protected int mSoundId = -1;

        protected override void postInit()
        {
            base.postInit();

            if (mCharacter != null && mCharacter.hasFlag(Character.Flags.CanBuild))
            {
                mSparks = Singleton<ParticleManager>.getInstance().create(ResourceList.getInstance().Particles.Sparks);
                var sparksObject = mSparks.getGameObject();
                // The sparks are first parented to the character's root transform. They are
                // re-parented below if a better point exists.
                sparksObject.transform.SetParent(mCharacter.getTransform(), false);
                // Attach initially to anchor point for valid forward vector, then move to particle point.
                var anchorPoint = mCharacter.getAnchorPoint();
                var particlePoint = mCharacter.getParticlePoint();
                // The particle point takes precedence over the anchor point. Only the anchor path
                // and the fallback path set an explicit local offset.
                if (particlePoint != null)
                {
                    sparksObject.transform.SetParent(particlePoint, false);
                }
                else if (anchorPoint != null)
                {
                    sparksObject.transform.SetParent(anchorPoint, false);
                    sparksObject.transform.localPosition = Vector3.forward * 0.75f;
                }
                else
                {
                    Debug.LogWarning("Character doesn't have anchor point for sparks: " + mCharacter.getName());
                    // With neither point available, the sparks sit half a unit forward and one
                    // unit up from the character root.
                    sparksObject.transform.localPosition = Vector3.forward * 0.5f + Vector3.up;
                }
            }

            // Drop any carried resource for compatibility with material-based repair.
            Resource resource = mCharacter.getLoadedResource();
            if (resource != null)
            {
                // The resource is detached and dropped 0.75 units to the character's right, in the
                // Loaded state, so the character's hands are free.
                resource.detach();
                resource.setPosition(mCharacter.getPosition() + mCharacter.getTransform().right * 0.75f);
                resource.setRotation(mCharacter.getRotation());
                resource.drop(Resource.State.Loaded);
            }
        }

        public override bool update(float timeStep)
        {
            Buildable buildable = mSelectable as Buildable;

            if (base.update(timeStep))
            {
                return true;
            }

            // The sound starts on the first update and not in postInit. The -1 check stops it from
            // starting twice.
            if (mCharacter.hasFlag(Character.Flags.CanBuild) && mSoundId == -1)
            {
                mSoundId = mSelectable.playSoundLoop(SoundList.getInstance().ConstructionRepair);
            }

            // Fail at maximum time in case repair can't be completed for some reason.
            if (mTime > kMaxUsageTime)
            {
                return true;
            }
            if (!mCharacter.isFitForCriticalWork())
            {
                return true;
            }
            // An unfit character that is still fit for critical work may continue repairing for
            // 19.5 seconds before stopping.
            if (!mCharacter.isFitForWork() && mTime > 19.5f)
            {
                return true;
            }

            // Cancel repair if buildable is in an unsurvivable location. Let them do exterior repairs whilst in EVA.
            if (buildable.getBuildLocation() == Location.Interior && !buildable.isSurvivable(mCharacter))
            {
                return true;
            }

            // With timeStep 0.5, work speed 1.2 and repair time 60, each tick repairs 0.01. The
            // interaction ends when repair returns true.
            if (buildable.repair(timeStep * mCharacter.getWorkSpeed() / buildable.getRepairTime()))
            {
                return true;
            }

            return false;
        }

        public override Transform getAnchorPoint()
        {
            var constructionComponent = mSelectable as ConstructionComponent;
            if (constructionComponent != null)
            {
                // Anchor index -1 is passed as-is. Buildables that are not components return null.
                return constructionComponent.getAnchorPoint(-1);
            }
            return null;
        }

        public override void destroy()
        {
            // The base class is cleaned up first. Afterwards, the held resource, the sparks and
            // the looping sound are released.
            base.destroy();

            // Destroy held resource if it wasn't consumed during repair, e.g. if repair time was too short.
            mCharacter.destroyResource();

            if (mSparks != null)
            {
                // The particle manager stops the effect, and the field is cleared so it is not
                // stopped twice.
                Singleton<ParticleManager>.getInstance().stop(mSparks);
                mSparks = null;
            }

            mSelectable.stopSound(ref mSoundId);
        }

        public override string getDescription()
        {
            return base.getDescription() + StringList.get("maintaining", mSelectable.getName());
        }

        public override string getPassiveDescription()
        {
            return StringList.get("being_maintained", mCharacter.getName());
        }

        public override List<CharacterAnimation> getCharacterAnimations(Character character)
        {
            List<CharacterAnimation> anim = null;

            ConstructionComponent component = mSelectable as ConstructionComponent;
            if (component != null)
            {
                // Components supply their own usage animations. Any other buildable gets the
                // generic welding animation.
                anim = component.getUsageAnimations();
            }
            else
            {
                anim = new List<CharacterAnimation>();
                // Because Count is passed as the first prop and Welder as the second, the
                // constructor builds a two-element prop array holding Count and Welder.
                anim.Add(new CharacterAnimation(CharacterAnimationType.Build, CharacterProp.Count, CharacterProp.Welder));
            }

            return anim;
        }
    }
}
