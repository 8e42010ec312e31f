using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// Registry of the ships currently in the game. Each ship adds itself when created and removes
	/// itself when it is gone.
	/// </summary>
	public static class Ship
	{
		private static List<object> mShips = new List<object>();

		public static void add(object ship)
		{
			mShips.Add(ship);
		}

		public static void remove(object ship)
		{
			mShips.Remove(ship);
		}

		public static int getCountOfType<T>() where T : class
		{
			int count = 0;
			foreach (object ship in mShips)
			{
				if (ship is T)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Returns null when no ship of the type exists.
		/// </summary>
		public static T getFirstOfType<T>() where T : class
		{
			foreach (object ship in mShips)
			{
				T typedShip = ship as T;
				if (typedShip != null)
				{
					return typedShip;
				}
			}
			return null;
		}
	}
}
