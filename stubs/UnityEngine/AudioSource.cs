// Stand-in for the engine: plays a clip (here: only the play state, no sound). A clip that does not loop
// is playing until its length has passed in Time.time.
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private bool mPlaying;
		private float mStartTime;

		public AudioClip clip;
		public AudioMixerGroup outputAudioMixerGroup;
		public float volume = 1.0f;
		public float pitch = 1.0f;
		public bool loop;

		public bool isPlaying
		{
			get
			{
				if (mPlaying && !loop && (clip == null || Time.time - mStartTime >= clip.length))
				{
					mPlaying = false;
				}
				return mPlaying;
			}
		}

		public void Play()
		{
			mPlaying = true;
			mStartTime = Time.time;
		}

		public void Stop()
		{
			mPlaying = false;
		}

		// A one-shot sound is not heard and does not change the play state.
		public void PlayOneShot(AudioClip clip, float volumeScale = 1.0f)
		{
		}
	}
}
