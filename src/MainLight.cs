/*
 * Singleton that on construction instantiates the main light prefab, names it, and keeps the
 * object and its Light component for callers.
 */
using UnityEngine;
namespace Planetbase
{
	public class MainLight : Singleton<MainLight>
	{
		public MainLight()
		{
			mGameObject = GameObject.Instantiate(ResourceUtil.loadPrefab("Prefabs/Misc/PrefabMainLight"));
			mGameObject.name = "Main Light";
			mComponent = mGameObject.GetComponent<Light>();
		}
		
		void Start()
		{
			
		}
		
		void Update()
		{
			
		}

		public Light getLightComponent()
		{
			return mComponent;
		}

		public GameObject getGameObject()
		{
			return mGameObject;
		}

		private GameObject mGameObject;
		private Light mComponent;
	}
}
