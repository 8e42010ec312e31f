namespace Planetbase
{
	/// <summary>
	/// Colonist role that keeps food production going; its default share is what the other roles leave.
	/// </summary>
	public class Biologist : Specialization
	{
		public Biologist()
		{
			mAi = HumanAi.getInstance();
			mIcon = loadIcon();
			mIconFemale = loadIconFemale();
			mModel = loadMaleModel();
			mModelFemale = loadFemaleModel();
			mModelExterior = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabAstronaut");
			mModelTracksuit = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabMaleTracksuit");
			mModelTracksuitFemale = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabFemaleTracksuit");
			mFlags = FlagHuman | FlagFoodMaintainer;
			mDefaultRatio = 0.3f;
			mCharacterType = typeof(Colonist);
			mColor = CharacterDefinitions.getInstance().Biologist.MainColor;
			addHeads(CharacterDefinitions.getInstance().Biologist);
		}
	}
} // namespace Planetbase
