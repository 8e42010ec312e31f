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
		// What it brings down for the first base, and what its hull gives back when recycled.
		private ResourceAmounts mCargo = new ResourceAmounts();
		private ResourceAmounts mHull = new ResourceAmounts();

		public ColonyShip( Vector3 position, Quaternion rotation )
		{
			mObject = GameObject.Instantiate( (GameObject)Resources.Load( "Prefabs/Ships/PrefabColonyShip" ) );
			mObject.name = "Colony Ship";
			mObject.transform.position = position;
			mObject.transform.rotation = rotation;
			// Blank art has no collider: a box of the ship's height, within the ground it blocks, lets a click find it.
			BoxCollider collider = mObject.AddComponent<BoxCollider>();
			collider.center = new Vector3( 0.0f, Height * 0.5f, 0.0f );
			collider.size = new Vector3( Radius * Mathf.Sqrt( 2.0f ), Height, Radius * Mathf.Sqrt( 2.0f ) );
			NavigationGraph.getExterior().addBlocker( position, Radius );
			mAnimation = mObject.GetComponent<Animation>();
			if( mAnimation != null )
			{
				mAnimation.Play();
			}
			Ship.add( this );

			ResourceType metal = TypeList<ResourceType, ResourceTypeList>.find<Metal>();
			ResourceType bioplastic = TypeList<ResourceType, ResourceTypeList>.find<Bioplastic>();
			mCargo.add( metal, 40 );
			mCargo.add( bioplastic, 30 );
			mHull.add( metal, 15 );
			mHull.add( bioplastic, 10 );
		}

		public float getRadius()
		{
			return Radius;
		}

		// Once landed the cargo is put down around it.
		public void unloadCargo()
		{
			dropResources( mCargo );
		}

		// The hull comes apart into resources around where the ship stood.
		public void recycle()
		{
			dropResources( mHull );
			destroy();
		}

		private void dropResources( ResourceAmounts amounts )
		{
			foreach( ResourceAmount amount in amounts )
			{
				for( int index = 0; index < amount.getAmount(); ++index )
				{
					Vector3 direction = Quaternion.Euler( 0.0f, Random.Range( 0.0f, 360.0f ), 0.0f ) * Vector3.forward;
					Resource resource = Resource.create( amount.getResourceType(), getPosition() + direction * ( Radius + Random.Range( 1.0f, 4.0f ) ), Location.Exterior );
					resource.drop( Resource.State.Idle );
				}
			}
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
