namespace Planetbase
{
	/// <summary>
	/// Bot role that mines.
	/// </summary>
	public class Driller : Specialization
	{
		public Driller()
		{
			mAi = DrillerAi.getInstance();
			mIcon = loadIconBot();
			mModel = loadModelBot();
			mFlags = FlagMiner;
			mCharacterType = typeof(Bot);
			mRequiredTech = TypeList<Tech, TechList>.find<TechDriller>();
		}
	}
} // namespace Planetbase
