using UnityEngine;
using UnityEngine.Audio;

namespace Planetbase
{
	/// <summary>
	/// A sound of the world: positional, above the UI sounds in priority, routed to the Sfx mixer
	/// group. BasicSoundDefinition is the UI kind.
	/// </summary>
	[System.Serializable]
	public class SoundDefinition
	{
		public AudioClip Clip;

		public virtual int getPriority()
		{
			return 1;
		}

		public virtual bool is3D()
		{
			return true;
		}

		public virtual AudioMixerGroup getMixerGroup()
		{
			return MixerGroups.getInstance().Sfx;
		}
	}
}
