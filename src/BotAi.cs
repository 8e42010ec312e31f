namespace Planetbase
{
	/*
	 * AI class representing the behaviour of a bot.
	 */
	public class BotAi : BaseAi
	{
		private static BotAi mBotAi;


		/// <summary>
		/// Created on first call. No rule lists are built here, so BaseAi's defaults apply.
		/// </summary>
		public static BotAi getInstance()
		{
			if(mBotAi == null)
			{
				mBotAi = new BotAi();
			}
			return mBotAi;
		}
	}
}
