// Stand-in for the engine: an object in the scene with a Transform, components, tag, layer and active flag.
// GameObject.all lists the live ones in the scene. A placeholder (missing art, from Resources.Load) answers a
// lookup of a component or a named child by adding a blank one; a real GameObject answers null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// Every live GameObject in the scene (prefabs loaded from Resources are not in it).
		public static readonly List<GameObject> all = new List<GameObject>();

		private List<Component> mComponents = new List<Component>();
		private Transform mTransform;
		private bool mActive = true;
		internal bool mInScene;
		internal bool mPlaceholder;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true, false)
		{
		}

		internal GameObject(string name, bool inScene, bool placeholder)
		{
			this.name = name;
			mInScene = inScene;
			mPlaceholder = placeholder;
			mTransform = new Transform();
			attach(mTransform);
			if (inScene)
			{
				all.Add(this);
			}
		}

		public Transform transform { get { return mTransform; } }
		public bool activeInHierarchy { get { return mActive && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			mActive = value;
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		// A quad of 1 x 1 facing -z, with a renderer and a collider, as the engine makes it (other shapes: a unit box).
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject obj = new GameObject(type.ToString());
			Mesh mesh = new Mesh();
			mesh.name = type.ToString();
			mesh.bounds = new Bounds(Vector3.zero, type == PrimitiveType.Quad ? new Vector3(1.0f, 1.0f, 0.0f) : Vector3.one);
			obj.AddComponent<MeshFilter>().sharedMesh = mesh;
			obj.AddComponent<Renderer>();
			obj.AddComponent<MeshCollider>().sharedMesh = mesh;
			return obj;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			attach(component);
			return component;
		}

		private void attach(Component component)
		{
			component.mGameObject = this;
			mComponents.Add(component);
			if (mInScene && component is MonoBehaviour)
			{
				MonoBehaviour.all.Add((MonoBehaviour)component);
			}
		}

		internal void removeComponent(Component component)
		{
			mComponents.Remove(component);
			if (component is MonoBehaviour)
			{
				MonoBehaviour.all.Remove((MonoBehaviour)component);
			}
		}

		public T GetComponent<T>()
		{
			foreach (Component component in mComponents)
			{
				if (component is T)
				{
					return (T)(object)component;
				}
			}
			return addBlank<T>();
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component component in mComponents)
			{
				if (component is T)
				{
					found.Add((T)(object)component);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			collect(found, includeInactive, true);
			return found.Count > 0 ? found[0] : addBlank<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			collect(found, includeInactive, false);
			if (found.Count == 0 && mPlaceholder)
			{
				T blank = addBlank<T>();
				if (blank != null)
				{
					found.Add(blank);
				}
			}
			return found.ToArray();
		}

		// Depth first, this object first; inactive objects only when asked.
		private void collect<T>(List<T> found, bool includeInactive, bool firstOnly)
		{
			if (!includeInactive && !mActive)
			{
				return;
			}
			found.AddRange(GetComponents<T>());
			for (int i = 0; i < mTransform.childCount && !(firstOnly && found.Count > 0); i++)
			{
				mTransform.GetChild(i).gameObject.collect(found, includeInactive, firstOnly);
			}
		}

		private T addBlank<T>()
		{
			Type type = typeof(T);
			if (!mPlaceholder || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				return default(T);
			}
			Component component = AddComponent(type);
			component.fillBlank();
			return (T)(object)component;
		}

		// A blank child of a placeholder, for a child the art would have had.
		internal GameObject addBlankChild(string name)
		{
			GameObject child = new GameObject(name, mInScene, true);
			child.transform.SetParent(mTransform, false);
			return child;
		}

		// Takes the object and its children out of the scene.
		internal override void destroy()
		{
			base.destroy();
			mTransform.SetParent(null, false);
			destroyTree();
		}

		private void destroyTree()
		{
			mDestroyed = true;
			all.Remove(this);
			foreach (Component component in mComponents)
			{
				component.mDestroyed = true;
				if (component is MonoBehaviour)
				{
					MonoBehaviour.all.Remove((MonoBehaviour)component);
				}
			}
			for (int i = 0; i < mTransform.childCount; i++)
			{
				mTransform.GetChild(i).gameObject.destroyTree();
			}
		}

		// A copy of the tree, put in the scene; copies of placeholders stay placeholders.
		internal override Object clone()
		{
			GameObject copy = new GameObject(name, true, mPlaceholder);
			copy.tag = tag;
			copy.layer = layer;
			copy.mActive = mActive;
			copy.mTransform.localPosition = mTransform.localPosition;
			copy.mTransform.localRotation = mTransform.localRotation;
			copy.mTransform.localScale = mTransform.localScale;
			foreach (Component component in mComponents)
			{
				if (component != mTransform)
				{
					copy.attach(component.cloneFor(copy));
				}
			}
			for (int i = 0; i < mTransform.childCount; i++)
			{
				GameObject child = (GameObject)mTransform.GetChild(i).gameObject.clone();
				child.transform.SetParent(copy.mTransform, false);
			}
			return copy;
		}
	}
}
