/*
 * Sets up the medic specialization. It uses the shared human AI, the class icons and models, and
 * the astronaut and tracksuit prefabs. It has only the restorer flag and a default ratio of 0.1.
 * It creates Colonist characters and takes its color and heads from the Medic entry of
 * CharacterDefinitions.
 */
namespace Planetbase
{
	public class Medic : Specialization
	{
		public Medic()
		{
			mAi = HumanAi.getInstance();
			mIcon = loadIcon();
			mIconFemale = loadIconFemale();
			mModel = loadMaleModel();
			mModelFemale = loadFemaleModel();
			mModelExterior = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabAstronaut");
			mModelTracksuit = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabMaleTracksuit");
			mModelTracksuitFemale = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabFemaleTracksuit");
			mFlags = FlagHuman | FlagRestorer;
			mDefaultRatio = 0.1f;
			mCharacterType = typeof(Colonist);
			mColor = CharacterDefinitions.getInstance().Medic.MainColor;
			addHeads(CharacterDefinitions.getInstance().Medic);
		}
	}
} // namespace Planetbase
