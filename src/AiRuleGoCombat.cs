namespace Planetbase
{
	/// <summary>
	/// Sends a fighter at its nearest enemy: an intruder at the nearest character it is an enemy
	/// of, and a specialization set to fight (SecurityManager) at the nearest intruder while the
	/// colony is on alert. AiRuleCombat attacks once it is in range.
	/// </summary>
	public class AiRuleGoCombat : AiRule
	{
		public override bool update(Character character)
		{
			Character enemy = null;
			if (character.getSpecialization().hasFlag(Specialization.FlagAggressive))
			{
				float bestDistance = float.MaxValue;
				foreach (Character other in Character.getCharacters())
				{
					float distance = (other.getPosition() - character.getPosition()).magnitude;
					if (!other.isDead() && other.isEnemy(character) && distance < bestDistance)
					{
						enemy = other;
						bestDistance = distance;
					}
				}
			}
			else if (Singleton<SecurityManager>.getInstance().isSpecializationOnAlert(character.getSpecialization()))
			{
				enemy = Human.findNearestDetectedIntruder(character, int.MaxValue, GameplayConstants.TerrainSize);
			}
			if (enemy == null)
			{
				return false;
			}
			// Armed, it stops well within its gun's range; unarmed, close enough to strike.
			Target target = new Target(enemy);
			target.setRadius(character.hasStatusFlag(CharacterStatus.Armed) ? GameplayConstants.GunRange * 0.5f : GameplayConstants.FightRange * 0.5f);
			return goTarget(character, target, null, enemy.getLocation());
		}
	}
}
