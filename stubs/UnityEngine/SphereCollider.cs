// Stand-in for the engine: a sphere collider (center and radius in the object's space).
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		public override Bounds bounds { get { return worldBounds(new Bounds(center, Vector3.one * radius * 2.0f)); } }

		internal override Vector3 normalAt(Vector3 point)
		{
			return (point - transform.TransformPoint(center)).normalized;
		}

		// The nearest crossing of the ray with the sphere, radius scaled by the largest world scale.
		internal override bool raycast(Ray ray, out float distance)
		{
			Vector3 scale = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
			Vector3 toCenter = transform.TransformPoint(center) - ray.origin;
			float along = Vector3.Dot(toCenter, ray.direction);
			float miss = toCenter.sqrMagnitude - along * along;
			distance = 0.0f;
			if (miss > r * r)
			{
				return false;
			}
			float half = Mathf.Sqrt(r * r - miss);
			distance = along - half >= 0.0f ? along - half : along + half;
			return distance >= 0.0f;
		}
	}
}
