namespace Planetbase
{
	/// <summary>
	/// Bands of an indicator's ratio, lowest first: Indicator.isLessOrEquals compares the values.
	/// Invalid comes last so an invalid value never counts as low.
	/// </summary>
	public enum IndicatorLevel
	{
		ExtremelyLow,
		VeryLow,
		Low,
		Suboptimal,
		Optimal,
		Invalid
	}
}
