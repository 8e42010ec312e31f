using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Physics queries shared by the game code.
	/// </summary>
	public static class PhysicsUtil
	{
		/// <summary>
		/// The layer masks the callers pass: the terrain, and the floors of constructions.
		/// </summary>
		private const int TerrainLayerMask = 256;
		private const int FloorLayerMask = 5120;

		/// <summary>
		/// Floors are searched this far above and below the position.
		/// </summary>
		private const float SearchHeight = 100.0f;

		public static bool findFloor(Vector3 position, out Vector3 floorPosition)
		{
			return findFloor(position, out floorPosition, TerrainLayerMask | FloorLayerMask);
		}

		public static bool findFloor(Vector3 position, out Vector3 floorPosition, out Vector3 floorNormal)
		{
			return findFloor(position, out floorPosition, out floorNormal, TerrainLayerMask | FloorLayerMask);
		}

		public static bool findFloor(Vector3 position, out Vector3 floorPosition, int layerMask)
		{
			Vector3 floorNormal;
			return findFloor(position, out floorPosition, out floorNormal, layerMask);
		}

		/// <summary>
		/// Casts straight down onto the highest floor over the position, so x and z are kept.
		/// Without a floor, the position is returned unchanged.
		/// </summary>
		private static bool findFloor(Vector3 position, out Vector3 floorPosition, out Vector3 floorNormal, int layerMask)
		{
			RaycastHit hit;
			Ray ray = new Ray(position + Vector3.up * SearchHeight, Vector3.down);
			if (Physics.Raycast(ray, out hit, 2.0f * SearchHeight, layerMask))
			{
				floorPosition = new Vector3(position.x, hit.point.y, position.z);
				floorNormal = hit.normal;
				return true;
			}

			floorPosition = position;
			floorNormal = Vector3.up;
			return false;
		}
	}
}
