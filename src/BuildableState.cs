namespace Planetbase
{
	// Placed: laid out and waiting for materials and builders. Built: finished.
	public enum BuildableState
	{
		Placed,
		Built
	}
}
