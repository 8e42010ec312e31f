namespace Planetbase
{
	/// <summary>
	/// Bot role that carries resources.
	/// </summary>
	public class Carrier : Specialization
	{
		public Carrier()
		{
			mAi = BotAi.getInstance();
			mIcon = loadIconBot();
			mModel = loadModelBot();
			mFlags = FlagCarrier;
			mCharacterType = typeof(Bot);
		}
	}
} // namespace Planetbase
