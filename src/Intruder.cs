namespace Planetbase
{
	/// <summary>
	/// Role of hostile humans who attack the colony; not a colonist role.
	/// </summary>
	public class Intruder : Specialization
	{
		public Intruder()
		{
			mAi = HumanAi.getInstance();
			mIcon = loadIcon();
			mIconFemale = loadIconFemale();
			mModel = loadMaleModel();
			mModelFemale = loadFemaleModel();
			mModelExterior = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabAstronaut");
			mFlags = FlagHuman | FlagAggressive;
			mCharacterType = typeof(Human);
		}
	}
} // namespace Planetbase
