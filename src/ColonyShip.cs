using UnityEngine;

namespace Planetbase
{
	// The ship that brings the first colonists. It lands playing its model's landing animation.
	public class ColonyShip : Selectable
	{
		// The ground the ship stands on, kept clear of walkers, and its height.
		private const float Radius = 8.0f;
		private const float Height = 12.0f;

		private GameObject mObject;
		private Animation mAnimation;

		public ColonyShip( Vector3 position, Quaternion rotation )
		{
			mObject = GameObject.Instantiate( (GameObject)Resources.Load( "Prefabs/Ships/PrefabColonyShip" ) );
			mObject.name = "Colony Ship";
			mObject.transform.position = position;
			mObject.transform.rotation = rotation;
			// Blank art has no collider: a box of the ship's size lets a click find it.
			BoxCollider collider = mObject.AddComponent<BoxCollider>();
			collider.center = new Vector3( 0.0f, Height * 0.5f, 0.0f );
			collider.size = new Vector3( Radius * 2.0f, Height, Radius * 2.0f );
			NavigationGraph.getExterior().addBlocker( position, Radius );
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
			NavigationGraph.getExterior().removeBlocker( mObject.transform.position, Radius );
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
