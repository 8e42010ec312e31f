using UnityEngine;

namespace Planetbase
{
	// A copy of a transform's placement, to put it back later.
	public class SimpleTransform
	{
		private Vector3 mPosition;
		private Quaternion mRotation;

		public SimpleTransform( Transform transform )
		{
			mPosition = transform.position;
			mRotation = transform.rotation;
		}

		public Vector3 getPosition()
		{
			return mPosition;
		}

		public Quaternion getRotation()
		{
			return mRotation;
		}
	}
}
