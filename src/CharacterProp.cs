namespace Planetbase
{
	/// <summary>
	/// Objects a character holds while animating. Count marks an unused prop slot.
	/// </summary>
	public enum CharacterProp
	{
		Welder,
		Gun,
		Count
	}
}
