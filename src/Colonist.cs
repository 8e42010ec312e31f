/*
 * Provides two nearest-colonist searches over the shared Character.mCharacters list, each scanning
 * every character and keeping the closest other living colonist outside. Both rank by squared
 * distance, which orders candidates the same as true distance. Both return null when nothing
 * qualifies.
 */
using System;
using UnityEngine;

namespace Planetbase
{
	// Represents a human colonist.
	//
	public class Colonist : Human
	{
		public Colonist()
		{
		}

		/// <summary>
		/// Skips knocked-out colonists as well as dead ones, so only colonists still on their feet
		/// are returned.
		/// </summary>
		public static Colonist findNearestStanding(Character character)
		{
			float minDistanceSqr = float.MaxValue;
			Colonist closestColonist = null;
			foreach (Character otherCharacter in Character.mCharacters)
			{
				Colonist otherColonist = otherCharacter as Colonist;
				if (otherColonist != character && otherColonist != null && !otherColonist.isDead() && !otherColonist.isKo() && otherColonist.getLocation() == Location.Exterior)
				{
					float distanceSqr = (character.getPosition() - otherColonist.getPosition()).sqrMagnitude;
					if (distanceSqr < minDistanceSqr)
					{
						closestColonist = otherColonist;
						minDistanceSqr = distanceSqr;
					}
				}
			}
			return closestColonist;
		}
		
		/// <summary>
		/// Unlike findNearestStanding, knocked-out colonists still count, and colonists flagged
		/// Protected are skipped.
		/// </summary>
		public static Colonist findNearestVictim(Character character)
		{
			float minDistanceSqr = float.MaxValue;
			Colonist closestColonist = null;
			foreach (Character otherCharacter in Character.mCharacters)
			{
				Colonist otherColonist = otherCharacter as Colonist;
				if (otherColonist != null && otherColonist.getLocation() == Location.Exterior && otherColonist != character && !otherColonist.hasFlag(Flags.Protected) && !otherColonist.isDead())
				{
					float distanceSqr = (character.getPosition() - otherColonist.getPosition()).sqrMagnitude;
					if (distanceSqr < minDistanceSqr)
					{
						closestColonist = otherColonist;
						minDistanceSqr = distanceSqr;
					}
				}
			}
			return closestColonist;
		}
	}
}
