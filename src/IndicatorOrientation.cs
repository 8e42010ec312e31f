namespace Planetbase
{
	/// <summary>
	/// How an indicator's bar is drawn; Horizontal is the default.
	/// </summary>
	public enum IndicatorOrientation
	{
		Horizontal,
		Vertical
	}
}
