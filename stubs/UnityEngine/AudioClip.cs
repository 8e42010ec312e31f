// Stand-in for the engine: a sound, kept as its name and length in seconds (nothing is heard).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}
}
