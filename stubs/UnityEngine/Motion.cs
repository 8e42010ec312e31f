// Stand-in for the engine: the base of animation clips.
namespace UnityEngine
{
	public class Motion : Object
	{
	}
}
