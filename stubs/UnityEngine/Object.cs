// Stand-in for the engine: the base of every engine object (name, Destroy, Instantiate).
// As in the engine, a destroyed object compares equal to null.
namespace UnityEngine
{
	public class Object
	{
		private static int mNextId = 1;

		private int mId = mNextId++;
		private string mName = "";
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		// Destroys at once (the engine waits for the end of the frame).
		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				obj.destroy();
			}
		}

		// A copy of the original; a GameObject is copied with its components and children.
		public static T Instantiate<T>(T original) where T : Object
		{
			Object copy = original.clone();
			copy.name = original.name + "(Clone)";
			return (T)copy;
		}

		internal virtual void destroy()
		{
			mDestroyed = true;
		}

		internal virtual Object clone()
		{
			Object copy = (Object)MemberwiseClone();
			copy.mId = mNextId++;
			return copy;
		}

		private static bool isNull(Object obj)
		{
			return (object)obj == null || obj.mDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (isNull(a) || isNull(b))
			{
				return isNull(a) && isNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return !isNull(obj);
		}

		public override bool Equals(object other)
		{
			return other is Object ? this == (Object)other : (other == null && isNull(this));
		}

		public override int GetHashCode()
		{
			return mId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}
}
