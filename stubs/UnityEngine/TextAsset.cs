// Stand-in for the engine: the text of a data file loaded through Resources.Load.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		private string mText;

		public TextAsset(string text)
		{
			mText = text;
		}

		public string text { get { return mText; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(mText); } }

		public override string ToString()
		{
			return mText;
		}
	}
}
