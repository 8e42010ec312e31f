namespace Planetbase
{
	/// <summary>
	/// Role of the guests who land with visitor ships; not a colonist role.
	/// </summary>
	public class Visitor : Specialization
	{
		public Visitor()
		{
			mAi = HumanAi.getInstance();
			mIcon = loadIcon();
			mIconFemale = loadIconFemale();
			mModel = loadMaleModel();
			mModelFemale = loadFemaleModel();
			mModelExterior = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabAstronaut");
			mFlags = FlagHuman | FlagGuest;
			mCharacterType = typeof(Guest);
		}
	}
} // namespace Planetbase
