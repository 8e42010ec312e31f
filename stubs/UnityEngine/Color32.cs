// Stand-in for the engine: an RGBA colour with byte channels, converting to and from Color.
namespace UnityEngine
{
	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color32(Color c)
		{
			return new Color32(toByte(c.r), toByte(c.g), toByte(c.b), toByte(c.a));
		}

		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255.0f, c.g / 255.0f, c.b / 255.0f, c.a / 255.0f);
		}

		private static byte toByte(float f)
		{
			return (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255.0f);
		}

		public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}
}
