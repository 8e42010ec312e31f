namespace Planetbase
{
	/// <summary>
	/// A type whose visible strings are (re)loaded from the string list, e.g. after a language
	/// change. The implementing classes declare their own public initStrings.
	/// </summary>
	public interface Localizable
	{
		void initStrings();
	}
}
