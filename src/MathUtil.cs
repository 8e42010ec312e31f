using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Vector helpers for movement on the ground plane.
	/// </summary>
	public static class MathUtil
	{
		/// <summary>
		/// The direction with its height dropped, normalized.
		/// </summary>
		public static Vector3 flatDirection(Vector3 direction)
		{
			direction.y = 0.0f;
			return direction.normalized;
		}

		/// <summary>
		/// A random offset on the ground plane, at most radius long.
		/// </summary>
		public static Vector3 randFlatVector(float radius)
		{
			float angle = Random.Range(0.0f, 2.0f * Mathf.PI);
			float length = Random.Range(0.0f, radius);
			return new Vector3(Mathf.Cos(angle) * length, 0.0f, Mathf.Sin(angle) * length);
		}
	}
}
