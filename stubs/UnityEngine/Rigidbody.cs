// Stand-in for the engine: a physics body. Each frame's physics step (Physics.simulate) moves a free body by
// its velocity; there is no gravity and there are no collisions.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool detectCollisions = true;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}
}
