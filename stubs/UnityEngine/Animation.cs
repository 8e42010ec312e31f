// Stand-in for the engine: a GameObject's animation clips by name and which of them play (nothing moves).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		private Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();

		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode = WrapMode.Default;
		public AnimationCullingType cullingType = AnimationCullingType.AlwaysAnimate;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return mStates.TryGetValue(name, out state) ? state : null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			mStates[newName] = new AnimationState(this, clip, newName);
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in mStates.Values)
				{
					if (state.isPlaying)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.isPlaying;
		}

		// Plays the default clip; false when there is none.
		public bool Play()
		{
			if (clip != null && this[clip.name] == null)
			{
				AddClip(clip, clip.name);
			}
			return clip != null && Play(clip.name);
		}

		// Stops the others and plays this clip from its start; false when there is no such clip.
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
			{
				return false;
			}
			Stop();
			state.play();
			return true;
		}

		// No blending here: the clip starts at once.
		public void CrossFade(string name, float fadeLength = 0.3f)
		{
			Play(name);
		}

		public void Stop()
		{
			foreach (AnimationState state in mStates.Values)
			{
				state.stop();
			}
		}

		internal override Component cloneFor(GameObject owner)
		{
			Animation copy = (Animation)base.cloneFor(owner);
			copy.mStates = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> entry in mStates)
			{
				copy.mStates[entry.Key] = entry.Value.copyFor(copy);
			}
			return copy;
		}
	}
}
