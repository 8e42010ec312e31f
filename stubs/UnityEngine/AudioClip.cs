// Stand-in for the engine: a sound, kept as its name (nothing is heard).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
