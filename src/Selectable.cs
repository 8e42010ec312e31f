using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	// Anything in the world the player can select: characters, structures, their components, ships.
	// Keeps the interactions characters have with it, in the order they started.
	public abstract class Selectable
	{
		protected List<Interaction> mInteractions = new List<Interaction>();

		public abstract string getName();
		public abstract Texture2D getIcon();
		public abstract Transform getTransform();
		public abstract bool isDestroyed();

		public virtual Vector3 getPosition()
		{
			return getTransform().position;
		}

		// Only things that move get the close (follow) camera.
		public virtual bool isCloseCameraAvailable()
		{
			return false;
		}

		public void addInteraction( Interaction interaction )
		{
			mInteractions.Add( interaction );
		}

		public void removeInteraction( Interaction interaction )
		{
			mInteractions.Remove( interaction );
		}

		// The first interaction is the one being served; the others queue behind it.
		public Interaction getFirstInteraction()
		{
			return mInteractions.Count > 0 ? mInteractions[0] : null;
		}

		public int getInteractionIndex( Interaction interaction )
		{
			return mInteractions.IndexOf( interaction );
		}

		public int getInteractionCount()
		{
			return mInteractions.Count;
		}

		public bool anyInteractions()
		{
			return mInteractions.Count > 0;
		}

		public int playSoundLoop( SoundDefinition sound )
		{
			return Singleton<AudioPlayer>.getInstance().playLoop( sound, this );
		}

		// An id of -1 means no sound; the id is reset so a second call does nothing.
		public void stopSound( ref int soundId )
		{
			if( soundId != -1 )
			{
				Singleton<AudioPlayer>.getInstance().stopSound( soundId );
				soundId = -1;
			}
		}
	}
}
