/*
 * Sets up the engineer specialization. It uses the shared human AI, the class icons and models,
 * and the astronaut and tracksuit prefabs. Its flags are builder and restorer, and its default
 * ratio is 0.2. It creates Colonist characters and takes its color and heads from the Engineer
 * entry of CharacterDefinitions.
 */
namespace Planetbase
{
	public class Engineer : Specialization
	{
		public Engineer()
		{
			mAi = HumanAi.getInstance();
			mIcon = loadIcon();
			mIconFemale = loadIconFemale();
			mModel = loadMaleModel();
			mModelFemale = loadFemaleModel();
			mModelExterior = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabAstronaut");
			mModelTracksuit = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabMaleTracksuit");
			mModelTracksuitFemale = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabFemaleTracksuit");
			mFlags = FlagHuman | FlagBuilder | FlagRestorer;
			mDefaultRatio = 0.2f;
			mCharacterType = typeof(Colonist);
			mColor = CharacterDefinitions.getInstance().Engineer.MainColor;
			addHeads(CharacterDefinitions.getInstance().Engineer);
		}
	}
} // namespace Planetbase
