/*
 * Stores whether colonist, visitor and merchant ships may land, plus a percentage for each
 * colonist specialization. The values live in RefBool and RefInt holders, and the get…RefBool and
 * getSpecializationPercentage methods return the holders themselves, so callers can change the
 * stored value in place. Percentages start from each specialization's default ratio; reset
 * restores only them and leaves the landing flags alone. serialize and deserialize write and read
 * the three flags and one integer per specialization under a child node.
 */
#region Using

using System.Collections.Generic;
using System.Xml;

using UnityEngine;

#endregion

namespace Planetbase
{
	public class LandingPermissions
	{
		private RefBool mColonistsAllowed = new RefBool( true );
		private RefBool mVisitorsAllowed = new RefBool( true );
		private RefBool mMerchantsAllowed = new RefBool( true );

		private Dictionary<Specialization, RefInt> mSpecializationPercentages = new Dictionary<Specialization, RefInt>();

		public LandingPermissions()
		{
			foreach( Specialization specialization in SpecializationList.getColonistSpecializations() )
			{
				// Ratio to whole percent: a default ratio of 0.25 gives RoundToInt(25.0) = 25.
				this.mSpecializationPercentages.Add( specialization, new RefInt( Mathf.RoundToInt( specialization.getDefaultRatio() * 100.0f ) ) );
			}
		}

		public void reset()
		{
			foreach( Specialization specialization in SpecializationList.getColonistSpecializations() )
			{
				// The indexer expects each specialization to have been added in the constructor
				// from the same list; a Dictionary throws KeyNotFoundException for a missing key.
				this.mSpecializationPercentages[specialization].set( Mathf.RoundToInt( specialization.getDefaultRatio() * 100.0f ) );
			}
		}

		#region Access
		public RefInt getSpecializationPercentage( Specialization specialization )
		{ 
			return this.mSpecializationPercentages[specialization];
		}

		public RefBool getMerchantRefBool()
		{
			return this.mMerchantsAllowed;
		}

		public RefBool getVisitorRefBool()
		{
			return this.mVisitorsAllowed;
		}

		public RefBool getColonistRefBool()
		{
			return this.mColonistsAllowed;
		}

		public bool areMerchantsAllowed()
		{
			return this.mMerchantsAllowed.get();
		}

		public bool areVisitorsAllowed()
		{
			return this.mVisitorsAllowed.get();
		}

		public bool areColonistsAllowed()
		{
			return this.mColonistsAllowed.get();
		}
		#endregion // Access
		#region Serialization
		public void serialize( XmlNode parent, string name )
		{
			XmlNode node = Serialization.createNode( parent, name );

			Serialization.serializeBool( node, "colonists-allowed", this.mColonistsAllowed.get() );
			Serialization.serializeBool( node, "merchants-allowed", this.mMerchantsAllowed.get() );
			Serialization.serializeBool( node, "visitors-allowed", this.mVisitorsAllowed.get() );

			foreach( Specialization specialization in this.mSpecializationPercentages.Keys )
			{
				// The element name comes from the specialization's class name, for example
				// "Foo-percentage". Renaming a class therefore changes the key that deserialize
				// looks for.
				string typeName = specialization.GetType().Name;
				Serialization.serializeInt( node, typeName + "-percentage", this.mSpecializationPercentages[specialization].get() );
			}
		}

		public void deserialize( XmlNode node )
		{
			// With no node, all current flags and percentages stay unchanged.
			if( node != null )
			{
				this.mColonistsAllowed.set( Serialization.deserializeBool( node["colonists-allowed"] ) );
				this.mMerchantsAllowed.set( Serialization.deserializeBool( node["merchants-allowed"] ) );
				this.mVisitorsAllowed.set( Serialization.deserializeBool( node["visitors-allowed"] ) );

				// Walks the specialization list rather than the dictionary keys, reading the
				// "<TypeName>-percentage" elements that serialize wrote.
				foreach( Specialization specialization in SpecializationList.getColonistSpecializations() )
				{
					string name = specialization.GetType().Name;
					this.mSpecializationPercentages[specialization].set( Serialization.deserializeInt( node[name + "-percentage"] ) );
				}
			}
		}
		#endregion // Serialization
	}
}
