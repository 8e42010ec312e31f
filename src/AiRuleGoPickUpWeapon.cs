namespace Planetbase
{
	/// <summary>
	/// Sends an unarmed character of a specialization set to fight, with empty hands, to the
	/// nearest gun. AiRulePickUpWeapon arms it there.
	/// </summary>
	public class AiRuleGoPickUpWeapon : AiRule
	{
		public override bool update(Character character)
		{
			if (character.isLoaded() || character.hasStatusFlag(CharacterStatus.Armed) || !Singleton<SecurityManager>.getInstance().isSpecializationCombating(character.getSpecialization()))
			{
				return false;
			}
			Resource weapon = Resource.findNearest(character, TypeList<ResourceType, ResourceTypeList>.find<Gun>());
			return weapon != null && goTarget(character, new Target(weapon), null, weapon.getLocation());
		}
	}
}
