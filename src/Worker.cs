/*
 * Sets up the worker specialization. It uses the shared human AI, the class icons and models, and
 * the astronaut and tracksuit prefabs. It has only the miner flag and a default ratio of 0.4. It
 * creates Colonist characters and takes its color and heads from the Worker entry of
 * CharacterDefinitions.
 */
namespace Planetbase
{
	public class Worker : Specialization
	{
		public Worker() : base()
		{
			mAi = HumanAi.getInstance();
			mIcon = loadIcon();
			mIconFemale = loadIconFemale();
			mModel = loadMaleModel();
			mModelFemale = loadFemaleModel();
			mModelExterior = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabAstronaut");
			mModelTracksuit = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabMaleTracksuit");
			mModelTracksuitFemale = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabFemaleTracksuit");
			mFlags = FlagHuman | FlagMiner;
			mDefaultRatio = 0.4f;
			mCharacterType = typeof(Colonist);
			mColor = CharacterDefinitions.getInstance().Worker.MainColor;
			addHeads(CharacterDefinitions.getInstance().Worker);
		}
	}
} // namespace Planetbase
