namespace Planetbase
{
	/*
	 * Rule that sets a character back to idle. Putting this at the end of a rule list
	 * makes the character return to the idle posture afterwards.
	 */
	public class AiRuleSetIdle : AiTargetRule
	{
		public override bool update(Character character)
		{
			// Set idle state.
			character.setIdle();
			// This always returns true, so no rule listed after it is ever reached.
			return true;
		}
	}
}
