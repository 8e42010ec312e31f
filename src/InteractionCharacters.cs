namespace Planetbase
{
	/// <summary>
	/// Common base for interactions between two characters; mSelectable is the other character,
	/// which holds the interaction too.
	/// </summary>
	public abstract class InteractionCharacters : Interaction
	{
	}
}
