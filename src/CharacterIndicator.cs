namespace Planetbase
{
	/// <summary>
	/// The indicators of a character, each a value from 0 to 1. Count marks "none" and sizes
	/// arrays indexed by indicator.
	/// </summary>
	public enum CharacterIndicator
	{
		Health,
		Nutrition,
		Hydration,
		Oxygen,
		Sleep,
		Morale,
		Condition,
		Count
	}
}
