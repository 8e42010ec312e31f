namespace Planetbase
{
	/// <summary>
	/// The planets, from the safest to the most dangerous, and the one the colony is on (the
	/// first until another is chosen).
	/// </summary>
	public static class PlanetManager
	{
		private static Planet[] mPlanets = new Planet[] {
			new Planet(MeteorRisk.None, Planet.Quantity.None, Planet.Quantity.None),
			new Planet(MeteorRisk.Low, Planet.Quantity.Low, Planet.Quantity.Low),
			new Planet(MeteorRisk.High, Planet.Quantity.High, Planet.Quantity.High)
		};

		private static int mCurrentPlanetIndex;

		public static void setCurrentPlanet(int index)
		{
			mCurrentPlanetIndex = index;
		}

		public static int getPlanetCount()
		{
			return mPlanets.Length;
		}

		public static Planet getPlanet(int index)
		{
			return mPlanets[index];
		}

		public static Planet getCurrentPlanet()
		{
			return mPlanets[mCurrentPlanetIndex];
		}
	}
}
