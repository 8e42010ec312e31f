using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Chooses the music; a tense moment (a fight, a storm) switches it to the tension music.
	/// </summary>
	public class MusicManager : Singleton<MusicManager>
	{
		// How long the tension music plays after the last tense moment.
		private const float TensionTime = 60.0f;

		private AudioClip mMusic = (AudioClip)Resources.Load("Sounds/Music/main", typeof(AudioClip));
		private AudioClip mTensionMusic = (AudioClip)Resources.Load("Sounds/Music/tension", typeof(AudioClip));
		private AudioClip mPlaying;
		private float mTensionTime;

		public void onTension()
		{
			mTensionTime = TensionTime;
		}

		public void update(float timeStep)
		{
			mTensionTime = Mathf.Max(mTensionTime - timeStep, 0.0f);
			AudioClip music = mTensionTime > 0.0f ? mTensionMusic : mMusic;
			if (music != mPlaying)
			{
				mPlaying = music;
				Singleton<AudioPlayer>.getInstance().playMusic(music);
			}
		}
	}
}
