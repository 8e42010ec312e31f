/*
 * Hands out increasing integer ids from two separate counters, one general and one for bots, and
 * saves and restores both so that ids keep counting on after a loaded game.
 */
using System.Xml;

namespace Planetbase
{
	public class IdGenerator : Singleton<IdGenerator>
	{
		public const int InvalidId = -1;

		private int mNextId;
		private int mNextBotId;

		/// <summary>
		/// Post-increment returns the current value and then advances it, so a fresh instance gives
		/// 0, 1, 2 and so on.
		/// </summary>
		public int generate()
		{
			return mNextId++;
		}

		public int generateBot()
		{
			return mNextBotId++;
		}

		// Serialize/Deserialize

		public void serialize( XmlNode rootNode, string name )
		{
			XmlNode node = Serialization.createNode( rootNode, name, null );

			Serialization.serializeInt( node, "next-id", mNextId );
			Serialization.serializeInt( node, "next-bot-id", mNextBotId );
		}

		public void deserialize( XmlNode node )
		{
			mNextId = Serialization.deserializeInt( node["next-id"] );
			mNextBotId = Serialization.deserializeInt( node["next-bot-id"] );
		}
	}
}
