namespace Planetbase
{
	/// <summary>
	/// Completes achievements into the player's profile; there is no platform service behind it.
	/// </summary>
	public class AchievementManager : Singleton<AchievementManager>
	{
		public string getInterfaceName()
		{
			return "Local profile";
		}

		public bool isAchievementCompleted(Achievement achievement)
		{
			return Singleton<Profile>.getInstance().isAchievementCompleted(achievement.GetType().Name);
		}

		/// <summary>
		/// Checks the achievements not yet completed and completes those now reached, telling the
		/// player of each.
		/// </summary>
		public void update()
		{
			foreach (Achievement achievement in AchievementList.get())
			{
				if (!isAchievementCompleted(achievement) && achievement.check())
				{
					Singleton<Profile>.getInstance().setAchievementCompleted(achievement.GetType().Name);
					MessageLog.getInstance().addMessage(new Message(StringList.get("message_achievement", achievement.getName()), ResourceList.StaticIcons.Prestige, Message.FlagImportant));
				}
			}
		}
	}
}
