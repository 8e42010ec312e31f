namespace Planetbase
{
	/// <summary>
	/// Bot role that builds and repairs.
	/// </summary>
	public class Constructor : Specialization
	{
		public Constructor()
		{
			mAi = ConstructorAi.getInstance();
			mIcon = loadIconBot();
			mModel = loadModelBot();
			mFlags = FlagBuilder;
			mCharacterType = typeof(Bot);
			mRequiredTech = TypeList<Tech, TechList>.find<TechConstructor>();
		}
	}
} // namespace Planetbase
