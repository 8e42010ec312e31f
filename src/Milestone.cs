namespace Planetbase
{
	/// <summary>
	/// A stage the colony reaches, shown by a cinematic that looks at a module of its focus type (if
	/// any). Its strings are milestone_(id) and milestone_(id)_description.
	/// </summary>
	public class Milestone
	{
		private string mName;
		private string mText;
		private ModuleType mFocusModuleType;

		public Milestone(string id, ModuleType focusModuleType)
		{
			mName = StringList.get("milestone_" + id);
			mText = StringList.get("milestone_" + id + "_description");
			mFocusModuleType = focusModuleType;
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
