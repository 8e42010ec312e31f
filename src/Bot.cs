using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// A robot. Once the colony is past the grace period, its condition wears down over time and is
	/// restored by engineers; a bot whose condition runs out breaks down until restored.
	/// </summary>
	public class Bot : Character
	{
		public Bot()
		{
			mVitalIndicator = CharacterIndicator.Condition;
			mWalkingSpeed = GameplayConstants.BotWalkingSpeed;
			addIndicator(CharacterIndicator.Condition, ResourceList.StaticIcons.Condition, IndicatorType.Condition);
		}

		/// <summary>
		/// Bots are named after their specialization and their own bot number.
		/// </summary>
		public override void init(Specialization specialization, Vector3 position, Location location)
		{
			mName = specialization.getName() + " " + IdGenerator.getInstance().generateBot();
			base.init(specialization, position, location);
		}

		protected override void updateIndicators(float timeStep)
		{
			if (Singleton<Colony>.getInstance().getGameTime() > GameplayConstants.ConditionDecayGracePeriod)
			{
				decayIndicator(CharacterIndicator.Condition, timeStep / GameplayConstants.BotConditionDecayTime);
			}
			setKo(mIndicators[(int)CharacterIndicator.Condition].isMin());
		}

		/// <summary>
		/// Worn condition does not stop a bot: it works on until it breaks down.
		/// </summary>
		public override bool isFitForWork()
		{
			return !isDead() && !isKo();
		}

		public override Specialization getRestorerSpecialization()
		{
			return TypeList<Specialization, SpecializationList>.find<Engineer>();
		}
	}
}
