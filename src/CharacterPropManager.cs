/*
 * Loads one prop prefab per CharacterProp value into an array indexed by that value, and
 * createProp instantiates a fresh copy on demand.
 */
using UnityEngine;

namespace Planetbase
{
	public class CharacterPropManager : Singleton<CharacterPropManager>
	{
		private GameObject[] mPropPrefabs;

		public CharacterPropManager()
		{
			int count = 5;
			mPropPrefabs = new GameObject[count];
			for (int i = 0; i < count; ++i)
			{
				// Indices 0 to 4 are cast to CharacterProp, and the enum name completes the prefab
				// path, so createProp only works for props whose value is below 5.
				mPropPrefabs[i] = ResourceUtil.loadPrefab("Prefabs/Characters/Props/PrefabProp" + ((CharacterProp)i).ToString());
			}
		}

		public GameObject createProp(CharacterProp prop)
		{
			return Object.Instantiate(mPropPrefabs[(int)prop]);
		}
	}
} // namespace Planetbase
