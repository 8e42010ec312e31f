namespace Planetbase
{
	/// <summary>
	/// Status flags of a character, combined in one bit set.
	/// </summary>
	[System.Flags]
	public enum CharacterStatus
	{
		Armed = 1
	}
}
