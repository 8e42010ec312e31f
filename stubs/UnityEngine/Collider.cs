// Stand-in for the engine: the base of colliders; Physics tests rays against their world bounds.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		// The collider's box in world space (empty at the object's position for a plain Collider).
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// The world box around a local box, through the object's transform.
		protected Bounds worldBounds(Bounds local)
		{
			Bounds world = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? -1.0f : 1.0f, (i & 2) == 0 ? -1.0f : 1.0f, (i & 4) == 0 ? -1.0f : 1.0f);
				world.Encapsulate(transform.TransformPoint(local.center + Vector3.Scale(local.extents, corner)));
			}
			return world;
		}

		// The outward normal at a point on the collider: the nearest face of its box.
		internal virtual Vector3 normalAt(Vector3 point)
		{
			Bounds box = bounds;
			Vector3 lo = point - box.min;
			Vector3 hi = box.max - point;
			float[] gaps = { lo.x, hi.x, lo.y, hi.y, lo.z, hi.z };
			Vector3[] normals = { Vector3.left, Vector3.right, Vector3.down, Vector3.up, Vector3.back, Vector3.forward };
			int nearest = 0;
			for (int i = 1; i < 6; i++)
			{
				if (Mathf.Abs(gaps[i]) < Mathf.Abs(gaps[nearest]))
				{
					nearest = i;
				}
			}
			return normals[nearest];
		}

		// Distance along the ray to this collider, if the ray hits it.
		internal virtual bool raycast(Ray ray, out float distance)
		{
			return bounds.IntersectRay(ray, out distance);
		}
	}
}
