// Stand-in for the engine: a material whose properties are kept by name (nothing is drawn).
// A blank material of missing art answers HasProperty with true, as the art's shader would.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		private Dictionary<string, float> mFloats = new Dictionary<string, float>();
		private Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
		internal bool mPlaceholder;

		public Material(Material source)
		{
			name = source.name;
			mColors = new Dictionary<string, Color>(source.mColors);
			mFloats = new Dictionary<string, float>(source.mFloats);
			mTextures = new Dictionary<string, Texture>(source.mTextures);
			mPlaceholder = source.mPlaceholder;
		}

		internal Material()
		{
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public bool HasProperty(string name)
		{
			return mPlaceholder || mColors.ContainsKey(name) || mFloats.ContainsKey(name) || mTextures.ContainsKey(name);
		}

		public void SetColor(string name, Color value) { mColors[name] = value; }
		public void SetFloat(string name, float value) { mFloats[name] = value; }
		public void SetTexture(string name, Texture value) { mTextures[name] = value; }

		// Unset properties read as the engine's defaults: white, 0, no texture.
		public Color GetColor(string name)
		{
			Color value;
			return mColors.TryGetValue(name, out value) ? value : Color.white;
		}

		public Texture GetTexture(string name)
		{
			Texture value;
			return mTextures.TryGetValue(name, out value) ? value : null;
		}

		// Nothing is drawn; the pass is always there.
		public bool SetPass(int pass)
		{
			return true;
		}

		internal override Object clone()
		{
			return new Material(this);
		}
	}
}
