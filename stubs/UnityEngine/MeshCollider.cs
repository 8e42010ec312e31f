// Stand-in for the engine: a mesh collider, tested as the box of its mesh's bounds.
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		public override Bounds bounds { get { return sharedMesh != null ? worldBounds(sharedMesh.bounds) : base.bounds; } }
	}
}
