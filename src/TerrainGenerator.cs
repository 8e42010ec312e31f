using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The ground: flat at height 0, a square of GameplayConstants.TerrainSize from the origin.
	/// </summary>
	public class TerrainGenerator : Singleton<TerrainGenerator>
	{
		public Vector3 getCenter()
		{
			return new Vector3(GameplayConstants.TerrainSize * 0.5f, 0.0f, GameplayConstants.TerrainSize * 0.5f);
		}
	}
}
