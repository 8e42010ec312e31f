namespace Planetbase
{
	/// <summary>
	/// A restorer fit for work goes to the nearest friendly character in its care (humans for
	/// medics, bots for engineers) that needs restoring and waits for it - knocked out (a broken
	/// down bot) or lying in a healer - with nobody seeing to it yet; AiRuleRestore heals or repairs
	/// it there.
	/// </summary>
	public class AiRuleGoRestore : AiRule
	{
		public override bool update(Character character)
		{
			if (character.isFitForWork() && character.getSpecialization().hasFlag(Specialization.FlagRestorer))
			{
				Character patient = findPatient(character);
				if (patient != null)
				{
					DebugManager.getInstance().logAi(character, "Going to restore");
					return goTarget(character, new Target(patient), null, patient.getLocation());
				}
			}

			return false;
		}

		private static Character findPatient(Character character)
		{
			Character nearest = null;
			float nearestDistance = float.MaxValue;
			foreach (Character patient in Character.getCharacters())
			{
				if (patient != character && patient.needsRestoring() && patient.getRestorerSpecialization() == character.getSpecialization() && !character.isEnemy(patient) && (patient.isKo() || patient.getFirstInteraction() is InteractionWaitForHealing) && !isSeenTo(patient))
				{
					float distance = (patient.getPosition() - character.getPosition()).sqrMagnitude;
					if (distance < nearestDistance)
					{
						nearestDistance = distance;
						nearest = patient;
					}
				}
			}
			return nearest;
		}

		/// <summary>
		/// A restorer keeps its patient as target while going there and while restoring it.
		/// </summary>
		private static bool isSeenTo(Character patient)
		{
			foreach (Character other in Character.getCharacters())
			{
				if (other.getTargetSelectable() == patient)
				{
					return true;
				}
			}
			return false;
		}
	}
}
