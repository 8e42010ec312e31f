using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Plays sound definitions through AudioSources: one-shots on the player's own source, each loop
	/// on a source of its own placed at its owner, known by an id, and the music on one more source.
	/// </summary>
	public class AudioPlayer : Singleton<AudioPlayer>
	{
		private GameObject mGameObject;
		private AudioSource mSource;
		private AudioSource mMusicSource;
		private Dictionary<int, AudioSource> mLoops = new Dictionary<int, AudioSource>();
		private int mNextId;
		private float mSfxVolume;
		private float mMusicVolume;

		public AudioPlayer()
		{
			mGameObject = new GameObject("Audio Player");
			mSource = mGameObject.AddComponent<AudioSource>();
			mMusicSource = mGameObject.AddComponent<AudioSource>();
			mMusicSource.loop = true;
			// Volume settings are steps of 0 to 10.
			Profile profile = Singleton<Profile>.getInstance();
			mSfxVolume = profile.getSfxVolumeSetting() * 0.1f;
			mMusicVolume = profile.getMusicVolumeSetting() * 0.1f;
		}

		public void play(SoundDefinition sound)
		{
			mSource.outputAudioMixerGroup = sound.getMixerGroup();
			mSource.PlayOneShot(sound.Clip, mSfxVolume);
		}

		/// <summary>
		/// Starts a loop at the owner (if any); the id stops or fades it.
		/// </summary>
		public int playLoop(SoundDefinition sound, Selectable owner)
		{
			GameObject loopObject = new GameObject("Sound Loop " + mNextId);
			if (owner != null)
			{
				loopObject.transform.position = owner.getPosition();
			}
			AudioSource source = loopObject.AddComponent<AudioSource>();
			source.clip = sound.Clip;
			source.loop = true;
			source.volume = mSfxVolume;
			source.outputAudioMixerGroup = sound.getMixerGroup();
			source.Play();
			mLoops.Add(mNextId, source);
			return mNextId++;
		}

		public void stopSound(int id)
		{
			AudioSource source;
			if (mLoops.TryGetValue(id, out source))
			{
				source.Stop();
				Object.Destroy(source.gameObject);
				mLoops.Remove(id);
			}
		}

		/// <summary>
		/// Without sound to fade out, fading ends the loop at once.
		/// </summary>
		public void fadeSound(int id)
		{
			stopSound(id);
		}

		public void setSfxVolume(float volume)
		{
			mSfxVolume = volume;
			foreach (AudioSource source in mLoops.Values)
			{
				source.volume = volume;
			}
		}

		public void playMusic(AudioClip clip)
		{
			mMusicSource.clip = clip;
			mMusicSource.volume = mMusicVolume;
			mMusicSource.Play();
		}

		public void setMusicVolume(float volume)
		{
			mMusicVolume = volume;
			mMusicSource.volume = volume;
		}
	}
}
