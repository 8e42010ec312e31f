namespace Planetbase
{
	/// <summary>
	/// Generation, consumption and balance of one resource in a grid, with the collector that
	/// produced it.
	/// </summary>
	public class GridResourceData
	{
		public GridResourceData()
		{
		}
		public void setBalance(float balance) { mBalance = balance; }
		public void setGeneration(float generation) { mGeneration = generation; }
		public void setConsumption(float consumption) { mConsumption = consumption; }
		public float getBalance() { return mBalance; }
		public float getConsumption() { return mConsumption; }
		public float getGeneration() { return mGeneration; }
		/// <summary>
		/// The collector lets a defunct source be found and removed.
		/// </summary>
		public void setCollector(Construction collector) { mCollector = collector; }
		public Construction getCollector() { return mCollector; }

		private float mBalance;
		private float mGeneration;
		private float mConsumption;
		
		/// <summary>
		/// Collector responsible of this ResourceData, helpful to find out if the source is defunct and can be cleaned up.
		/// </summary>
		private Construction mCollector;
	}
}
