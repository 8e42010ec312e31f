/*
 * Sends a fit character standing outside to work an operational mine target that still has a free
 * user slot. InteractionWork then runs the shift: it ends during a solar flare or sandstorm once
 * more than 16.25 seconds have passed, at kMaxUsageTime, or when the construction stops operating
 * or the worker becomes unfit. While a mine is worked after the grace period, each human worker
 * rolls for an accident once every MiningAccidentPeriod seconds, using accumulated time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
    /// <summary>AI rule for mining.</summary>
    public class AiRuleMine : AiTargetRule
    {
        /// <summary>Default constructor.</summary>
        public AiRuleMine()
        {
        }

        public override bool update(Character character)
        {
            if (character.isFitForWork() && character.getLocation() == Location.Exterior)
            {
                Construction construction = character.getTargetConstruction();
                if (construction != null && construction.isOperational() && construction.hasFlag(Construction.Flags.Mine))
                {
                    if (construction.getInteractionCount() < construction.getMaxUsers())
                    {
                        Interaction.create<InteractionWork>(character, construction);
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>Interaction with a Construction for the sake of working.</summary>
    public class InteractionWork : InteractionConstruction
    {
        /// <summary>
        /// Time since the last accident roll. It is reset to zero after each roll, so rolls happen
        /// at a fixed period and not on every tick.
        /// </summary>
        private float mRollDiceTime = 0f;

        public override bool update(float timeStep)
        {
            // The cast happens before base.update, and the later checks assume mSelectable is a
            // Construction.
            Construction construction = mSelectable as Construction;

            if (base.update(timeStep))
            {
                return true;
            }

            if (Singleton<SolarFlareManager>.getInstance().isSolarFlareInProgress() || Singleton<SandstormManager>.getInstance().isSandstormInProgress())
            {
                // During a solar flare or sandstorm, work stops once mTime exceeds 16.25 seconds.
                if (mTime > 16.25f)
                {
                    return true;
                }
            }

            // Cancel work at maximum time.
            if (mTime > kMaxUsageTime)
            {
                return true;
            }

            // Random chance of a mining accident once the game has run long enough.
            if (construction.hasFlag(Construction.Flags.Mine) && Singleton<Colony>.getInstance().getGameTime() > GameplayConstants.MiningTraumaGracePeriod)
            {
                // Only humans can have accidents. Other characters working a mine skip the roll.
                Human worker = mCharacter as Human;
                if (worker != null)
                {
                    mRollDiceTime += timeStep;
                    // With a period of 10 and timeStep 0.5, the roll happens on the tick where the
                    // accumulated time first exceeds 10, and the timer then restarts.
                    if (mRollDiceTime > GameplayConstants.MiningAccidentPeriod)
                    {
                        mRollDiceTime = 0;
                        // Unity's integer Random.Range excludes the upper bound, so the roll hits
                        // 0 with probability 1 in MiningTraumaChance.
                        if (Random.Range(0, GameplayConstants.MiningTraumaChance) == 0)
                        {
                            onMiningAccident(worker);
                        }
                    }
                }
            }

            // Cancel if miner becomes unable to work for some reason.
            if (construction.isOperational() && mCharacter.isFitForWork())
            {
                // False keeps the interaction running. Any failing condition falls through to true
                // and ends it.
                return false;
            }

            return true;
        }

        void onMiningAccident(Human human)
        {
            // The float Random.Range includes both ends, so an accident removes between 0.3 and
            // 0.6 health. The condition set next is the trauma injuries type.
            mCharacter.decayIndicator(CharacterIndicator.Health, Random.Range(0.3f, 0.6f));
            human.setCondition(TypeList<ConditionType, ConditionTypeList>.find<ConditionTraumaInjuries>());
        }

        public override List<CharacterAnimation> getCharacterAnimations(Character character)
        {
            List<CharacterAnimation> anim = new List<CharacterAnimation>();
            // Every worker plays the Build animation at the default speed.
            anim.Add(new CharacterAnimation(CharacterAnimationType.Build));
            return anim;
        }
    }
}
