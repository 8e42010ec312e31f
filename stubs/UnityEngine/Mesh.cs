// Stand-in for the engine: a mesh, kept only as its local bounds (no vertices are drawn).
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Bounds bounds;
	}
}
