// Stand-in for the engine: a group of the audio mixer that sources send their sound to (nothing is mixed).
namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
	}
}
