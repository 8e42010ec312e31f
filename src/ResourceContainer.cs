/*
 * Tracks the resources stored at one construction component and counts them against a capacity.
 * add moves a resource in by detaching it, placing it at the component's position and pointing it
 * back at this container; every removal clears that link. Lookups by type or subtype return the
 * first match in insertion order, and the remove variants return null when nothing matches.
 * serialize writes the capacity and each resource's type, subtype and state, and deserialize
 * creates those resources again in the interior and adds them.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Planetbase
{
	/// <summary>
	/// The resources held by a component, up to a capacity counted in resources.
	/// </summary>
	public class ResourceContainer
	{
		private List<Resource> mResources = new List<Resource>();
		private int mCapacity;
		private ConstructionComponent mComponent;

		public ResourceContainer(int capacity, ConstructionComponent component)
		{
			mCapacity = capacity;
			mComponent = component;
		}

		/// <summary>
		/// For a container read back with deserialize, which sets the capacity.
		/// </summary>
		public ResourceContainer(ConstructionComponent component)
		{
			mComponent = component;
		}

		public void add(Resource resource)
		{
			// add never checks the capacity itself, so a caller that skips isSpaceAvailable can
			// push the count past it, and getSpaceLeft then goes negative.
			mResources.Add(resource);
			resource.detach();
			resource.setPosition(mComponent.getPosition());
			resource.setContainer(this);
		}

		public void remove(Resource resource)
		{
			// A resource that is not in the list is still unlinked from its container.
			mResources.Remove(resource);
			resource.setContainer(null);
		}

		public void extract(Resource resource)
		{
			// Same as remove; the resource is neither destroyed nor re-added anywhere.
			remove(resource);
		}

		public Resource extract(ResourceType resourceType)
		{
			return remove(resourceType);
		}

		public Resource remove(ResourceType resourceType)
		{
			return take(findResource(resourceType));
		}

		/// <summary>
		/// Unknown takes any resource.
		/// </summary>
		public Resource remove(ResourceSubtype subtype)
		{
			return take(findResource(subtype));
		}

		/// <summary>
		/// Null from a failed lookup passes straight through, so callers of remove or extract by
		/// type or subtype get null when nothing matches.
		/// </summary>
		private Resource take(Resource resource)
		{
			if (resource != null)
			{
				remove(resource);
			}
			return resource;
		}

		public Resource findResource(ResourceType resourceType)
		{
			return mResources.Find(resource => resource.getResourceType() == resourceType);
		}

		private Resource findResource(ResourceSubtype subtype)
		{
			// Example: holding a Basic meal and then a Salad, Salad finds the salad and Unknown
			// finds the Basic meal, because it was added first.
			return mResources.Find(resource => subtype == ResourceSubtype.Unknown || resource.getSubtype() == subtype);
		}

		public bool contains(ResourceType resourceType)
		{
			return findResource(resourceType) != null;
		}

		public int getCountOf(ResourceType resourceType)
		{
			return mResources.FindAll(resource => resource.getResourceType() == resourceType).Count;
		}

		/// <summary>
		/// Unknown counts every resource.
		/// </summary>
		public int getCountOf(ResourceSubtype subtype)
		{
			return mResources.FindAll(resource => subtype == ResourceSubtype.Unknown || resource.getSubtype() == subtype).Count;
		}

		/// <summary>
		/// The list is cleared only after the loop ends, so it is never changed while it is being
		/// enumerated.
		/// </summary>
		public void destroyResources()
		{
			foreach (Resource resource in mResources)
			{
				resource.destroy();
			}
			mResources.Clear();
		}

		public List<Resource> getResources()
		{
			// Returns the live list, not a copy, so changes made through it bypass add and remove
			// and the container links they set.
			return mResources;
		}

		public int getResourceCount()
		{
			return mResources.Count;
		}

		public int getCapacity()
		{
			return mCapacity;
		}

		public int getSpaceLeft()
		{
			// Example: capacity 4 with 3 held leaves 1.
			return mCapacity - mResources.Count;
		}

		public bool isSpaceAvailable()
		{
			return mResources.Count < mCapacity;
		}

		public float getStorageRatio()
		{
			// Float division: with capacity 0 this gives NaN when empty and infinity otherwise,
			// instead of throwing.
			return (float)mResources.Count / mCapacity;
		}

		public void serialize(XmlNode parent, string name)
		{
			XmlNode node = Serialization.createNode(parent, name);
			Serialization.serializeInt(node, "capacity", mCapacity);
			foreach (Resource resource in mResources)
			{
				// Each node takes the resource type's class name, which deserialize uses to look
				// the type up again.
				XmlNode resourceNode = Serialization.createNode(node, "resource", resource.getResourceType().GetType().Name);
				Serialization.serializeString(resourceNode, "subtype", resource.getSubtype().ToString());
				Serialization.serializeString(resourceNode, "state", resource.getState().ToString());
			}
		}

		public void deserialize(XmlNode node)
		{
			// The stored capacity replaces whatever the constructor set, which is why the
			// one-argument constructor leaves it unset.
			mCapacity = Serialization.deserializeInt(node["capacity"]);
			// Resources are appended to any already held; nothing is cleared first.
			foreach (XmlNode resourceNode in node.SelectNodes("resource"))
			{
				ResourceType resourceType = TypeList<ResourceType, ResourceTypeList>.find(Serialization.deserializeType(resourceNode));
				// Enum.Parse throws on a name that is not a member, so an unknown subtype or state
				// stops the load.
				ResourceSubtype subtype = (ResourceSubtype)Enum.Parse(typeof(ResourceSubtype), Serialization.deserializeString(resourceNode["subtype"]));
				// Every loaded resource is created in the interior at the component's position;
				// add then places it again and links it to this container.
				Resource resource = Resource.create(resourceType, subtype, mComponent.getPosition(), Location.Interior);
				resource.setState((Resource.State)Enum.Parse(typeof(Resource.State), Serialization.deserializeString(resourceNode["state"])));
				add(resource);
			}
		}
	}
}
