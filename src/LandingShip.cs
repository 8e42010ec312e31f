using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
	// A ship that lands on a landing pad, in one of two sizes. Once its landing animation is over
	// its passengers step out around the pad (aggressive ones armed); a plain landing ship then
	// takes off after a short stay.
	public class LandingShip : Selectable
	{
		public enum Size
		{
			Small,
			Large
		}

		// How far beyond the pad's edge the passengers step out.
		private const float StepOutDistance = 1.5f;
		private const float StayTime = 10.0f;

		private GameObject mObject;
		private Animation mAnimation;
		private Module mLandingPad;
		private Size mSize;
		private float mPadRadius;
		private List<Specialization> mPassengers;
		private bool mLanded;
		private float mLandedTime;

		public LandingShip( Module landingPad, Size size, List<Specialization> passengers )
		{
			mObject = GameObject.Instantiate( (GameObject)Resources.Load( "Prefabs/Ships/PrefabLandingShip" + size ) );
			mObject.name = GetType().Name;
			mObject.transform.position = landingPad.getPosition();
			mPadRadius = landingPad.getRadius();
			mLandingPad = landingPad;
			mSize = size;
			// Blank art has no collider: a box over the pad lets a click find the ship.
			BoxCollider collider = mObject.AddComponent<BoxCollider>();
			collider.center = new Vector3( 0.0f, mPadRadius, 0.0f );
			collider.size = new Vector3( mPadRadius * 2.0f, mPadRadius * 2.0f, mPadRadius * 2.0f );
			mAnimation = mObject.GetComponent<Animation>();
			if( mAnimation != null )
			{
				mAnimation.Play();
			}
			mPassengers = passengers;
			Ship.add( this );
		}

		// A ship read back from a save, on its pad; one that had landed lets nobody out again.
		public LandingShip( XmlNode node ) : this( findLandingPad( node ), (Size)Serialization.deserializeInt( node["size"] ), deserializePassengers( node ) )
		{
			deserialize( node );
		}

		protected static Module findLandingPad( XmlNode node )
		{
			int id = Serialization.deserializeInt( node["landing-pad"] );
			return (Module)Construction.getConstructions().Find( construction => construction.getId() == id );
		}

		private static List<Specialization> deserializePassengers( XmlNode node )
		{
			return Serialization.deserializeList<string>( node["passengers"] ).ConvertAll( name => TypeList<Specialization, SpecializationList>.find( name ) );
		}

		public virtual void serialize( XmlNode parent, string name )
		{
			XmlNode node = Serialization.createNode( parent, name, GetType().Name );
			Serialization.serializeInt( node, "landing-pad", mLandingPad.getId() );
			Serialization.serializeInt( node, "size", (int)mSize );
			Serialization.serializeList( node, "passengers", mPassengers.ConvertAll( passenger => passenger.GetType().Name ) );
			Serialization.serializeBool( node, "landed", mLanded );
		}

		protected virtual void deserialize( XmlNode node )
		{
			mLanded = Serialization.deserializeBool( node["landed"] );
		}

		public void update( float timeStep )
		{
			if( !mLanded && ( mAnimation == null || !mAnimation.isPlaying ) )
			{
				mLanded = true;
				for( int i = 0; i < mPassengers.Count; ++i )
				{
					Vector3 direction = Quaternion.Euler( 0.0f, i * 360.0f / mPassengers.Count, 0.0f ) * Vector3.forward;
					Character character = Character.create( mPassengers[i], getPosition() + direction * ( mPadRadius + StepOutDistance ), Location.Exterior );
					character.setArmed( mPassengers[i].hasFlag( Specialization.FlagAggressive ) );
					onPassengerLanded( character );
				}
				onLanded();
			}
			else if( mLanded )
			{
				mLandedTime += timeStep;
			}
		}

		// Where characters walk to board it or bring it something: the pad's edge.
		public Target getTarget()
		{
			Target target = new Target( this );
			target.setRadius( mPadRadius + 0.5f );
			return target;
		}

		public bool isLanded()
		{
			return mLanded;
		}

		// True once the ship may take off.
		public virtual bool isDone()
		{
			return mLandedTime > StayTime;
		}

		protected virtual void onPassengerLanded( Character character )
		{
		}

		protected virtual void onLanded()
		{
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
			return StringList.get( "landing_ship" );
		}

		public override Texture2D getIcon()
		{
			return ResourceList.StaticIcons.Male;
		}
	}
}
