// Stand-in for the engine: the renderer of an animated (skinned) mesh.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;

		// Missing art: a blank mesh with empty bounds.
		internal override void fillBlank()
		{
			sharedMesh = new Mesh();
		}
	}
}
