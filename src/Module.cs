using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
	// A construction of a module type and size. Its type says what it makes, uses and stores of
	// power, water and oxygen; it keeps what its grid stored in it.
	public class Module : Construction
	{
		private ModuleType mModuleType;
		private int mSize;
		private ConstructionComponent mOperatorComponent;	// a component elsewhere that operates it
		private GameObject mTargetMeteor;
		private float mLaserTime;	// seconds left of the laser's shot and recharge
		private float mPowerStored;
		private float mWaterStored;
		private Indicator mMiningProgress;

		// Seconds of one miner's work for a piece of ore.
		private const float MiningTime = 30.0f;

		public Module( ModuleType moduleType, int size, Vector3 position ) : base( "Module (" + moduleType.getName() + ")", position )
		{
			mModuleType = moduleType;
			mSize = size;
			mFlags = moduleType.getFlags();
			mModel = moduleType.createModel( size );
			mModel.transform.SetParent( mObject.transform, false );
			// Blank art has no collider: a box over the module's floor lets a click find it, while
			// the characters standing inside stay above it.
			BoxCollider collider = mModel.AddComponent<BoxCollider>();
			collider.center = new Vector3( 0.0f, 0.5f, 0.0f );
			collider.size = new Vector3( moduleType.getRadius( size ) * 2.0f, 1.0f, moduleType.getRadius( size ) * 2.0f );
			// Walkers outside go around it.
			NavigationGraph.getExterior().addBlocker( position, getRadius() );
			if( hasFlag( Flags.Mine ) )
			{
				mMiningProgress = new Indicator( StringList.get( "production_progress" ), TypeList<ResourceType, ResourceTypeList>.find<Ore>().getIcon(), IndicatorType.Progress );
			}
		}

		// A module read back from a save: built from its type, size and place, then read.
		public Module( XmlNode node ) : this( TypeList<ModuleType, ModuleTypeList>.find( Serialization.deserializeString( node["module-type"] ) ), Serialization.deserializeInt( node["size"] ), Serialization.deserializeVector3( node["position"] ) )
		{
			deserialize( node );
		}

		// Finders

		public static Module findClosest( Vector3 position )
		{
			Module best = null;
			float bestDistance = float.MaxValue;
			foreach( Module module in getModules() )
			{
				float distance = ( module.getPosition() - position ).magnitude;
				if( distance < bestDistance )
				{
					best = module;
					bestDistance = distance;
				}
			}
			return best;
		}

		// The nearest operational, charged laser within its range, to shoot down a meteor.
		public static Module findLaser( Vector3 position )
		{
			Module best = null;
			float bestDistance = float.MaxValue;
			foreach( Module module in getModules() )
			{
				float distance = ( module.getPosition() - position ).magnitude;
				if( module.hasFlag( Flags.Laser ) && module.isOperational() && module.mLaserTime <= 0.0f && distance < GameplayConstants.LaserRadius && distance < bestDistance )
				{
					best = module;
					bestDistance = distance;
				}
			}
			return best;
		}

		public static Module findOfType( ModuleType moduleType )
		{
			foreach( Module module in getModules() )
			{
				if( module.mModuleType == moduleType )
				{
					return module;
				}
			}
			return null;
		}

		public static Module findOperational( ModuleType moduleType )
		{
			foreach( Module module in getModules() )
			{
				if( module.mModuleType == moduleType && module.isOperational() )
				{
					return module;
				}
			}
			return null;
		}

		// An operational module of the type that no component operates yet.
		public static Module findUnoperated( ModuleType moduleType )
		{
			foreach( Module module in getModules() )
			{
				if( module.mModuleType == moduleType && module.isOperational() && module.mOperatorComponent == null )
				{
					return module;
				}
			}
			return null;
		}

		public static int getOperationalCountOfType( ModuleType moduleType )
		{
			int count = 0;
			foreach( Module module in getModules() )
			{
				if( module.mModuleType == moduleType && module.isOperational() )
				{
					count++;
				}
			}
			return count;
		}

		public static bool isModuleTypeBuilt( ModuleType moduleType )
		{
			foreach( Module module in getModules() )
			{
				if( module.mModuleType == moduleType && module.isBuilt() )
				{
					return true;
				}
			}
			return false;
		}

		public static bool isModuleTypeBuilt( ModuleType moduleType, int size )
		{
			foreach( Module module in getModules() )
			{
				if( module.mModuleType == moduleType && module.mSize == size && module.isBuilt() )
				{
					return true;
				}
			}
			return false;
		}

		// Placed includes built.
		public static bool isModuleTypePlaced( ModuleType moduleType, int size )
		{
			foreach( Module module in getModules() )
			{
				if( module.mModuleType == moduleType && module.mSize == size )
				{
					return true;
				}
			}
			return false;
		}

		// Overall figures, over all modules

		public static int getOverallOxygenGeneration()
		{
			int generation = 0;
			foreach( Module module in getModules() )
			{
				if( module.isOperational() && ( module.hasWater() || module.getWaterGeneration() >= 0 ) )
				{
					generation += module.getOxygenGeneration();
				}
			}
			return generation;
		}

		public static int getOverallPowerBalance()
		{
			int balance = 0;
			foreach( Module module in getModules() )
			{
				if( module.isBuilt() && module.isEnabled() )
				{
					balance += module.getPowerGeneration();
				}
			}
			return balance;
		}

		public static int getOverallWaterBalance()
		{
			int balance = 0;
			foreach( Module module in getModules() )
			{
				if( module.isBuilt() && module.isEnabled() )
				{
					balance += module.getWaterGeneration();
				}
			}
			return balance;
		}

		public static int getOverallPowerStorage()
		{
			float stored = 0.0f;
			foreach( Module module in getModules() )
			{
				stored += module.mPowerStored;
			}
			return Mathf.RoundToInt( stored );
		}

		public static int getOverallWaterStorage()
		{
			float stored = 0.0f;
			foreach( Module module in getModules() )
			{
				stored += module.mWaterStored;
			}
			return Mathf.RoundToInt( stored );
		}

		private static List<Module> getModules()
		{
			List<Module> modules = new List<Module>();
			foreach( Construction construction in mConstructions )
			{
				Module module = construction as Module;
				if( module != null )
				{
					modules.Add( module );
				}
			}
			return modules;
		}

		// Links: a link is either a module or a connection whose other end is a module.
		public Module getLinkedModule( int index )
		{
			Construction link = getLink( index );
			Module module = link as Module;
			if( module != null )
			{
				return module;
			}

			for( int linkIndex = 0; linkIndex < link.getLinkCount(); ++linkIndex )
			{
				module = link.getLink( linkIndex ) as Module;
				if( module != null && module != this )
				{
					return module;
				}
			}
			return null;
		}

		public void setOperatorComponent( ConstructionComponent component )
		{
			mOperatorComponent = component;
		}

		// The laser fires at the meteor, which is shot down on the next step (it would land within
		// about two seconds), until its charge is depleted; it then recharges before it fires again.
		public void setTargetMeteor( GameObject meteor )
		{
			mTargetMeteor = meteor;
			mLaserTime = GameplayConstants.LaserDepletionTime + GameplayConstants.LaserRechargeTime;
		}

		public override void destroy()
		{
			if( mOperatorComponent != null )
			{
				mOperatorComponent.clearRemoteModule();
			}
			NavigationGraph.getExterior().removeBlocker( getPosition(), getRadius() );
			base.destroy();
		}

		public override void tick( float timeStep )
		{
			base.tick( timeStep );
			mLaserTime = Mathf.Max( mLaserTime - timeStep, 0.0f );
			if( mTargetMeteor != null )
			{
				Singleton<MeteorManager>.getInstance().remove( mTargetMeteor );
				mTargetMeteor = null;
			}
			if( mModuleType is ModuleTypeSolarPanel && isBuilt() && Singleton<Colony>.getInstance().getGameTime() > GameplayConstants.ConditionDecayGracePeriod )
			{
				damage( timeStep / GameplayConstants.SolarPanelConditionDecayTime );
			}
			// The miners working at it dig out ore, which lies inside for the carriers.
			if( mMiningProgress != null && isOperational() && mMiningProgress.increase( timeStep * getInteractionCount() / MiningTime ) )
			{
				mMiningProgress.setValue( 0.0f );
				Resource ore = Resource.create( TypeList<ResourceType, ResourceTypeList>.find<Ore>(), getPosition() + MathUtil.randFlatVector( getRadius() * 0.5f ), Location.Interior );
				ore.drop( Resource.State.Idle );
			}
		}

		public override void onBuilt()
		{
			base.onBuilt();
			if( mMiningProgress != null )
			{
				mIndicators.Add( mMiningProgress );
			}
		}

		public override void serialize( XmlNode parent, string name )
		{
			base.serialize( parent, name );
			XmlNode node = parent.LastChild;
			Serialization.serializeString( node, "module-type", mModuleType.GetType().Name );
			Serialization.serializeInt( node, "size", mSize );
			Serialization.serializeFloat( node, "power-stored", mPowerStored );
			Serialization.serializeFloat( node, "water-stored", mWaterStored );
			if( mMiningProgress != null )
			{
				Serialization.serializeFloat( node, "mining-progress", mMiningProgress.getValue() );
			}
		}

		public override void deserialize( XmlNode node )
		{
			base.deserialize( node );
			mPowerStored = Serialization.deserializeFloat( node["power-stored"] );
			mWaterStored = Serialization.deserializeFloat( node["water-stored"] );
			if( mMiningProgress != null )
			{
				mMiningProgress.setValue( Serialization.deserializeFloat( node["mining-progress"] ) );
			}
		}

		// Storage: takes what fits of a surplus (amount > 0) or gives what it has to a shortfall
		// (amount < 0); returns the rest.
		public float store( float amount, bool water )
		{
			float stored = getStored( water );
			float newStored = Mathf.Clamp( stored + amount, 0.0f, getStorageCapacity( water ) );
			if( water )
			{
				mWaterStored = newStored;
			}
			else
			{
				mPowerStored = newStored;
			}
			return amount - ( newStored - stored );
		}

		public float getStored( bool water )
		{
			return water ? mWaterStored : mPowerStored;
		}

		public int getStorageCapacity( bool water )
		{
			if( !isBuilt() )
			{
				return 0;
			}
			return ( water ? mModuleType.getWaterStorageCapacity() : mModuleType.getPowerStorageCapacity() ) * getSizeSteps();
		}

		// Type

		public ModuleType getModuleType()
		{
			return mModuleType;
		}

		public int getSize()
		{
			return mSize;
		}

		// The type's figures are for each size step, as its costs are.
		private int getSizeSteps()
		{
			return mSize + 1;
		}

		public override int getPowerGeneration()
		{
			return mModuleType.getPowerGeneration() * getSizeSteps() + base.getPowerGeneration();
		}

		public override int getWaterGeneration()
		{
			return mModuleType.getWaterGeneration() * getSizeSteps() + base.getWaterGeneration();
		}

		public override int getOxygenGeneration()
		{
			return mModuleType.getOxygenGeneration() * getSizeSteps() + base.getOxygenGeneration();
		}

		public override string getName()
		{
			return mModuleType.getName();
		}

		public override Texture2D getIcon()
		{
			return mModuleType.getIcon();
		}

		public override string getHelpId()
		{
			return mModuleType.GetType().Name;
		}

		public override float getRadius()
		{
			return mModuleType.getRadius( mSize );
		}

		public override int getMaxUsers()
		{
			return mModuleType.getMaxUsers();
		}

		public override ResourceAmounts calculateCost()
		{
			return mModuleType.calculateCost( mSize );
		}
	}
}
