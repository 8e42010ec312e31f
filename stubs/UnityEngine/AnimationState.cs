// Stand-in for the engine: the play state of one clip in an Animation. Time runs with Time.time
// (at speed, while the Animation is enabled); a clip that does not loop or clamp stops at its end.
namespace UnityEngine
{
	public class AnimationState
	{
		internal Animation mAnimation;
		internal bool mPlaying;
		private float mTime;
		private float mLastUpdate;

		public string name;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public float speed = 1.0f;

		internal AnimationState(Animation animation, AnimationClip clip, string name)
		{
			mAnimation = animation;
			this.clip = clip;
			this.name = name;
			wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : animation.wrapMode;
		}

		public float length { get { return clip.length; } }

		internal bool isPlaying { get { update(); return mPlaying; } }

		internal void play()
		{
			update();
			mPlaying = true;
			mTime = 0.0f;
		}

		internal void stop()
		{
			mPlaying = false;
			mTime = 0.0f;
		}

		private void update()
		{
			if (mPlaying && mAnimation.enabled)
			{
				mTime += (Time.time - mLastUpdate) * speed;
			}
			mLastUpdate = Time.time;
			bool ends = wrapMode == WrapMode.Once || wrapMode == WrapMode.Default;
			if (mPlaying && ends && mTime >= length)
			{
				stop();
			}
		}

		internal AnimationState copyFor(Animation animation)
		{
			AnimationState copy = (AnimationState)MemberwiseClone();
			copy.mAnimation = animation;
			return copy;
		}
	}
}
