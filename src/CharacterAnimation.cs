namespace Planetbase
{
    /// <summary>Character animation enumeration.</summary>
    public class CharacterAnimation
    {
        /// <summary>Animation play mode.</summary>
        public enum PlayMode
        {
            Immediate, ///< Play mode to play animation immediately.
            CrossFade  ///< Play mode to cross-fade between different animations.
        }

        /// <summary>Constructor to create a character animation.</summary>
        /// <param name="animationType">Type of animation to play.</param>
        /// <param name="speed">Animation speed.</param>
        public CharacterAnimation(CharacterAnimationType animationType, float speed = 1f)
        {
            init(animationType, speed);
        }

        /// <summary>Constructor to create a character animation that uses props.</summary>
        /// <param name="animationType">Type of animation to play.</param>
        /// <param name="prop1">First prop to use.</param>
        /// <param name="prop2">Second prop to use (optional).</param>
        public CharacterAnimation(CharacterAnimationType animationType, CharacterProp prop1, CharacterProp prop2 = CharacterProp.Count)
        {
            // This constructor leaves speed at the field default of 1.
            mAnimationType = animationType;
            // CharacterProp.Count marks an unused slot. If only prop2 is set, the array still
            // holds two entries with Count in the first slot, as the welder animation does. If
            // both are Count, mProps stays null.
            if (prop2 != CharacterProp.Count)
            {
                mProps = new CharacterProp[2];
                mProps[0] = prop1;
                mProps[1] = prop2;
            }
            else if (prop1 != CharacterProp.Count)
            {
                mProps = new CharacterProp[1];
                mProps[0] = prop1;
            }
        }

        /// <summary>Array of props in use, or null if this animation doesn't use props.</summary>
        private CharacterProp[] mProps = null;

        /// <summary>Get character animation prop array.</summary>
        /// <returns>Character animation prop array or null if this animation doesn't use any.</returns>
        public CharacterProp[] getProps()
        {
            // Returns the array itself, so changes made by the caller alter this animation.
            return mProps;
        }

        /// <summary>Animation type.</summary>
        private CharacterAnimationType mAnimationType;

        /// <summary>Initialisation.</summary>
        /// <param name="animationType">Animation type.</param>
        /// <param name="speed">Animation speed.</param>
        private void init(CharacterAnimationType animationType, float speed = 1f)
        {
            // Only the speed constructor calls init.
            mAnimationType = animationType;
            mSpeed = speed;
        }

        /// <summary>Animation speed.</summary>
        private float mSpeed = 1f;

        /// <summary>Get current animation speed.</summary>
        /// <returns>Current animation speed.</returns>
        public float getSpeed()
        {
            return mSpeed;
        }

        /// <summary>Set current animation speed.</summary>
        /// <param name="speed">New speed multiplier.</param>
        public void setSpeed(float speed)
        {
            // Changes this instance in place, so every holder of the same object sees the new
            // speed.
            mSpeed = speed;
        }

        /// <summary>Retrieve enum associated with this animation.</summary>
        public CharacterAnimationType getAnimationType() 
        {
            return mAnimationType;
        }
    }
}
