namespace Planetbase
{
	/// <summary>
	/// Text sizes of the GUI, from smallest to largest; GuiStyles turns them into pixels.
	/// </summary>
	public enum FontSize
	{
		Normal,
		Large,
		VeryLarge,
		Huge
	}
}
