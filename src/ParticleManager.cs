/*
 * Tracks particle system instances in two collections: systems created from prefabs that are still
 * active, and systems that were stopped and are left to play out. create instantiates a prefab and
 * registers the result as active. stop moves a system from the active set to the stopped list, and
 * update later destroys it once it reports finished. destroy removes an active system at once, and
 * clear destroys whatever remains in the stopped list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	public class ParticleManager : Singleton<ParticleManager>
	{
		/// <summary>
		/// Active systems: onTimeScaleChanged forwards to each of them, and clear logs an error if
		/// any are still here.
		/// </summary>
		private HashSet< ParticleSystemData > mParticleSystems = new HashSet< ParticleSystemData >();
		/// <summary>
		/// Stopped systems waiting for isFinished; they no longer receive time scale changes.
		/// </summary>
		private List< ParticleSystemData > mStoppedSystems = new List< ParticleSystemData >();

		public ParticleSystemData create( GameObject prefab )
		{
			GameObject gameObject = GameObject.Instantiate( prefab );
			
			ParticleSystemData particleSystemData = new ParticleSystemData( gameObject );
			mParticleSystems.Add( particleSystemData );

			return particleSystemData;
		}

		public void update( float timeStep )
		{
			// Count is cached, so the loop has to leave right after RemoveAt shifts later entries
			// down; any other finished systems wait for later calls.
			int count = mStoppedSystems.Count;
			for ( int i = 0; i < count; ++i )
			{
				// This is deliberately one at a time in case more than one stops at a time
				if ( mStoppedSystems[ i ].isFinished() )
				{
					mStoppedSystems[ i ].destroy();
					mStoppedSystems.RemoveAt( i );
					break;
				}
			}
		}

		public void onTimeScaleChanged( float timeScale, bool paused )
		{
			foreach ( ParticleSystemData particleSystemData in mParticleSystems )
			{
				particleSystemData.onTimeScaleChanged( timeScale, paused );
			}
		}

		/// <summary>
		/// Destroys immediately without letting the particles play out, and removes the entry only
		/// from the active set, not from the stopped list.
		/// </summary>
		public void destroy( ParticleSystemData particleSystemData )
		{
			mParticleSystems.Remove( particleSystemData );

			particleSystemData.destroy();
		}

		public void destroy( IEnumerable< ParticleSystemData > particleSystems )
		{
			foreach ( ParticleSystemData particleSystemData in particleSystems )
			{
				destroy( particleSystemData );
			}
		}

		public void stop( ParticleSystemData particleSystemData )
		{
			GameObject gameObject = particleSystemData.getGameObject();
			if ( gameObject != null )
			{
				// Unparenting keeps the stopped system in the scene if its former parent object is
				// later destroyed.
				gameObject.transform.parent = null;

				mStoppedSystems.Add( particleSystemData );

				particleSystemData.stop();
			}

			// Removed from the active set even when the game object is gone, and in that case it
			// is not added to the stopped list either.
			mParticleSystems.Remove( particleSystemData );
		}

		public void stop( IEnumerable< ParticleSystemData > particleSystems )
		{
			foreach ( ParticleSystemData particleSystemData in particleSystems )
			{
				stop( particleSystemData );
			}
		}

		public void clear()
		{
			if ( mParticleSystems.Count > 0 )
			{
				// There should never be any particle systems left at level end
				string names = string.Empty;
				foreach ( ParticleSystemData particleSystemData in mParticleSystems )
				{
					names += particleSystemData.getGameObject().name + " ";
				}
				Debug.LogError( "Particle manager should be empty, and we still have: " + names );
			}

			// Some systems may not have been destroyed at this point (e.g. the ones that are still running at end of level)
			for ( int i = 0; i < mStoppedSystems.Count; ++i )
			{
				// Stopped systems are destroyed whether or not they have finished; the list is
				// emptied afterwards.
				mStoppedSystems[ i ].destroy();
			}

			mStoppedSystems.Clear();
		}
	}
}
