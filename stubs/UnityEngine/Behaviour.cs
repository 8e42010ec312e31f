// Stand-in for the engine: a component that can be enabled or disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool enabled = true;
	}
}
