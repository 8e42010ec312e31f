// Stand-in for the engine: a source that plays a clip (no sound is made).
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public AudioMixerGroup outputAudioMixerGroup;
		public float volume = 1.0f;
		public bool loop;

		public void Play()
		{
		}

		public void Stop()
		{
		}

		// A one-shot sound is not heard.
		public void PlayOneShot(AudioClip clip, float volumeScale = 1.0f)
		{
		}
	}
}
