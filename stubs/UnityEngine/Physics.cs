// Stand-in for the engine: ray casts on plain geometry against the enabled colliders of the active
// GameObjects in the scene (boxes, spheres, meshes as their bounds). Dynamics: free bodies move by their velocity;
// no gravity, no collisions.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~0;

		// The frame's step, run as the frame begins: each active, non-kinematic body moves by its velocity.
		internal static void simulate(float deltaTime)
		{
			foreach (GameObject obj in GameObject.all.ToArray())
			{
				foreach (Rigidbody body in obj.GetComponents<Rigidbody>())
				{
					if (!body.isKinematic && obj.activeInHierarchy)
					{
						body.position += body.velocity * deltaTime;
					}
				}
			}
		}

		public static bool Raycast(Ray ray, float maxDistance)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}

		// The nearest hit within maxDistance on a layer of layerMask (bit n for layer n).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit hit in RaycastAll(ray, maxDistance, layerMask))
			{
				if (!found || hit.distance < hitInfo.distance)
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject obj in GameObject.all)
			{
				if (!obj.activeInHierarchy || (layerMask & (1 << obj.layer)) == 0)
				{
					continue;
				}
				foreach (Collider collider in obj.GetComponents<Collider>())
				{
					float distance;
					if (collider.enabled && collider.raycast(ray, out distance) && distance <= maxDistance)
					{
						Vector3 point = ray.GetPoint(distance);
						hits.Add(new RaycastHit { point = point, normal = collider.normalAt(point), distance = distance, collider = collider });
					}
				}
			}
			return hits.ToArray();
		}
	}
}
