// Stand-in for the engine: position, rotation and scale of a GameObject, relative to its parent, and its children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Vector3 mLocalPosition = Vector3.zero;
		private Quaternion mLocalRotation = Quaternion.identity;
		private Vector3 mLocalScale = Vector3.one;
		private Transform mParent;
		private List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		// The world scale, ignoring skew from rotated parents.
		public Vector3 lossyScale { get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent { get { return mParent; } set { SetParent(value, true); } }
		public int childCount { get { return mChildren.Count; } }

		public Transform GetChild(int index)
		{
			// An index out of range throws List's ArgumentOutOfRangeException here, where Unity
			// throws a UnityException.
			return mChildren[index];
		}

		public IEnumerator GetEnumerator()
		{
			// This enumerates a copy of the child list, so children reparented during a foreach
			// are still visited; Unity's enumerator reads the live list by index.
			return new List<Transform>(mChildren).GetEnumerator();
		}

		// worldPositionStays keeps the world position, rotation and scale; otherwise the local ones are kept.
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			if (mParent != null)
			{
				mParent.mChildren.Remove(this);
			}
			mParent = newParent;
			if (newParent != null)
			{
				newParent.mChildren.Add(this);
			}
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
				mLocalScale = new Vector3(divide(worldScale.x, parentScale.x), divide(worldScale.y, parentScale.y), divide(worldScale.z, parentScale.z));
			}
		}

		private static float divide(float a, float b)
		{
			return b == 0.0f ? 0.0f : a / b;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, point);
			return mParent == null ? p : mParent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = mParent == null ? point : mParent.InverseTransformPoint(point);
			p = Quaternion.Inverse(mLocalRotation) * (p - mLocalPosition);
			return new Vector3(divide(p.x, mLocalScale.x), divide(p.y, mLocalScale.y), divide(p.z, mLocalScale.z));
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0.0f)
			{
				rotation = Quaternion.LookRotation(direction, worldUp);
			}
		}

		// A child by name, or a path of names separated by '/'. A placeholder adds a blank child it lacks.
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.mChildren)
				{
					if (child.gameObject.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null && current.gameObject.mPlaceholder)
				{
					next = current.gameObject.addBlankChild(part).transform;
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}
	}
}
