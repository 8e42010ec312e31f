// Stand-in for the engine: draws a GameObject (here: keeps its material and settings; nothing is drawn).
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material mMaterial;
		private bool mOwnMaterial;

		public bool receiveShadows = true;
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;

		public Material sharedMaterial
		{
			get { return mMaterial; }
			set { mMaterial = value; mOwnMaterial = false; }
		}

		// As in the engine, reading material gives this renderer its own copy of the shared one
		// (a blank one when it has none).
		public Material material
		{
			get
			{
				if (!mOwnMaterial)
				{
					mMaterial = mMaterial == null ? new Material() { mPlaceholder = true } : new Material(mMaterial);
					mOwnMaterial = true;
				}
				return mMaterial;
			}
			set
			{
				mMaterial = value;
				mOwnMaterial = true;
			}
		}

		// A copied renderer shares the material until it is read through material.
		internal override Component cloneFor(GameObject owner)
		{
			Renderer copy = (Renderer)base.cloneFor(owner);
			copy.mOwnMaterial = false;
			return copy;
		}
	}
}
