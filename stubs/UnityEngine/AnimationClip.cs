// Stand-in for the engine: an animation clip, kept as its name, length in seconds and wrap mode.
namespace UnityEngine
{
	public class AnimationClip : Motion
	{
		public float length;
		public WrapMode wrapMode = WrapMode.Default;
	}
}
