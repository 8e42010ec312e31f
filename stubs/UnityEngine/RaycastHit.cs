// Stand-in for the engine: what a ray hit (the point is on the collider's box, not on a mesh surface).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
