/*
 * Tracks a structure from placement to completion and beyond. onPlaced shows the build-progress
 * indicator and addConstructionMaterial records each delivered resource. startBuilding consumes
 * whatever lies on site, and repeated updateBuild calls fill the progress until onBuilt switches
 * the state. Delivered counts, compared with calculateCost, decide whether the structure awaits
 * materials or a builder, and what recycling returns before completion. Signs are kept one per
 * sign type. serialize and deserialize use the same node names for state, progress, delivered
 * counts and on-site materials.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
	// Something the colonists build: it is placed, supplied with its construction materials, built
	// by builders, and then kept in condition. Shows its state through indicators, description items
	// and signs.
	public abstract class Buildable : Selectable
	{
		public static readonly Color ColorNormal = Color.white;
		public static readonly Color ColorPowerOff = new Color( 0.35f, 0.35f, 0.35f );

		protected BuildableState mState = BuildableState.Placed;
		protected bool mEnabled = true;
		protected Indicator mBuildProgress;		// ratio of the build work done
		protected List<Indicator> mIndicators = new List<Indicator>();
		protected List<DescriptionItem> mDescriptionItems = new List<DescriptionItem>();

		private List<Resource> mConstructionMaterials = new List<Resource>();	// delivered, still lying on site
		/// <summary>
		/// Count of each resource type delivered; nothing here lowers it, so it keeps counting
		/// after startBuilding destroys the resources themselves.
		/// </summary>
		private Dictionary<ResourceType, int> mDeliveredAmounts = new Dictionary<ResourceType, int>();
		/// <summary>
		/// At most one sign per sign type: setSignEnabled replaces an entry, setSignDisabled
		/// removes it.
		/// </summary>
		private Dictionary<SignType, Sign> mSigns = new Dictionary<SignType, Sign>();

		protected Buildable()
		{
			// Created once here, then added to or removed from mIndicators by onPlaced and
			// onBuilt, so the same progress value is kept throughout.
			mBuildProgress = new Indicator( StringList.get( "construction_progress" ), ResourceList.StaticIcons.Build, IndicatorType.Progress );
		}

		public abstract GameObject getGameObject();
		public abstract ResourceAmounts calculateCost();
		public abstract bool canBeDisabled();
		public abstract Location getBuildLocation();
		public abstract Location getLocation();
		public abstract float getHeight();
		public abstract string getHelpId();
		public abstract int getId();
		public abstract int getMaxUsers();
		public abstract float getOutlineWidth();
		public abstract float getRadius();
		public abstract float getRepairTime();
		public abstract GameObject getSelectionModel();
		public abstract float getSignSize();
		public abstract float getSignYOffset();
		public abstract bool isDamaged( Specialization specialization );
		public abstract bool isHighPriority();
		public abstract bool isSurvivable( Character character );
		public abstract void recycle();
		public abstract bool repair( float amount );
		public abstract void setColor( Color color, bool immediate = false );

		public override Transform getTransform()
		{
			return getGameObject().transform;
		}

		public virtual ResourceContainer getResourceContainer()
		{
			return null;
		}

		// Null: repairs need no material.
		public virtual ResourceType getRepairResource()
		{
			return null;
		}

		/// <summary>
		/// Each call builds a new list, so a caller may change it freely; the default is the build
		/// pose holding a welder.
		/// </summary>
		public virtual List<CharacterAnimation> getUsageAnimations()
		{
			List<CharacterAnimation> animations = new List<CharacterAnimation>();
			animations.Add( new CharacterAnimation( CharacterAnimationType.Build, CharacterProp.Count, CharacterProp.Welder ) );
			return animations;
		}

		public List<Indicator> getIndicators()
		{
			return mIndicators;
		}

		public List<DescriptionItem> getDescriptionItems()
		{
			return mDescriptionItems;
		}

		public BuildableState getState()
		{
			return mState;
		}

		public bool isBuilt()
		{
			return mState == BuildableState.Built;
		}

		public virtual void onPlaced()
		{
			mState = BuildableState.Placed;
			mIndicators.Add( mBuildProgress );
		}

		// The materials lying on site become part of the structure.
		public virtual void onBuilt()
		{
			mState = BuildableState.Built;
			mIndicators.Remove( mBuildProgress );
			destroyConstructionMaterials();
		}

		public virtual void tick( float timeStep )
		{
			// Materials can be destroyed by others (meteors, recycling): forget them.
			mConstructionMaterials.RemoveAll( resource => resource.isDestroyed() );
		}

		public virtual void setEnabled( bool enabled )
		{
			mEnabled = enabled;
		}

		public bool isEnabled()
		{
			return mEnabled;
		}

		/// <summary>
		/// Destroys the on-site materials and every sign, then empties the sign table so later sign
		/// calls start from nothing.
		/// </summary>
		public virtual void destroy()
		{
			destroyConstructionMaterials();
			foreach( Sign sign in mSigns.Values )
			{
				sign.destroy();
			}
			mSigns.Clear();
		}

		/// <summary>
		/// The checks run in order: a built structure has no description, and missing materials win
		/// over the builder state, so a site short by one unit reads awaiting materials even while
		/// builders are at work.
		/// </summary>
		public virtual string getDescription()
		{
			if( isBuilt() )
			{
				return string.Empty;
			}

			if( isMissingMaterials() )
			{
				return StringList.get( "awaiting_materials" ) + "\n";
			}

			return StringList.get( anyInteractions() ? "under_construction" : "awaiting_builder" ) + "\n";
		}

		// Built: the ConstructionRecycleRatio share of the cost comes back, rounded to the nearest
		// unit. Unbuilt: what was delivered.
		public virtual ResourceAmounts calculateRecycleAmounts()
		{
			ResourceAmounts amounts = new ResourceAmounts();
			if( isBuilt() )
			{
				foreach( ResourceAmount cost in calculateCost() )
				{
					// Mathf.RoundToInt sends halves to the even integer: with a ratio of 0.5, a
					// cost of 3 gives 2 and a cost of 5 also gives 2.
					amounts.add( cost.getResourceType(), Mathf.RoundToInt( cost.getAmount() * GameplayConstants.ConstructionRecycleRatio ) );
				}
				return amounts;
			}

			// Before completion the full delivered count comes back, including materials that
			// startBuilding already destroyed, since nothing here reduces mDeliveredAmounts.
			foreach( KeyValuePair<ResourceType, int> delivered in mDeliveredAmounts )
			{
				amounts.add( delivered.Key, delivered.Value );
			}
			return amounts;
		}

		// Construction

		public void addConstructionMaterial( Resource resource )
		{
			mConstructionMaterials.Add( resource );
			// Adds one per resource object, so each delivered Resource counts as one unit of its
			// type.
			mDeliveredAmounts[resource.getResourceType()] = getDeliveredAmount( resource.getResourceType() ) + 1;
		}

		public virtual bool isAwaitingMaterials()
		{
			// Uses the same missing-materials test as getDescription, so the two agree on the
			// awaiting state.
			return !isBuilt() && isMissingMaterials();
		}

		public bool isAwaitingBuilder()
		{
			// A structure awaits a builder when every material is here and no interaction is in
			// progress.
			return !isBuilt() && !isMissingMaterials() && !anyInteractions();
		}

		// The materials still missing, less those that other characters are bringing.
		public ResourceAmounts getPredictedPendingConstructionCosts( Character character )
		{
			ResourceAmounts pending = new ResourceAmounts();
			foreach( ResourceAmount cost in calculateCost() )
			{
				ResourceType resourceType = cost.getResourceType();
				// Example: a cost of 4 metal with 1 delivered and 2 other characters carrying
				// metal here leaves 1 pending. The asking character is left out, so its own load
				// is not subtracted, and negative results from surplus deliveries are dropped.
				int missing = cost.getAmount() - getDeliveredAmount( resourceType ) - getDeliveringCount( resourceType, character );
				if( missing > 0 )
				{
					pending.add( resourceType, missing );
				}
			}
			return pending;
		}

		public bool anyTargetersDeliveringResource( ResourceType resourceType, Character character )
		{
			return getDeliveringCount( resourceType, character ) > 0;
		}

		// The builder works in front of the point of the outline nearest to it, facing the centre.
		public Vector3 getBuildTarget( Vector3 characterPosition, out Vector3 surfaceNormal )
		{
			// The offset is flattened to the ground plane, so the target lies on the circle of
			// getRadius around the centre.
			Vector3 outward = characterPosition - getPosition();
			outward.y = 0.0f;
			// A character standing exactly on the centre gives no direction, so the structure's
			// forward axis is used instead of normalizing a zero vector.
			if( outward.sqrMagnitude == 0.0f )
			{
				outward = getTransform().forward;
			}
			outward = outward.normalized;

			surfaceNormal = -outward;
			// Example: with centre (0,0,0), radius 2 and the character at (5,1,0), outward is
			// (1,0,0), the target is (2,1,0) and the normal is (-1,0,0).
			Vector3 buildTarget = getPosition() + outward * getRadius();
			buildTarget.y = characterPosition.y;
			return buildTarget;
		}

		public void startBuilding()
		{
			// Once welding starts the delivered materials are used up.
			destroyConstructionMaterials();
		}

		// A builder does one second of work for each unit of material in the cost.
		public virtual bool updateBuild( float timeStep )
		{
			// Each tick adds timeStep divided by the build time. With a cost of 3 metal and 2
			// bioplastic the build time is 5, so a 0.1 step adds 0.02. Testing isMaxedOut as well
			// completes a structure whose progress is already full, such as one loaded at the top
			// value.
			if( mBuildProgress.increase( timeStep / getBuildTime() ) || mBuildProgress.isMaxedOut() )
			{
				onBuilt();
				return true;
			}
			return false;
		}

		protected float getBuildTime()
		{
			int units = 0;
			foreach( ResourceAmount cost in calculateCost() )
			{
				units += cost.getAmount();
			}
			// The floor of 1 makes a cost-free structure take one second and keeps the division in
			// updateBuild away from zero.
			return Mathf.Max( units, 1 );
		}

		// Characters other than this one that use it or are on their way to it.
		public int getPotentialUserCount( Character character )
		{
			int count = 0;
			foreach( Character other in Character.getCharacters() )
			{
				// A character that is both heading here and already interacting is counted once.
				if( other != character && ( other.getTargetSelectable() == this || isUsedBy( other ) ) )
				{
					count++;
				}
			}
			return count;
		}

		private bool isUsedBy( Character character )
		{
			foreach( Interaction interaction in mInteractions )
			{
				if( interaction.getCharacter() == character )
				{
					return true;
				}
			}
			return false;
		}

		private int getDeliveredAmount( ResourceType resourceType )
		{
			int amount;
			// Types never delivered read as 0 instead of failing the lookup.
			return mDeliveredAmounts.TryGetValue( resourceType, out amount ) ? amount : 0;
		}

		// Resources of this type carried here by characters other than this one.
		private int getDeliveringCount( ResourceType resourceType, Character character )
		{
			int count = 0;
			foreach( Character other in Character.getCharacters() )
			{
				Resource resource = other.getLoadedResource();
				// Each character counts once if it targets this structure and carries a resource
				// of that type, whatever it is doing.
				if( other != character && other.getTargetSelectable() == this && resource != null && resource.getResourceType() == resourceType )
				{
					count++;
				}
			}
			return count;
		}

		private bool isMissingMaterials()
		{
			foreach( ResourceAmount cost in calculateCost() )
			{
				// True as soon as any single cost entry exceeds its delivered count; a surplus of
				// another type does not offset it.
				if( cost.getAmount() > getDeliveredAmount( cost.getResourceType() ) )
				{
					return true;
				}
			}
			return false;
		}

		private void destroyConstructionMaterials()
		{
			foreach( Resource resource in mConstructionMaterials )
			{
				resource.destroy();
			}
			// Clearing after destroying keeps tick and later destroy calls from reaching the same
			// objects again.
			mConstructionMaterials.Clear();
		}

		// Signs

		public void setSignEnabled( SignType signType, Sign.Severity severity, Texture2D icon )
		{
			Sign sign;
			if( mSigns.TryGetValue( signType, out sign ) )
			{
				// An existing sign of the same severity is kept as is, even when a different icon
				// is passed; otherwise the old sign is destroyed before its slot is reused.
				if( sign.getSeverity() == severity )
				{
					return;
				}
				sign.destroy();
			}
			// A null icon falls back to the default for the sign type, which is itself null for
			// types getSignIcon does not list.
			mSigns[signType] = new Sign( this, icon ?? getSignIcon( signType ), severity );
		}

		public void setSignDisabled( SignType signType )
		{
			Sign sign;
			if( mSigns.TryGetValue( signType, out sign ) )
			{
				sign.destroy();
				mSigns.Remove( signType );
			}
		}

		// Shows this sign and no other.
		public void setSingleSignEnabled( SignType signType, Sign.Severity severity, Texture2D icon )
		{
			// The keys are copied first because setSignDisabled removes entries, and changing a
			// Dictionary while enumerating it throws.
			foreach( SignType other in new List<SignType>( mSigns.Keys ) )
			{
				if( other != signType )
				{
					setSignDisabled( other );
				}
			}
			setSignEnabled( signType, severity, icon );
		}

		public void updateIndicator( Indicator indicator, float decrease, SignType signType )
		{
			// Lowers the indicator first, so updateSign judges the new level.
			indicator.decrease( decrease );
			updateSign( indicator, signType );
		}

		// A low indicator shows its sign, with the severity of its level.
		public void updateSign( Indicator indicator, SignType signType )
		{
			if( indicator.isLow() )
			{
				setSignEnabled( signType, indicator.getSignSeverity(), null );
			}
			else
			{
				setSignDisabled( signType );
			}
		}

		private static Texture2D getSignIcon( SignType signType )
		{
			switch( signType )
			{
				case SignType.Condition:
					return ResourceList.StaticIcons.Condition;
				case SignType.Disabled:
					return ResourceList.StaticIcons.Disable;
				case SignType.Water:
					return ResourceList.StaticIcons.WaterConsumption;
				case SignType.HighPriority:
					return ResourceList.StaticIcons.PriorityUp;
			}
			return null;
		}

		// Saving

		public virtual void serialize( XmlNode parent, string name )
		{
			// The node is tagged with the runtime class name, so the entry records which subclass
			// wrote it.
			XmlNode node = Serialization.createNode( parent, name, GetType().Name );
			Serialization.serializeInt( node, "state", (int)mState );
			Serialization.serializeFloat( node, "build-progress", mBuildProgress.getValue() );

			XmlNode deliveredNode = Serialization.createNode( node, "delivered-materials" );
			foreach( KeyValuePair<ResourceType, int> delivered in mDeliveredAmounts )
			{
				// Each delivered type becomes a child element named after its class, and
				// deserialize finds the type by that same name.
				Serialization.serializeInt( deliveredNode, delivered.Key.GetType().Name, delivered.Value );
			}
			// On-site materials are saved as indices, which deserialize turns back into Resource
			// objects through Resource.getDeserialized.
			Serialization.serializeList( node, "construction-materials", mConstructionMaterials.ConvertAll( Resource.getSerializedIndex ) );
		}

		public virtual void deserialize( XmlNode node )
		{
			// The state is stored as its integer value, so reordering BuildableState changes what
			// saved games load as.
			mState = (BuildableState)Serialization.deserializeInt( node["state"] );
			mBuildProgress.setValue( Serialization.deserializeFloat( node["build-progress"] ) );

			foreach( XmlNode deliveredNode in node["delivered-materials"].ChildNodes )
			{
				mDeliveredAmounts[TypeList<ResourceType, ResourceTypeList>.find( deliveredNode.Name )] = Serialization.deserializeInt( (XmlElement)deliveredNode );
			}
			foreach( int index in Serialization.deserializeList<int>( node["construction-materials"] ) )
			{
				mConstructionMaterials.Add( Resource.getDeserialized( index ) );
			}
		}
	}
}
