namespace Planetbase
{
	/// <summary>
	/// A stage the colony reaches, shown by a cinematic that looks at a module of its focus type (if
	/// any). Its strings are milestone_(id) and milestone_(id)_description.
	/// </summary>
	public class Milestone
	{
		private static Milestone[] mMilestones;

		private string mName;
		private string mText;
		private ModuleType mFocusModuleType;
		private int mColonistCount;

		public Milestone(string id, ModuleType focusModuleType, int colonistCount)
		{
			mName = StringList.get("milestone_" + id);
			mText = StringList.get("milestone_" + id + "_description");
			mFocusModuleType = focusModuleType;
			mColonistCount = colonistCount;
		}

		/// <summary>
		/// The colony's first working oxygen generator, then more and more colonists.
		/// </summary>
		public static Milestone[] getMilestones()
		{
			if (mMilestones == null)
			{
				mMilestones = new Milestone[] {
					new Milestone("first_breath", TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeOxygenGenerator>(), 0),
					new Milestone("settlement", null, 20),
					new Milestone("town", null, 50),
					new Milestone("city", null, 100)
				};
			}
			return mMilestones;
		}

		/// <summary>
		/// Reached with this many colonists or more and, when there is a focus type, a working
		/// module of it.
		/// </summary>
		public bool isReached()
		{
			return Character.getCountOfType<Colonist>() >= mColonistCount
				&& (mFocusModuleType == null || Module.getOperationalCountOfType(mFocusModuleType) > 0);
		}

		public string getName()
		{
			return mName;
		}

		public string getText()
		{
			return mText;
		}

		public ModuleType getFocusModuleType()
		{
			return mFocusModuleType;
		}
	}
}
