using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
	// A structure of the base: it stands in the world, holds components, links to other
	// constructions, and is powered and supplied with water and oxygen through its grid.
	public abstract class Construction : Buildable
	{
		[System.Flags]
		public enum Flags
		{
			None = 0,
			Airlock = 1,
			Mine = 2,
			IsolatedInterior = 4,		// an interior that characters do not wander into
			Storage = 8,
			OxygenProvider = 16,
			Interior = 32,				// characters walk inside it
			Laser = 64					// shoots down meteors
		}

		protected static List<Construction> mConstructions = new List<Construction>();
		private static bool mRenderTops = true;

		protected GameObject mObject;
		protected GameObject mModel;
		protected Flags mFlags;
		private int mId;
		private Indicator mConditionIndicator;
		private List<ConstructionComponent> mComponents = new List<ConstructionComponent>();
		private List<Construction> mLinks = new List<Construction>();
		private ConstructionComponent mSurveyorComponent;
		private bool mHighPriority;
		private bool mTopOn = mRenderTops;
		private bool mPowered;
		private bool mHasWater;
		private float mOxygen = 100.0f;		// percent of a full atmosphere

		protected Construction( string name, Vector3 position )
		{
			mObject = new GameObject( name );
			mObject.transform.position = position;
			mId = Singleton<IdGenerator>.getInstance().generate();
			mConditionIndicator = new Indicator( StringList.get( "condition" ), ResourceList.StaticIcons.Condition, IndicatorType.Condition, 1.0f, 1.0f, SignType.Condition );
			mConstructions.Add( this );
		}

		// Queries over all constructions

		public static bool allBuilt()
		{
			foreach( Construction construction in mConstructions )
			{
				if( !construction.isBuilt() )
				{
					return false;
				}
			}
			return true;
		}

		public static Buildable findAwaitingBuilder( Character character )
		{
			return mConstructions.findAwaitingBuilder( character );
		}

		public static void findAwaitingMaterials( Character character, SortedList<float, Buildable> sortedList )
		{
			mConstructions.findAwaitingMaterials( character, sortedList );
		}

		public static Construction findNearestConstruction( Vector3 position )
		{
			Construction best = null;
			float bestDistance = float.MaxValue;
			foreach( Construction construction in mConstructions )
			{
				float distance = ( construction.getPosition() - position ).magnitude;
				if( distance < bestDistance )
				{
					best = construction;
					bestDistance = distance;
				}
			}
			return best;
		}

		// Nearest operational construction with the flag; only high priority ones if asked.
		public static Construction findNearest( Vector3 position, Flags flag, bool highPriorityOnly )
		{
			Construction best = null;
			float bestDistance = float.MaxValue;
			foreach( Construction construction in mConstructions )
			{
				float distance = ( construction.getPosition() - position ).magnitude;
				if( distance < bestDistance && construction.hasFlag( flag ) && construction.isOperational() && ( !highPriorityOnly || construction.isHighPriority() ) )
				{
					best = construction;
					bestDistance = distance;
				}
			}
			return best;
		}

		// The nearest damaged construction that no other character is after, for a builder to repair.
		public static Construction findDamaged( Character character )
		{
			Construction best = null;
			float bestDistance = float.MaxValue;
			foreach( Construction construction in mConstructions )
			{
				float distance = ( construction.getPosition() - character.getPosition() ).magnitude;
				if( distance < bestDistance && construction.isDamaged( character.getSpecialization() ) && construction.getPotentialUserCount( character ) == 0 )
				{
					best = construction;
					bestDistance = distance;
				}
			}
			return best;
		}

		public static Construction findUnsurveyed()
		{
			foreach( Construction construction in mConstructions )
			{
				if( construction.isBuilt() && construction.mSurveyorComponent == null )
				{
					return construction;
				}
			}
			return null;
		}

		public static Vector3 getAveragePosition()
		{
			Vector3 sum = Vector3.zero;
			foreach( Construction construction in mConstructions )
			{
				sum += construction.getPosition();
			}
			return mConstructions.Count > 0 ? sum / mConstructions.Count : sum;
		}

		// Shows or hides the tops of the constructions, so their interiors can be seen. Disabled
		// constructions keep their tops unless ignoreDisability is set.
		public static void setRenderTops( bool renderTops, bool ignoreDisability )
		{
			mRenderTops = renderTops;
			foreach( Construction construction in mConstructions )
			{
				if( ignoreDisability || construction.isEnabled() )
				{
					construction.updateTop();
				}
			}
		}

		public static bool isRenderTops()
		{
			return mRenderTops;
		}

		public static List<Construction> getConstructions()
		{
			return mConstructions;
		}

		// Links

		public static void link( Construction construction, Construction other )
		{
			construction.mLinks.Add( other );
			other.mLinks.Add( construction );
		}

		public Construction getLink( int index )
		{
			return mLinks[index];
		}

		public int getLinkCount()
		{
			return mLinks.Count;
		}

		// Components

		public void addComponent( ConstructionComponent component )
		{
			mComponents.Add( component );
		}

		public void removeComponent( ConstructionComponent component )
		{
			mComponents.Remove( component );
		}

		public ConstructionComponent getComponent( int index )
		{
			return mComponents[index];
		}

		public int getComponentCount()
		{
			return mComponents.Count;
		}

		// A built component changes what the grid carries.
		public void onComponentBuilt()
		{
			Grid.update( 0.0f );
		}

		public void setSurveyorComponent( ConstructionComponent component )
		{
			mSurveyorComponent = component;
		}

		// State

		public bool hasFlag( Flags flag )
		{
			return ( mFlags & flag ) != 0;
		}

		public override Location getLocation()
		{
			return hasFlag( Flags.Interior ) ? Location.Interior : Location.Exterior;
		}

		public override Location getBuildLocation()
		{
			return Location.Exterior;
		}

		public bool isOperational()
		{
			return !isDestroyed() && isBuilt() && mEnabled && mPowered && hasOxygen();
		}

		// Exterior constructions need no air to work, and neither do oxygen makers and airlocks,
		// so a base without air can still make it and be left.
		public bool hasOxygen()
		{
			return getLocation() == Location.Exterior || hasFlag( Flags.OxygenProvider | Flags.Airlock ) || mOxygen > 0.0f;
		}

		public bool isPowered()
		{
			return mPowered;
		}

		public bool hasWater()
		{
			return mHasWater;
		}

		// Set by the grid this construction belongs to.
		public void setSupply( bool powered, bool hasWater )
		{
			mPowered = powered;
			mHasWater = hasWater;
		}

		public override bool isHighPriority()
		{
			return mHighPriority;
		}

		public bool isTopOn()
		{
			return mTopOn;
		}

		// Humans need air inside; bots and suited characters outside do not.
		public override bool isSurvivable( Character character )
		{
			return getLocation() == Location.Exterior || !( character is Human ) || mOxygen > 0.0f;
		}

		public void decreaseOxygen( float amount )
		{
			mOxygen = Mathf.Max( mOxygen - amount, 0.0f );
		}

		// The grid's oxygen surplus (or lack) per second fills (or empties) the atmosphere.
		public override void tick( float timeStep )
		{
			base.tick( timeStep );
			Grid grid = Grid.find( this );
			if( isBuilt() && grid != null )
			{
				mOxygen = Mathf.Clamp( mOxygen + grid.getOxygenBalance() * timeStep, 0.0f, 100.0f );
			}
			updateSign( mConditionIndicator, SignType.Condition );
		}

		// Overridden by the types that generate (>0) or consume (<0) power, water or oxygen. The
		// built components count too.
		public virtual int getPowerGeneration()
		{
			int generation = 0;
			foreach( ConstructionComponent component in mComponents )
			{
				if( component.isBuilt() && component.isEnabled() )
				{
					generation += component.getComponentType().getPowerGeneration();
				}
			}
			return generation;
		}

		public virtual int getWaterGeneration()
		{
			int generation = 0;
			foreach( ConstructionComponent component in mComponents )
			{
				if( component.isBuilt() && component.isEnabled() )
				{
					generation += component.getComponentType().getWaterGeneration();
				}
			}
			return generation;
		}

		public virtual int getOxygenGeneration()
		{
			int generation = 0;
			foreach( ConstructionComponent component in mComponents )
			{
				if( component.isOperational() )
				{
					generation += component.getOxygenGeneration();
				}
			}
			return generation;
		}

		// Model and points

		public override GameObject getGameObject()
		{
			return mObject;
		}

		public override GameObject getSelectionModel()
		{
			return mModel;
		}

		public Transform getPoint( string name )
		{
			return mModel.transform.Find( name );
		}

		// Offsets (right, forward) from the centre where produced resources are laid down, from the
		// model's resource points; null when the model has none.
		public List<Vector2> getResourcePositions()
		{
			List<GameObject> points = mModel.findTaggedObjects( "ResourcePoint" );
			if( points.Count == 0 )
			{
				return null;
			}

			List<Vector2> positions = new List<Vector2>();
			foreach( GameObject point in points )
			{
				Vector3 offset = mObject.transform.InverseTransformPoint( point.transform.position );
				positions.Add( new Vector2( offset.x, offset.z ) );
			}
			return positions;
		}

		// A random one of the model's idle points.
		public bool getIdlePosition( out Vector3 position )
		{
			List<GameObject> points = mModel.findTaggedObjects( "IdlePoint" );
			if( points.Count == 0 )
			{
				position = getPosition();
				return false;
			}

			position = points[Random.Range( 0, points.Count )].transform.position;
			return true;
		}

		public Vector3 getRandomWalkablePosition()
		{
			return getPosition() + MathUtil.randFlatVector( getRadius() );
		}

		private void updateTop()
		{
			mTopOn = mRenderTops;
			GameObject top = mModel.findTaggedObject( "Top" );
			if( top != null )
			{
				top.SetActive( mTopOn );
			}
		}

		public void playAnimation( string name, WrapMode wrapMode, float speed )
		{
			Animation animation = mModel.GetComponent<Animation>();
			// Blank art carries no clips (airlock doors...): a blank one stands in for the missing one.
			if( animation != null && animation[name] == null )
			{
				animation.AddClip( new AnimationClip(), name );
			}
			if( animation != null && animation[name] != null )
			{
				animation[name].wrapMode = wrapMode;
				animation[name].speed = speed;
				animation.Play( name );
			}
		}

		public void playSound( SoundDefinition sound )
		{
			if( CameraManager.getInstance().isSoundInRange( sound, getPosition() ) )
			{
				Singleton<AudioPlayer>.getInstance().play( sound );
			}
		}

		public override void setColor( Color color, bool immediate = false )
		{
			mModel.setColorRecursive( color, -1 );
		}

		// Buildable

		public override int getId()
		{
			return mId;
		}

		public override bool isDestroyed()
		{
			return mObject == null;
		}

		// The tallest mesh of the model.
		public override float getHeight()
		{
			float height = 0.0f;
			foreach( MeshFilter meshFilter in mModel.GetComponentsInChildren<MeshFilter>() )
			{
				if( meshFilter.sharedMesh != null )
				{
					height = Mathf.Max( height, meshFilter.sharedMesh.bounds.extents.y * 2.0f );
				}
			}
			return height;
		}

		// Signs and outline as for components.
		public override float getOutlineWidth()
		{
			return 0.25f;
		}

		public override float getSignSize()
		{
			return 1.0f;
		}

		public override float getSignYOffset()
		{
			return getHeight() + 0.5f;
		}

		public override float getRepairTime()
		{
			return GameplayConstants.BuildableRepairTime;
		}

		public override bool isDamaged( Specialization specialization )
		{
			return isBuilt() && mConditionIndicator.getLevel() != IndicatorLevel.Optimal;
		}

		public override bool repair( float amount )
		{
			return mConditionIndicator.increase( amount );
		}

		// A hit, such as a meteor's, wears the condition down.
		public void damage( float amount )
		{
			updateIndicator( mConditionIndicator, amount, SignType.Condition );
		}

		public override bool canBeDisabled()
		{
			return getPowerGeneration() < 0 || getWaterGeneration() < 0;
		}

		public override void onBuilt()
		{
			base.onBuilt();
			mIndicators.Add( mConditionIndicator );
			Grid.update( 0.0f );
		}

		public override void setEnabled( bool enabled )
		{
			base.setEnabled( enabled );
			Grid.update( 0.0f );
		}

		// The materials come back around the construction, and its components are recycled too.
		public override void recycle()
		{
			foreach( ConstructionComponent component in mComponents )
			{
				component.recycle();
			}

			foreach( ResourceAmount amount in calculateRecycleAmounts() )
			{
				for( int index = 0; index < amount.getAmount(); ++index )
				{
					Resource resource = Resource.create( amount.getResourceType(), getPosition() + MathUtil.randFlatVector( getRadius() ), Location.Exterior );
					resource.drop( Resource.State.Idle );
				}
			}
		}

		public override void destroy()
		{
			base.destroy();
			if( mSurveyorComponent != null )
			{
				mSurveyorComponent.removeSurveyedModule( this );
			}
			foreach( ConstructionComponent component in mComponents.ToArray() )
			{
				component.destroy();
			}
			foreach( Construction link in mLinks )
			{
				link.mLinks.Remove( this );
			}
			mLinks.Clear();
			mConstructions.Remove( this );
			GameObject.Destroy( mObject );
			mObject = null;
			Grid.update( 0.0f );
		}

		// Saving

		public static void serializeAll( XmlNode parent, string name )
		{
			XmlNode node = Serialization.createNode( parent, name );
			foreach( Construction construction in mConstructions )
			{
				construction.serialize( node, "construction" );
			}
		}

		// Each node names its construction class, whose constructor from a node builds and reads
		// it; the links are made once all of them are there.
		public static void deserializeAll( XmlNode node )
		{
			foreach( XmlNode constructionNode in node.ChildNodes )
			{
				System.Activator.CreateInstance( System.Type.GetType( typeof( Construction ).Namespace + "." + Serialization.deserializeType( constructionNode ) ), constructionNode );
			}
			foreach( XmlNode constructionNode in node.ChildNodes )
			{
				Construction construction = find( Serialization.deserializeInt( constructionNode["id"] ) );
				foreach( int id in Serialization.deserializeList<int>( constructionNode["links"] ) )
				{
					if( id > construction.mId )
					{
						link( construction, find( id ) );
					}
				}
			}
			Grid.update( 0.0f );
		}

		private static Construction find( int id )
		{
			return mConstructions.Find( construction => construction.mId == id );
		}

		public override void serialize( XmlNode parent, string name )
		{
			base.serialize( parent, name );
			// base.serialize appends this construction's node, so LastChild is that node.
			XmlNode node = parent.LastChild;
			Serialization.serializeInt( node, "id", mId );
			Serialization.serializeVector3( node, "position", getPosition() );
			Serialization.serializeQuaternion( node, "orientation", getTransform().rotation );
			Serialization.serializeFloat( node, "condition", mConditionIndicator.getValue() );
			Serialization.serializeBool( node, "enabled", mEnabled );
			Serialization.serializeBool( node, "high-priority", mHighPriority );
			Serialization.serializeFloat( node, "oxygen", mOxygen );
			Serialization.serializeList( node, "links", mLinks.ConvertAll( link => link.mId ) );
			XmlNode componentsNode = Serialization.createNode( node, "components" );
			foreach( ConstructionComponent component in mComponents )
			{
				component.serialize( componentsNode, "component" );
			}
		}

		// Called by the subclass's constructor from a node once the model is built. The saved state
		// decides which lifecycle hooks run, as for components.
		public override void deserialize( XmlNode node )
		{
			base.deserialize( node );
			mId = Serialization.deserializeId( node["id"] );
			getTransform().rotation = Serialization.deserializeQuaternion( node["orientation"] );
			mEnabled = Serialization.deserializeBool( node["enabled"] );
			mHighPriority = Serialization.deserializeBool( node["high-priority"] );
			mOxygen = Serialization.deserializeFloat( node["oxygen"] );
			bool built = mState == BuildableState.Built;
			onPlaced();
			if( built )
			{
				onBuilt();
			}
			mConditionIndicator.setValue( Serialization.deserializeFloat( node["condition"] ) );
			foreach( XmlNode componentNode in node["components"].ChildNodes )
			{
				ConstructionComponent.create( this, componentNode );
			}
		}

		// Runs every construction and its components for one step, then the grids.
		public static void updateAll( float timeStep )
		{
			foreach( Construction construction in mConstructions.ToArray() )
			{
				construction.tick( timeStep );
				foreach( ConstructionComponent component in construction.mComponents.ToArray() )
				{
					component.tick( timeStep );
					component.update( timeStep );
				}
			}
			Grid.update( timeStep );
		}
	}
}
