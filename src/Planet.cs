namespace Planetbase
{
	/// <summary>
	/// A planet a colony can be founded on, with its risk of each disaster.
	/// </summary>
	public class Planet
	{
		public enum Quantity
		{
			None,
			Low,
			High
		}

		private MeteorRisk mMeteorRisk;
		private Quantity mSandstormRisk;
		private Quantity mSolarFlareRisk;

		public Planet(MeteorRisk meteorRisk, Quantity sandstormRisk, Quantity solarFlareRisk)
		{
			mMeteorRisk = meteorRisk;
			mSandstormRisk = sandstormRisk;
			mSolarFlareRisk = solarFlareRisk;
		}

		public MeteorRisk getMeteorRisk()
		{
			return mMeteorRisk;
		}

		public Quantity getSandstormRisk()
		{
			return mSandstormRisk;
		}

		public Quantity getSolarFlareRisk()
		{
			return mSolarFlareRisk;
		}
	}
}
