namespace Planetbase
{
	/// <summary>
	/// Kinds of character animation. Values run from 0 to n-1, since Specialization indexes its
	/// animation name lists by them.
	/// </summary>
	public enum CharacterAnimationType
	{
		Idle,
		Walk,
		Build,
		Heal,
		WorkRepair,
		BeingRepaired,
		Shoot,
		Fight,
		Hit
	}
}
