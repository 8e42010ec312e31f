// Stand-in for the engine: a screen size.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width;
		public int height;
	}
}
