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

		public override string ToString()
		{
			return mText;
		}
	}
}
