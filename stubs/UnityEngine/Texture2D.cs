// Stand-in for the engine: a 2D texture of a given size with its pixels kept (nothing is drawn); an image
// loaded into it is kept as the bytes it was given (nothing is decoded).
// Missing art textures are blank 4 x 4 textures, like the engine's whiteTexture.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		private static Texture2D mWhiteTexture;

		private Color[] mPixels;
		private byte[] mImage;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			mPixels = new Color[width * height];
		}

		public static Texture2D whiteTexture
		{
			get
			{
				if (mWhiteTexture == null)
				{
					mWhiteTexture = new Texture2D(4, 4);
					mWhiteTexture.name = "UnityWhite";
					mWhiteTexture.SetPixels(new Color[] { Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white });
				}
				return mWhiteTexture;
			}
		}

		public void SetPixels(Color[] colors)
		{
			mPixels = (Color[])colors.Clone();
		}

		public Color32[] GetPixels32()
		{
			return System.Array.ConvertAll(mPixels, c => (Color32)c);
		}

		public void SetPixels32(Color32[] colors)
		{
			mPixels = System.Array.ConvertAll(colors, c => (Color)c);
		}

		public bool LoadImage(byte[] data)
		{
			mImage = data;
			return true;
		}

		public void Apply()
		{
		}

		internal override Object clone()
		{
			Texture2D copy = (Texture2D)base.clone();
			copy.mPixels = (Color[])mPixels.Clone();
			return copy;
		}
	}
}
