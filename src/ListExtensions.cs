using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	// Searches over the lists of buildables (constructions, components) and the description item
	// lists of buildables.
	public static class ListExtensions
	{
		// Nearest buildable still missing materials of this type that nobody is bringing yet.
		public static Buildable findAwaitingMaterials<T>( this List<T> buildables, Character character, ResourceType resourceType ) where T : Buildable
		{
			Buildable best = null;
			float bestDistance = float.MaxValue;
			foreach( T buildable in buildables )
			{
				float distance = ( buildable.getPosition() - character.getPosition() ).magnitude;
				if( distance < bestDistance && buildable.isAwaitingMaterials() && buildable.getPredictedPendingConstructionCosts( character ).getAmount( resourceType ) > 0 )
				{
					best = buildable;
					bestDistance = distance;
				}
			}
			return best;
		}

		// Adds every buildable still missing materials nobody is bringing yet, keyed by distance.
		// Equal distances are moved apart so that the list keeps them all.
		public static void findAwaitingMaterials<T>( this List<T> buildables, Character character, SortedList<float, Buildable> sortedList ) where T : Buildable
		{
			foreach( T buildable in buildables )
			{
				if( buildable.isAwaitingMaterials() && buildable.getPredictedPendingConstructionCosts( character ).getCount() > 0 )
				{
					float distance = ( buildable.getPosition() - character.getPosition() ).magnitude;
					while( sortedList.ContainsKey( distance ) )
					{
						distance += 0.01f;
					}
					sortedList.Add( distance, buildable );
				}
			}
		}

		// Nearest buildable in this state that fewer than maxTargets characters use or head to.
		public static Buildable find<T>( this List<T> buildables, Vector3 position, BuildableState state, int maxTargets ) where T : Buildable
		{
			Buildable best = null;
			float bestDistance = float.MaxValue;
			foreach( T buildable in buildables )
			{
				float distance = ( buildable.getPosition() - position ).magnitude;
				if( distance < bestDistance && buildable.getState() == state && buildable.getPotentialUserCount( null ) < maxTargets )
				{
					best = buildable;
					bestDistance = distance;
				}
			}
			return best;
		}

		// Nearest buildable with all its materials that no other character builds or heads to.
		public static Buildable findAwaitingBuilder<T>( this List<T> buildables, Character character ) where T : Buildable
		{
			Buildable best = null;
			float bestDistance = float.MaxValue;
			foreach( T buildable in buildables )
			{
				float distance = ( buildable.getPosition() - character.getPosition() ).magnitude;
				if( distance < bestDistance && buildable.isAwaitingBuilder() && buildable.getPotentialUserCount( character ) == 0 )
				{
					best = buildable;
					bestDistance = distance;
				}
			}
			return best;
		}

		public static void add( this List<DescriptionItem> items, DescriptionItem item )
		{
			items.Add( item );
		}

		public static void remove( this List<DescriptionItem> items, DescriptionItem item )
		{
			items.Remove( item );
		}
	}
}
