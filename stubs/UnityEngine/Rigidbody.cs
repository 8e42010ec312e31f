// Stand-in for the engine: a physics body kept as its values; there is no simulation (no dynamics).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public bool detectCollisions = true;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}
}
