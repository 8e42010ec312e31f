using UnityEngine;

namespace Planetbase
{
	// The ship that brings the first colonists. It lands playing its model's landing animation.
	public class ColonyShip : Selectable
	{
		private GameObject mObject;
		private Animation mAnimation;

		public ColonyShip( Vector3 position, Quaternion rotation )
		{
			mObject = GameObject.Instantiate( (GameObject)Resources.Load( "Prefabs/Ships/PrefabColonyShip" ) );
			mObject.name = "Colony Ship";
			mObject.transform.position = position;
			mObject.transform.rotation = rotation;
			mAnimation = mObject.GetComponent<Animation>();
			if( mAnimation != null )
			{
				mAnimation.Play();
			}
			Ship.add( this );
		}

		public Vector3 getDirection()
		{
			return mObject.transform.forward;
		}

		// Landed once the landing animation is over.
		public bool isDone()
		{
			return mAnimation == null || !mAnimation.isPlaying;
		}

		public void destroy()
		{
			Ship.remove( this );
			GameObject.Destroy( mObject );
			mObject = null;
		}

		public override Transform getTransform()
		{
			return mObject.transform;
		}

		public override bool isDestroyed()
		{
			return mObject == null;
		}

		public override string getName()
		{
			return StringList.get( "colony_ship" );
		}

		public override Texture2D getIcon()
		{
			return ResourceList.StaticIcons.Build;
		}
	}
}
