using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// One resource item in the world, backed by a GameObject that carries its type's model.
	/// </summary>
	public class Resource
	{
		public enum State
		{
			Idle,		// lying free
			Loaded,		// carried by a character
			Stored,		// kept in storage, free to take
			Busy		// put into a component for use
		}

		/// <summary>
		/// The resource type flags a resource can be asked about.
		/// </summary>
		public enum Flags
		{
			Food = ResourceType.Flags.Food,
			Weapon = ResourceType.Flags.Weapon
		}

		private static List<Resource> mResources = new List<Resource>();

		private ResourceType mResourceType;
		private ResourceSubtype mSubtype;
		private State mState;
		private Location mLocation;
		private GameObject mObject;
		private GameObject mModel;
		private ResourceContainer mContainer;
		private int mTradingShipId = IdGenerator.InvalidId;
		private bool mDestroyed;

		public static Resource create(ResourceType resourceType, Vector3 position, Location location)
		{
			return create(resourceType, ResourceSubtype.None, position, location);
		}

		public static Resource create(ResourceType resourceType, ResourceSubtype subtype, Vector3 position, Location location)
		{
			Resource resource = new Resource();
			resource.mResourceType = resourceType;
			resource.mSubtype = subtype;
			resource.mState = State.Idle;
			resource.mLocation = location;
			resource.mObject = new GameObject();
			resource.mObject.name = "Resource (" + resourceType.getName() + ")";
			resource.mObject.transform.position = position;
			if (resourceType.getModel() != null)
			{
				resource.setModel(resourceType.getModel());
			}
			mResources.Add(resource);
			return resource;
		}

		public static List<Resource> getResources()
		{
			return mResources;
		}

		/// <summary>
		/// How many resources of each type exist.
		/// </summary>
		public static ResourceAmounts getTotalAmounts()
		{
			ResourceAmounts amounts = new ResourceAmounts();
			foreach (Resource resource in mResources)
			{
				amounts.add(resource.mResourceType, 1);
			}
			return amounts;
		}

		/// <summary>
		/// Index in the list of the type there are most resources of; the first on a tie.
		/// </summary>
		public static int getHighestCountResourceIndex(List<ResourceType> resourceTypes)
		{
			ResourceAmounts amounts = getTotalAmounts();
			int bestIndex = 0;
			for (int i = 1; i < resourceTypes.Count; ++i)
			{
				if (amounts.getAmount(resourceTypes[i]) > amounts.getAmount(resourceTypes[bestIndex]))
				{
					bestIndex = i;
				}
			}
			return bestIndex;
		}

		/// <summary>
		/// The nearest resource of the type that can be picked up (Idle or Stored); null if none.
		/// </summary>
		public static Resource findNearest(Character character, ResourceType resourceType)
		{
			Resource nearest = null;
			float nearestDistance = float.MaxValue;
			foreach (Resource resource in mResources)
			{
				if (resource.mResourceType == resourceType && (resource.mState == State.Idle || resource.mState == State.Stored))
				{
					float distance = (resource.getGameObject().transform.position - character.getPosition()).magnitude;
					if (distance < nearestDistance)
					{
						nearest = resource;
						nearestDistance = distance;
					}
				}
			}
			return nearest;
		}

		/// <summary>
		/// The resources held in no container, in list order; those in containers are saved by
		/// their containers. Whoever carries one or has one on its site names it by its place here.
		/// </summary>
		public static void serializeAll(XmlNode parent, string name)
		{
			XmlNode node = Serialization.createNode(parent, name);
			foreach (Resource resource in getSerializedResources())
			{
				XmlNode resourceNode = Serialization.createNode(node, "resource", resource.mResourceType.GetType().Name);
				Serialization.serializeString(resourceNode, "subtype", resource.mSubtype.ToString());
				Serialization.serializeString(resourceNode, "state", resource.mState.ToString());
				Serialization.serializeInt(resourceNode, "location", (int)resource.mLocation);
				Serialization.serializeVector3(resourceNode, "position", resource.mObject.transform.position);
				Serialization.serializeQuaternion(resourceNode, "orientation", resource.mObject.transform.rotation);
				Serialization.serializeInt(resourceNode, "trading-ship-id", resource.mTradingShipId);
			}
		}

		/// <summary>
		/// Read before anything that holds resources, so these are the first of the list, in their
		/// saved order (getDeserialized).
		/// </summary>
		public static void deserializeAll(XmlNode node)
		{
			foreach (XmlNode resourceNode in node.ChildNodes)
			{
				ResourceType resourceType = TypeList<ResourceType, ResourceTypeList>.find(Serialization.deserializeType(resourceNode));
				ResourceSubtype subtype = (ResourceSubtype)Enum.Parse(typeof(ResourceSubtype), Serialization.deserializeString(resourceNode["subtype"]));
				Resource resource = create(resourceType, subtype, Serialization.deserializeVector3(resourceNode["position"]), (Location)Serialization.deserializeInt(resourceNode["location"]));
				resource.setRotation(Serialization.deserializeQuaternion(resourceNode["orientation"]));
				resource.mState = (State)Enum.Parse(typeof(State), Serialization.deserializeString(resourceNode["state"]));
				resource.mTradingShipId = Serialization.deserializeInt(resourceNode["trading-ship-id"]);
			}
		}

		/// <summary>
		/// The place of the resource among those serializeAll writes, -1 for one in a container.
		/// </summary>
		public static int getSerializedIndex(Resource resource)
		{
			return getSerializedResources().IndexOf(resource);
		}

		public static Resource getDeserialized(int index)
		{
			return mResources[index];
		}

		private static List<Resource> getSerializedResources()
		{
			return mResources.FindAll(resource => resource.mContainer == null);
		}

		private void setModel(GameObject prefab)
		{
			if (mModel != null)
			{
				GameObject.Destroy(mModel);
			}
			mModel = GameObject.Instantiate(prefab);
			mModel.transform.SetParent(mObject.transform, false);
		}

		public void destroy()
		{
			mResources.Remove(this);
			GameObject.Destroy(mObject);
			mObject = null;
			mDestroyed = true;
		}

		/// <summary>
		/// Frees the resource from whatever it was attached to, keeping its place in the world.
		/// </summary>
		public void detach()
		{
			mObject.transform.SetParent(null, true);
		}

		public void drop(State state)
		{
			detach();
			mState = state;
		}

		/// <summary>
		/// Puts the resource at its point of use, showing its unpacked model if its type has one.
		/// </summary>
		public void unpack(Vector3 position, Quaternion rotation)
		{
			GameObject unpackedModel = mResourceType.getUnpackedModel(mSubtype);
			if (unpackedModel != null)
			{
				setModel(unpackedModel);
			}
			setPosition(position);
			setRotation(rotation);
		}

		public void setPosition(Vector3 position)
		{
			mObject.transform.position = position;
		}

		public void setRotation(Quaternion rotation)
		{
			mObject.transform.rotation = rotation;
		}

		public void setState(State state)
		{
			mState = state;
		}

		public State getState()
		{
			return mState;
		}

		public void setContainer(ResourceContainer container)
		{
			mContainer = container;
		}

		public ResourceContainer getContainer()
		{
			return mContainer;
		}

		public bool isEmbedded()
		{
			return mContainer != null;
		}

		public void setTradingShipId(int merchantShipId)
		{
			mTradingShipId = merchantShipId;
		}

		public int getTradingShipId()
		{
			return mTradingShipId;
		}

		public bool isTraded()
		{
			return mTradingShipId != IdGenerator.InvalidId;
		}

		public bool isDestroyed()
		{
			return mDestroyed;
		}

		public bool hasFlag(Flags flag)
		{
			return mResourceType.hasFlag((int)flag);
		}

		public GameObject getGameObject()
		{
			return mObject;
		}

		public ResourceType getResourceType()
		{
			return mResourceType;
		}

		public ResourceSubtype getSubtype()
		{
			return mSubtype;
		}

		public Location getLocation()
		{
			return mLocation;
		}

		public void setLocation(Location location)
		{
			mLocation = location;
		}

		public string getName()
		{
			return mResourceType.getName();
		}

		public string getSubtitle()
		{
			return StringList.get("resource_subtype_" + Util.camelCaseToLowercase(mSubtype.ToString()));
		}

		public Texture2D getIcon()
		{
			return mResourceType.getIcon();
		}
	}
}
