namespace Planetbase
{
	// What a sign over a buildable warns about.
	public enum SignType
	{
		Unknown,
		Condition,
		Disabled,
		Water,
		HighPriority
	}
}
