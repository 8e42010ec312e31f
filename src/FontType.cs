namespace Planetbase
{
	/// <summary>
	/// The font family of a text: body text or titles.
	/// </summary>
	public enum FontType
	{
		Normal,
		Title
	}
}
