namespace Planetbase
{
	/// <summary>
	/// Base of the idle rules: each one looks for a new target for an idle character and sends it
	/// walking there. update returns true when an instruction was given.
	/// </summary>
	public abstract class AiRule
	{
		public enum Priority
		{
			HighPriorityOnly,
			All
		}

		public abstract bool update(Character character);

		protected bool goTarget(Character character, Target target)
		{
			return goTarget(character, target, null, Location.Unknown);
		}

		/// <summary>
		/// location is where the target has to be reached (Unknown: anywhere). A character on the
		/// other side goes through an airlock first (the given one, else the nearest) and finds the
		/// target again once it is idle there.
		/// </summary>
		protected bool goTarget(Character character, Target target, Construction airlock, Location location)
		{
			if (location != Location.Unknown && location != character.getLocation())
			{
				return airlock != null ? character.startWalking(new Target(airlock)) : goToNearestAirlock(character);
			}

			return character.startWalking(target);
		}

		protected bool goToNearestAirlock(Character character)
		{
			Construction airlock = Construction.findNearest(character.getPosition(), Construction.Flags.Airlock, false);
			return airlock != null && character.startWalking(new Target(airlock));
		}

		/// <summary>
		/// Building needs empty hands and a character fit for work.
		/// </summary>
		protected bool canBuild(Character character)
		{
			return !character.isLoaded() && character.isFitForWork();
		}

		/// <summary>
		/// Builder specializations put building before their other idle work.
		/// </summary>
		protected bool hasBuildPriority(Character character)
		{
			return character.getSpecialization().hasFlag(Specialization.FlagBuilder);
		}
	}
}
