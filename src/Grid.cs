/*
 * Recomputes every grid on each update. Built constructions are grouped by a flood fill over built
 * links. Each group adds up the power and water of its enabled members, stores or draws the net
 * through its modules, and tells every member whether it is supplied. Grids are recreated each
 * time, so a Grid returned by find or getLargest reflects only the last update. Oxygen balance and
 * the four indicators are set in the same pass and read through getters.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	// Built constructions joined by built links share one grid: power and water made anywhere in it
	// are used anywhere in it, surpluses fill its storage and shortfalls drain it. Oxygen made in the
	// grid serves the humans inside it.
	public class Grid
	{
		/// <summary>
		/// Rebuilt from scratch by update; find and getLargest search it.
		/// </summary>
		private static List<Grid> mGrids = new List<Grid>();

		private List<Construction> mConstructions = new List<Construction>();
		private List<GridResourceData> mPowerData = new List<GridResourceData>();
		private List<GridResourceData> mWaterData = new List<GridResourceData>();
		private int mOxygenBalance;

		private Indicator mPowerGridIndicator;
		private Indicator mPowerStorageIndicator;
		private Indicator mWaterGridIndicator;
		private Indicator mWaterStorageIndicator;

		public Grid()
		{
			mPowerGridIndicator = new Indicator( StringList.get( "power_grid" ), ResourceList.StaticIcons.PowerGrid, IndicatorType.PowerGrid, 0.0f, 0.0f );
			mPowerStorageIndicator = new Indicator( StringList.get( "power_storage" ), ResourceList.StaticIcons.PowerStorage, IndicatorType.Storage, 0.0f, 0.0f );
			mWaterGridIndicator = new Indicator( StringList.get( "water_grid" ), ResourceList.StaticIcons.WaterGrid, IndicatorType.WaterGrid, 0.0f, 0.0f );
			mWaterStorageIndicator = new Indicator( StringList.get( "water_storage" ), ResourceList.StaticIcons.Water, IndicatorType.Storage, 0.0f, 0.0f );
		}

		// Rejoins the grids from the links and balances each of them over the time step.
		public static void update( float timeStep )
		{
			// Old grids are dropped, so references taken earlier keep their old values and stop
			// changing.
			mGrids.Clear();
			HashSet<Construction> joined = new HashSet<Construction>();
			foreach( Construction construction in Construction.getConstructions() )
			{
				// Unbuilt constructions start no grid and are never pulled into one, so find
				// returns null for them.
				if( construction.isBuilt() && !joined.Contains( construction ) )
				{
					Grid grid = new Grid();
					grid.mConstructions = collectLinked( construction, true );
					joined.UnionWith( grid.mConstructions );
					grid.balance( timeStep );
					mGrids.Add( grid );
				}
			}
		}

		public static Grid find( Construction construction )
		{
			foreach( Grid grid in mGrids )
			{
				if( grid.mConstructions.Contains( construction ) )
				{
					return grid;
				}
			}
			return null;
		}

		// The grid with the most constructions; null before anything is built.
		public static Grid getLargest()
		{
			Grid largest = null;
			foreach( Grid grid in mGrids )
			{
				// Strict comparison: among grids of equal size, the first one found wins.
				if( largest == null || grid.mConstructions.Count > largest.mConstructions.Count )
				{
					largest = grid;
				}
			}
			return largest;
		}

		// Whether every construction is joined to the others, through built links only if asked.
		public static bool isGridConnected( bool built )
		{
			List<Construction> constructions = Construction.getConstructions();
			// With built set and the first construction unbuilt, there is nothing built to start
			// from, so the answer is false.
			if( constructions.Count == 0 || ( built && !constructions[0].isBuilt() ) )
			{
				return false;
			}
			return collectLinked( constructions[0], built ).Count == constructions.Count;
		}

		private static List<Construction> collectLinked( Construction start, bool built )
		{
			List<Construction> linked = new List<Construction>();
			linked.Add( start );
			// Breadth-first search in which the list is also the queue: it grows while the index
			// walks it, and Contains keeps any construction from being added twice.
			for( int index = 0; index < linked.Count; ++index )
			{
				Construction construction = linked[index];
				for( int linkIndex = 0; linkIndex < construction.getLinkCount(); ++linkIndex )
				{
					Construction link = construction.getLink( linkIndex );
					if( ( !built || link.isBuilt() ) && !linked.Contains( link ) )
					{
						linked.Add( link );
					}
				}
			}
			return linked;
		}

		private void balance( float timeStep )
		{
			int oxygenGeneration = 0;
			foreach( Construction construction in mConstructions )
			{
				// Disabled constructions neither make nor use power or water.
				if( construction.isEnabled() )
				{
					mPowerData.Add( createData( construction, construction.getPowerGeneration() ) );
					mWaterData.Add( createData( construction, construction.getWaterGeneration() ) );
				}
				// Oxygen is made only where there is power (and water) to make it.
				if( construction.isOperational() && ( construction.hasWater() || construction.getWaterGeneration() >= 0 ) )
				{
					oxygenGeneration += construction.getOxygenGeneration();
				}
			}

			float powerGeneration, powerConsumption, waterGeneration, waterConsumption;
			sum( mPowerData, out powerGeneration, out powerConsumption );
			sum( mWaterData, out waterGeneration, out waterConsumption );

			bool powered = supply( powerGeneration - powerConsumption, timeStep, false, mPowerStorageIndicator );
			bool hasWater = supply( waterGeneration - waterConsumption, timeStep, true, mWaterStorageIndicator );
			foreach( Construction construction in mConstructions )
			{
				// Every member gets the same result, whatever its own balance.
				construction.setSupply( powered, hasWater );
			}
			if( !powered )
			{
				// The message is added on every update while the shortfall lasts.
				Singleton<MessageLog>.getInstance().addMessage( Message.StructuresNoPower );
			}
			if( !hasWater )
			{
				Singleton<MessageLog>.getInstance().addMessage( Message.StructuresNoWater );
			}

			// The grid indicators show consumption against generation, for example 1500 used of
			// 2000 made.
			mPowerGridIndicator.setMax( powerGeneration );
			mPowerGridIndicator.setValue( powerConsumption );
			mWaterGridIndicator.setMax( waterGeneration );
			mWaterGridIndicator.setValue( waterConsumption );
			// Example: with 3 humans inside and a generation of 10, the balance is 10 minus 3
			// times HumanOxygenConsumption. A negative value means the humans use more than the
			// grid makes.
			mOxygenBalance = oxygenGeneration - countHumansInside() * GameplayConstants.HumanOxygenConsumption;
		}

		private static GridResourceData createData( Construction collector, int amount )
		{
			GridResourceData data = new GridResourceData();
			data.setCollector( collector );
			// The signed amount is split: +500 gives generation 500 and consumption 0, and -1000
			// gives generation 0 and consumption 1000.
			data.setGeneration( Mathf.Max( amount, 0 ) );
			data.setConsumption( Mathf.Max( -amount, 0 ) );
			data.setBalance( amount );
			return data;
		}

		private static void sum( List<GridResourceData> data, out float generation, out float consumption )
		{
			generation = 0.0f;
			consumption = 0.0f;
			foreach( GridResourceData entry in data )
			{
				generation += entry.getGeneration();
				consumption += entry.getConsumption();
			}
		}

		// A surplus is stored, a shortfall is drawn from storage. Supplied while nothing is short.
		private bool supply( float balance, float timeStep, bool water, Indicator storageIndicator )
		{
			// The net rate becomes an amount for this step, which is handed to each module's store
			// in turn, each getting the value the one before returned.
			float amount = balance * timeStep;
			float stored = 0.0f;
			int capacity = 0;
			foreach( Construction construction in mConstructions )
			{
				Module module = construction as Module;
				if( module != null )
				{
					amount = module.store( amount, water );
					stored += module.getStored( water );
					capacity += module.getStorageCapacity( water );
				}
			}

			storageIndicator.setMax( capacity );
			storageIndicator.setValue( stored );
			// Supplied when generation covers consumption, or when the amount left after all
			// modules is not negative and some stock remains. An amount still negative after every
			// module means no supply.
			return balance >= 0 || ( amount >= 0.0f && stored > 0.0f );
		}

		// Living humans indoors count against the grid nearest to them.
		private int countHumansInside()
		{
			int count = 0;
			foreach( Character character in Character.getCharacters() )
			{
				// Each human counts toward the grid holding the construction nearest to it, so at
				// most one grid counts any human.
				if( character is Human && !character.isDead() && character.getLocation() == Location.Interior && mConstructions.Contains( Construction.findNearestConstruction( character.getPosition() ) ) )
				{
					count++;
				}
			}
			return count;
		}

		public int getOxygenBalance()
		{
			return mOxygenBalance;
		}

		// Vital constructions (oxygen, the water it is made from, airlocks) stay on.
		public void disableAllNonVitalConstructions()
		{
			foreach( Construction construction in mConstructions )
			{
				// Anything with a water generation above 0 stays on. Water users, and structures
				// with no water role, are switched off when they can be disabled.
				if( construction.canBeDisabled() && !construction.hasFlag( Construction.Flags.OxygenProvider ) && !construction.hasFlag( Construction.Flags.Airlock ) && construction.getWaterGeneration() <= 0 )
				{
					construction.setEnabled( false );
				}
			}
		}

		public void enableAllConstructions()
		{
			foreach( Construction construction in mConstructions )
			{
				// Switches on every member, including those that were already off before
				// disableAllNonVitalConstructions ran.
				construction.setEnabled( true );
			}
		}

		public Indicator getPowerGridIndicator()
		{
			return mPowerGridIndicator;
		}

		public Indicator getPowerStorageIndicator()
		{
			return mPowerStorageIndicator;
		}

		public Indicator getWaterGridIndicator()
		{
			return mWaterGridIndicator;
		}

		public Indicator getWaterStorageIndicator()
		{
			return mWaterStorageIndicator;
		}
	}
}
