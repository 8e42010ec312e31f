/*
 * Wraps every particle system under a game object so they can be stopped, paused, resumed and
 * retuned together. Calling stop lets existing particles die out, isFinished detects when all of
 * them are empty, and destroy then removes the object.
 */
using UnityEngine;

namespace Planetbase
{
	public class ParticleSystemData
	{
		private GameObject mGameObject;

		private ParticleSystem[] mSystems;

		public ParticleSystemData(GameObject gameObject)
		{
			mGameObject = gameObject;
			mSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
			// Only logs and keeps the empty array, so the loops do nothing.
			if (mSystems == null || mSystems.Length == 0)
			{
				Debug.LogError("Object has no valid particle systems: " + mGameObject.name);
			}
		}

		public void destroy()
		{
			Object.Destroy(mGameObject);
		}

		public void stop()
		{
			for (int i = 0; i < mSystems.Length; i++)
			{
				mSystems[i].enableEmission = false;
			}
		}

		public bool isFinished()
		{
			for (int i = 0; i < mSystems.Length; i++)
			{
				if (mSystems[i].particleCount > 0)
				{
					return false;
				}
			}
			return true;
		}

		public void onTimeScaleChanged(float timeScale, bool paused)
		{
			for (int i = 0; i < mSystems.Length; i++)
			{
				ParticleSystem particleSystem = mSystems[i];
				// Only systems whose playing state differs from the requested one are toggled.
				if (paused && particleSystem.isPlaying)
				{
					mSystems[i].Pause();
				}
				else if (!paused && !particleSystem.isPlaying)
				{
					mSystems[i].Play();
				}
			}
		}

		public void setEmissionEnabled(bool enabled)
		{
			for (int i = 0; i < mSystems.Length; i++)
			{
				mSystems[i].enableEmission = enabled;
			}
		}

		public GameObject getGameObject()
		{
			return mGameObject;
		}

		/// <summary>
		/// Reads the first system only.
		/// </summary>
		public float getEmissionRate()
		{
			return mSystems[0].emissionRate;
		}

		public bool isEmissionEnabled()
		{
			return mSystems[0].enableEmission;
		}

		public void setEmissionRate(float rate)
		{
			for (int i = 0; i < mSystems.Length; i++)
			{
				mSystems[i].emissionRate = rate;
			}
		}
	}
}
