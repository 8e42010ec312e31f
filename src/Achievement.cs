namespace Planetbase
{
	/// <summary>
	/// A goal of the colony; check() tells whether it is reached now. Its name is the string
	/// achievement_(class name without "Achievement").
	/// </summary>
	public abstract class Achievement
	{
		public abstract bool check();

		public string getName()
		{
			return StringList.get("achievement_" + Util.camelCaseToLowercase(GetType().Name.Replace("Achievement", string.Empty)));
		}

		public override string ToString()
		{
			return getName();
		}
	}
}
