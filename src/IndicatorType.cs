namespace Planetbase
{
	/// <summary>
	/// How an Indicator reads its value: colour, text and tooltip depend on it.
	/// </summary>
	public enum IndicatorType
	{
		Normal,
		Time,
		Progress,
		Storage,
		PowerGrid,
		WaterGrid,
		OxygenBalance,
		Cargo,
		Condition,
		Oxygen,
		InterceptionChance,
		Wind
	}
}
