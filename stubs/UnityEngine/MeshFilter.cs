// Stand-in for the engine: the component holding a GameObject's mesh.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		// Missing art: a blank mesh with empty bounds.
		internal override void fillBlank()
		{
			sharedMesh = new Mesh();
		}
	}
}
