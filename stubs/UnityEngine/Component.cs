// Stand-in for the engine: a part attached to a GameObject; lookups go to its GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

		// Destroying a component takes it off its GameObject (a Transform stays).
		internal override void destroy()
		{
			if (!(this is Transform))
			{
				base.destroy();
				mGameObject.removeComponent(this);
			}
		}

		// A copy for a copied GameObject; subclasses copy the data they must not share.
		internal virtual Component cloneFor(GameObject owner)
		{
			Component copy = (Component)clone();
			copy.mGameObject = owner;
			return copy;
		}

		// Called when a placeholder (missing art) adds this component: fill what art would have set.
		internal virtual void fillBlank()
		{
		}
	}
}
