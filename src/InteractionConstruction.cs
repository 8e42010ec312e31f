/*
 * Empty abstract layer between Interaction and construction interactions such as the airlock one.
 */
namespace Planetbase
{
	public abstract class InteractionConstruction : Interaction
	{
	}
} // namespace Planetbase
