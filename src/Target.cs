using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Where a character is heading: a position, optionally the object found there (a selectable or
	/// a resource) and the facing to take on arrival. The radius is how close counts as arrived.
	/// </summary>
	public class Target
	{
		private Vector3 mPosition;
		private Quaternion mRotation;
		private bool mHasRotation;
		private Selectable mSelectable;
		private Resource mResource;
		private float mRadius;

		public Target(Vector3 position, Location location)
		{
			mPosition = position;
		}

		public Target(Selectable selectable) : this(selectable, selectable.getPosition())
		{
		}

		public Target(Selectable selectable, Vector3 position)
		{
			mSelectable = selectable;
			mPosition = position;
		}

		public Target(Selectable selectable, Vector3 position, Quaternion rotation) : this(selectable, position)
		{
			mRotation = rotation;
			mHasRotation = true;
		}

		public Target(Resource resource)
		{
			mResource = resource;
			mPosition = resource.getGameObject().transform.position;
		}

		public Vector3 getPosition()
		{
			return mPosition;
		}

		public bool hasRotation()
		{
			return mHasRotation;
		}

		public Quaternion getRotation()
		{
			return mRotation;
		}

		public Selectable getSelectable()
		{
			return mSelectable;
		}

		public Resource getResource()
		{
			return mResource;
		}

		public void setRadius(float radius)
		{
			mRadius = radius;
		}

		public float getRadius()
		{
			return mRadius;
		}
	}
}
