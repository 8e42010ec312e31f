// Stand-in for the engine: font styles.
namespace UnityEngine
{
	public enum FontStyle
	{
		Normal, Bold, Italic, BoldAndItalic
	}
}
