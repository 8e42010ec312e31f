/*
 * Sets up the guard specialization. Its constructor fills the inherited fields with the shared
 * human AI, icons, male and female models, suit and tracksuit prefabs, the human and security
 * flags, and the colour and heads from the guard entry of the character definitions.
 */
namespace Planetbase
{
	/// <summary>
	/// Colonist role for security; no share of a default crew.
	/// </summary>
	public class Guard : Specialization
	{
		public Guard()
		{
			// Every human specialization gets this same cached AI object; HumanAi builds it on the
			// first call.
			mAi = HumanAi.getInstance();
			mIcon = loadIcon();
			mIconFemale = loadIconFemale();
			mModel = loadMaleModel();
			mModelFemale = loadFemaleModel();
			mModelExterior = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabAstronaut");
			mModelTracksuit = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabMaleTracksuit");
			mModelTracksuitFemale = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabFemaleTracksuit");
			mFlags = FlagHuman | FlagSecurity;
			mDefaultRatio = 0f;
			mCharacterType = typeof(Colonist);
			mColor = CharacterDefinitions.getInstance().Guard.MainColor;
			addHeads(CharacterDefinitions.getInstance().Guard);
		}
	}
} // namespace Planetbase
