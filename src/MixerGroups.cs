using UnityEngine;
using UnityEngine.Audio;

namespace Planetbase
{
	/// <summary>
	/// The mixer groups sounds are routed to.
	/// </summary>
	public class MixerGroups : Singleton<MixerGroups>
	{
		public AudioMixerGroup Ui = (AudioMixerGroup)Resources.Load("Audio/Ui", typeof(AudioMixerGroup));
		public AudioMixerGroup Sfx = (AudioMixerGroup)Resources.Load("Audio/Sfx", typeof(AudioMixerGroup));
	}
}
