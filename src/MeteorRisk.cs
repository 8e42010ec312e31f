/*
 * Three levels of meteor risk, ordered from none to high.
 */
namespace Planetbase
{
	public enum MeteorRisk
	{
		None,
		Low,
		High
	}
}
