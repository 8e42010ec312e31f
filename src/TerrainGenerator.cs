using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The ground: flat at height 0, a square of GameplayConstants.TerrainSize from the origin.
	/// </summary>
	public class TerrainGenerator : Singleton<TerrainGenerator>
	{
		/// <summary>
		/// The layer PhysicsUtil's terrain mask reads.
		/// </summary>
		private const int TerrainLayer = 8;

		private GameObject mTerrain;

		public Vector3 getCenter()
		{
			return new Vector3(GameplayConstants.TerrainSize * 0.5f, 0.0f, GameplayConstants.TerrainSize * 0.5f);
		}

		/// <summary>
		/// The ground as physics sees it: a slab on the terrain layer whose top is the flat ground,
		/// so floors are found on it.
		/// </summary>
		public void generate()
		{
			mTerrain = new GameObject("Terrain");
			mTerrain.layer = TerrainLayer;
			mTerrain.transform.position = getCenter();
			BoxCollider collider = mTerrain.AddComponent<BoxCollider>();
			collider.center = new Vector3(0.0f, -0.5f, 0.0f);
			collider.size = new Vector3(GameplayConstants.TerrainSize, 1.0f, GameplayConstants.TerrainSize);
		}

		public override void destroy()
		{
			GameObject.Destroy(mTerrain);
			base.destroy();
		}
	}
}
