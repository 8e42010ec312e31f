// Stand-in for the engine: an axis-aligned box (center and extents) with a real ray test.
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.extents = size * 0.5f;
		}

		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		// Grows the box to hold the point.
		public void Encapsulate(Vector3 point)
		{
			Vector3 lo = min;
			Vector3 hi = max;
			lo = new Vector3(Mathf.Min(lo.x, point.x), Mathf.Min(lo.y, point.y), Mathf.Min(lo.z, point.z));
			hi = new Vector3(Mathf.Max(hi.x, point.x), Mathf.Max(hi.y, point.y), Mathf.Max(hi.z, point.z));
			center = (lo + hi) * 0.5f;
			extents = (hi - lo) * 0.5f;
		}

		// Slab test; distance is from the ray's origin to the entry point (0 when the origin is inside).
		public bool IntersectRay(Ray ray, out float distance)
		{
			float tMin = float.NegativeInfinity;
			float tMax = float.PositiveInfinity;
			Vector3 o = ray.origin;
			Vector3 d = ray.direction;
			Vector3 lo = min;
			Vector3 hi = max;
			if (!slab(o.x, d.x, lo.x, hi.x, ref tMin, ref tMax) || !slab(o.y, d.y, lo.y, hi.y, ref tMin, ref tMax) || !slab(o.z, d.z, lo.z, hi.z, ref tMin, ref tMax) || tMax < 0.0f)
			{
				distance = 0.0f;
				return false;
			}
			distance = tMin > 0.0f ? tMin : 0.0f;
			return true;
		}

		private static bool slab(float o, float d, float lo, float hi, ref float tMin, ref float tMax)
		{
			if (Mathf.Abs(d) < 1e-8f)
			{
				return o >= lo && o <= hi;
			}
			float t1 = (lo - o) / d;
			float t2 = (hi - o) / d;
			tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
			tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
			return tMin <= tMax;
		}

		public override string ToString() { return string.Format("Center: {0}, Extents: {1}", center, extents); }
	}
}
