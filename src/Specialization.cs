/*
 * Base for character roles that holds each role's assets and flags and builds ready-to-use
 * character models from them. Subclasses fill the protected fields, mostly through the load
 * helpers, which derive prefab paths, icon paths and string keys from the concrete class name.
 * Each create method instantiates a prefab, adds filtered animation clips for human roles, swaps
 * and tints the head, and tints clothing. The first model built for each case also fills the
 * cached animation name lists that getAnimationNames reads later, so a matching model must exist
 * before those lookups work.
 */
namespace Planetbase
{
    using Planetbase.ResourceSchema;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class Specialization : Localizable
    {
        /// <summary>
        /// Returned by getAi; this class never assigns it, so it stays null unless a subclass sets
        /// it.
        /// </summary>
        protected BaseAi mAi;
        protected Texture2D mIcon;
        /// <summary>
        /// Optional; getIconFemale falls back to mIcon when this is null.
        /// </summary>
        protected Texture2D mIconFemale;
        protected string mNamePrefix;
        protected GameObject mModel;
        protected GameObject mModelFemale;
        /// <summary>
        /// When null, createModelExterior instantiates mModel instead.
        /// </summary>
        protected GameObject mModelExterior;
        protected GameObject mModelTracksuit;
        protected GameObject mModelTracksuitFemale;
        /// <summary>
        /// Built by addHeads as the shared heads followed by role-specific ones; a head index
        /// selects from these, and getHeadCount reports their lengths.
        /// </summary>
        protected GameObject[] mHeads;
        protected GameObject[] mFemaleHeads;
        /// <summary>
        /// Used only for uncovered models; they start with the same shared heads as mHeads and
        /// mFemaleHeads, so low indices pick the same head in both sets.
        /// </summary>
        protected GameObject[] mUncoveredHeads;
        protected GameObject[] mUncoveredFemaleHeads;
        /// <summary>
        /// Bit values tested by hasFlag against mFlags, which may combine several of them.
        /// </summary>
        public const int FlagMiner = 1;
        public const int FlagBuilder = 2;
        public const int FlagRestorer = 4;
        public const int FlagCarrier = 0x10;
        public const int FlagSecurity = 0x20;
        public const int FlagAggressive = 0x40;
        public const int FlagHuman = 0x80;
        public const int FlagGuest = 0x100;
        public const int FlagFoodMaintainer = 0x200;
        protected string mName;
        protected string mNameFemale;
        protected string mNamePlural;
        protected int mFlags;
        protected float mDefaultRatio;
        protected Type mCharacterType;
        protected Color mColor;
        protected int mValue;
        protected Tech mRequiredTech;
        protected float mSpeedFactor;
        protected float mIntegrityFactor;
        /// <summary>
        /// Caches indexed by (int)CharacterAnimationType, one list of clip names per type, filled
        /// the first time a matching model is built; an entry stays null when no clip of that type
        /// exists.
        /// </summary>
        protected List<string>[] mAnimationNames;
        protected List<string>[] mFemaleAnimationNames;
        protected List<string>[] mExteriorAnimationNames;

        /// <summary>
        /// Defaults are a white tint and speed and integrity factors of 1. Because GetType() yields
        /// the concrete subclass even inside the base constructor, initStrings already builds its
        /// keys from the subclass name.
        /// </summary>
        public Specialization()
        {
            this.mColor = Color.white;
            this.mSpeedFactor = 1f;
            this.mIntegrityFactor = 1f;
            this.initStrings();
        }

        /// <summary>
        /// TypeList.initStrings calls this again for every registered entry, so names can be
        /// reloaded after construction.
        /// </summary>
        public void initStrings()
        {
            this.mName = this.loadName();
            this.mNameFemale = this.loadNameFemale();
            this.mNamePlural = this.loadNamePlural();
        }

        public BaseAi getAi()
        {
            return this.mAi;
        }

        public Texture2D getIcon()
        {
            return this.mIcon;
        }

        /// <summary>
        /// Roles without a female icon show the male one for female characters.
        /// </summary>
        public Texture2D getIconFemale()
        {
            if (this.mIconFemale != null)
            {
                return this.mIconFemale;
            }
            return this.mIcon;
        }

        public string getNamePrefix()
        {
            return this.mNamePrefix;
        }

        /// <summary>
        /// Uses the covered head set and the normal body prefabs; with Gender.Unknown the male
        /// prefab and male heads are used.
        /// </summary>
        public GameObject createModel(Human.Gender gender = Human.Gender.Unknown, int headIndex = 0, int skinColorIndex = 0, int hairColorIndex = 0)
        {
            return this.createModel(gender, headIndex, skinColorIndex, hairColorIndex, this.mModel, this.mModelFemale, false);
        }

        /// <summary>
        /// Same as createModel, but the head comes from the uncovered head set.
        /// </summary>
        public GameObject createUncoveredModel(Human.Gender gender = Human.Gender.Unknown, int headIndex = 0, int skinColorIndex = 0, int hairColorIndex = 0)
        {
            return this.createModel(gender, headIndex, skinColorIndex, hairColorIndex, this.mModel, this.mModelFemale, true);
        }

        /// <summary>
        /// Builds from the tracksuit prefabs with uncovered heads, then paints every material that
        /// exposes the primary tint with this role's color.
        /// </summary>
        public GameObject createTracksuitModel(Human.Gender gender = Human.Gender.Unknown, int headIndex = 0, int skinColorIndex = 0, int hairColorIndex = 0)
        {
            GameObject model = this.createModel(gender, headIndex, skinColorIndex, hairColorIndex, this.mModelTracksuit, this.mModelTracksuitFemale, true);
            SkinnedMeshRenderer[] componentsInChildren = model.GetComponentsInChildren<SkinnedMeshRenderer>();
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                // Only materials that have the tint property are copied and replaced; the rest keep
                // their material.
                if (componentsInChildren[i].material.HasProperty(ShaderProperty.PrimaryTint))
                {
                    Material newMat = UnityEngine.Object.Instantiate<Material>(componentsInChildren[i].material);
                    componentsInChildren[i].material = newMat;
                    newMat.SetColor(ShaderProperty.PrimaryTint, this.mColor);
                }
            }
            return model;
        }

        /// <summary>
        /// Shared builder behind the three public create methods. The female prefab is used only
        /// when the gender is Female and one exists; otherwise the male prefab is. The head, tint
        /// and animation steps below all act on the fresh copy, not on the prefab.
        /// </summary>
        private GameObject createModel(Human.Gender gender, int headIndex, int skinColorIndex, int hairColorIndex, GameObject maleModel, GameObject femaleModel, bool uncovered)
        {
            GameObject original = ((gender == Human.Gender.Female) && (femaleModel != null)) ? femaleModel : maleModel;
            GameObject model = UnityEngine.Object.Instantiate<GameObject>(original);
            // Human roles get their Animation component and clips here, before initAnimationNames
            // reads them below; this path always filters for Location.Interior.
            if (this.hasFlag(FlagHuman))
            {
                this.addHumanAnimations(model, gender, Location.Interior);
            }
            // The count comes from the covered head set even when uncovered is true, so a role
            // with no covered heads keeps the prefab's own head.
            if (this.getHeadCount(gender) > 0)
            {
                // The prefab must contain a child named "head" with a SkinnedMeshRenderer; only
                // its mesh and material are replaced, and the child object itself stays.
                GameObject headObject = model.transform.FindChild("head").gameObject;
                SkinnedMeshRenderer headRenderer = headObject.GetComponent<SkinnedMeshRenderer>();
                // headIndex must be below the head count for this gender; unlike the color indices
                // it is not wrapped.
                GameObject head = this.getHead(gender, headIndex, uncovered);
                SkinnedMeshRenderer sourceRenderer = head.GetComponent<SkinnedMeshRenderer>();
                headRenderer.sharedMesh = sourceRenderer.sharedMesh;
                headRenderer.sharedMaterial = sourceRenderer.sharedMaterial;
                // Ethnicity is read from the covered head at the same index, even for uncovered
                // models.
                EthnicParameters ethnicParameters = this.getEthnicParameters(gender, headIndex);
                if (ethnicParameters != null)
                {
                    Material newMat = UnityEngine.Object.Instantiate<Material>(headRenderer.material);
                    headRenderer.material = newMat;
                    // Color indices wrap with modulo: skinColorIndex 5 with three skin colors
                    // picks entry 2, and the same applies to hair colors.
                    newMat.SetColor(ShaderProperty.SkinTint, ethnicParameters.SkinColors[skinColorIndex % ethnicParameters.SkinColors.Length]);
                    newMat.SetColor(ShaderProperty.HairTint, ethnicParameters.HairColors[hairColorIndex % ethnicParameters.HairColors.Length]);
                    newMat.SetColor(ShaderProperty.HatTint, this.mColor);
                }
                else
                {
                    Debug.LogWarning("Could not find ethnics parameters for " + this.getName() + ", " + gender + ", " + head.name);
                }
            }
            // Male names are cached from the first model that is not female, Gender.Unknown
            // included; later calls skip this.
            if ((gender != Human.Gender.Female) && (this.mAnimationNames == null))
            {
                this.mAnimationNames = new List<string>[EnumUtil.getLength(typeof(CharacterAnimationType))];
                this.initAnimationNames(model, this.mAnimationNames, Human.Gender.Male);
            }
            // Female names are cached only when a separate female prefab exists; otherwise female
            // characters fall back to the default list in getAnimationNames.
            if (((gender == Human.Gender.Female) && (this.mFemaleAnimationNames == null)) && (femaleModel != null))
            {
                this.mFemaleAnimationNames = new List<string>[EnumUtil.getLength(typeof(CharacterAnimationType))];
                this.initAnimationNames(model, this.mFemaleAnimationNames, Human.Gender.Female);
            }
            if (this.hasFlag(FlagGuest))
            {
                SkinnedMeshRenderer[] renderers = model.GetComponentsInChildren<SkinnedMeshRenderer>();
                for (int i = 0; i < renderers.Length; i++)
                {
                    if (renderers[i].material.HasProperty(ShaderProperty.PrimaryTint))
                    {
                        Material material = UnityEngine.Object.Instantiate<Material>(renderers[i].material);
                        renderers[i].material = material;
                        // Guest clothing colors share one combined index: head 1, skin 2 and hair
                        // 4 give 7, which with five primary colors picks entry 2; the primary and
                        // secondary arrays wrap independently.
                        int colorIndex = (headIndex + skinColorIndex) + hairColorIndex;
                        Color[] guestPrimaryColors = CharacterDefinitions.getInstance().GuestPrimaryColors;
                        Color[] guestSecondaryColors = CharacterDefinitions.getInstance().GuestSecondaryColors;
                        material.SetColor(ShaderProperty.PrimaryTint, guestPrimaryColors[colorIndex % guestPrimaryColors.Length]);
                        material.SetColor(ShaderProperty.SecondaryTint, guestSecondaryColors[colorIndex % guestSecondaryColors.Length]);
                    }
                }
            }
            model.disablePhysics();
            return model;
        }

        /// <summary>
        /// Adds an Animation component that does not auto-play and is culled by its renderers, then
        /// copies in the shared human clips that suit the location and gender. Only clips whose
        /// names start with "human_" can pass. Exterior takes astronaut clips plus generic ones,
        /// interior male takes male plus generic ones, and interior female takes female plus
        /// generic ones. For an interior model with Gender.Unknown no branch matches, so no clip is
        /// added.
        /// </summary>
        private void addHumanAnimations(GameObject model, Human.Gender gender, Location location)
        {
            Animation anim = model.AddComponent<Animation>();
            anim.playAutomatically = false;
            anim.cullingType = AnimationCullingType.BasedOnRenderers;
            foreach (AnimationClip clip in ResourceList.getInstance().PrefabHumanAnimations.GetComponent<AnimationList>().Animations)
            {
                if (clip != null)
                {
                    string name = clip.name;
                    // A name already on the component is only logged; the clip still goes through
                    // the filter below.
                    if (anim[name] != null)
                    {
                        Debug.LogWarning("Duplicated animation: " + name);
                    }
                    bool add = false;
                    if (location == Location.Exterior)
                    {
                        add = name.StartsWith("human_astronaut") || ((name.StartsWith("human_") && !name.StartsWith("human_male")) && !name.StartsWith("human_female"));
                    }
                    else if (gender == Human.Gender.Male)
                    {
                        add = name.StartsWith("human_male") || ((name.StartsWith("human_") && !name.StartsWith("human_astronaut")) && !name.StartsWith("human_female"));
                    }
                    else if (gender == Human.Gender.Female)
                    {
                        add = name.StartsWith("human_female") || ((name.StartsWith("human_") && !name.StartsWith("human_astronaut")) && !name.StartsWith("human_male"));
                    }
                    if (add)
                    {
                        anim.AddClip(clip, clip.name);
                    }
                }
            }
        }

        /// <summary>
        /// Fills one list per CharacterAnimationType value in enum order, so callers must pass an
        /// array at least as long as the enum, as they allocate it.
        /// </summary>
        protected void initAnimationNames(GameObject model, List<string>[] animationNames, Human.Gender gender)
        {
            Animation animation = model.GetComponent<Animation>();
            for (int i = 0; i < EnumUtil.getLength(typeof(CharacterAnimationType)); i++)
            {
                animationNames[i] = this.findAnimations(animation, (CharacterAnimationType)i, gender);
            }
        }

        /// <summary>
        /// Collects every clip on the Animation component for one animation type. Candidate names
        /// are prefix plus base name plus suffix, tried in a fixed order: six prefixes (generic
        /// human, gender-specific, astronaut and three bot kinds) times four suffixes (none, _01,
        /// _02, _03), 24 names in all. For Gender.Unknown the gender prefix becomes
        /// "human_unknown_". It returns null rather than an empty list when nothing matches, and
        /// logs a warning only for Idle and Walk.
        /// </summary>
        private List<string> findAnimations(Animation animation, CharacterAnimationType animationType, Human.Gender gender)
        {
            // The base name is the enum value's name passed through Util.camelCaseToLowercase.
            string baseName = Util.camelCaseToLowercase(animationType.ToString());
            string[] prefixes = new string[] { "human_", "human_" + gender.ToString().ToLower() + "_", "human_astronaut_", "bot_carrier_", "bot_constructor_", "bot_driller_" };
            string[] suffixes = new string[] { string.Empty, "_01", "_02", "_03" };
            List<string> list = null;
            for (int i = 0; i < prefixes.Length; i++)
            {
                for (int j = 0; j < suffixes.Length; j++)
                {
                    string name = (prefixes[i] + baseName) + suffixes[j];
                    if (animation[name] != null)
                    {
                        if (list == null)
                        {
                            list = new List<string>();
                        }
                        list.Add(name);
                    }
                }
            }
            if ((list == null) && ((animationType == CharacterAnimationType.Idle) || (animationType == CharacterAnimationType.Walk)))
            {
                Debug.LogWarning("Could not find animation for specialization: " + base.GetType().Name + " :" + animationType.ToString());
            }
            return list;
        }

        /// <summary>
        /// Picks a head prefab by index without a range check. The uncovered set is used only when
        /// it is requested and the male uncovered array is non-empty; otherwise the covered set is
        /// used. It returns null when the male covered array is empty, and the male array's
        /// emptiness decides this for both genders.
        /// </summary>
        private GameObject getHead(Human.Gender gender, int index, bool uncovered = false)
        {
            if (uncovered && ((this.mUncoveredHeads != null) && (this.mUncoveredHeads.Length > 0)))
            {
                if (gender == Human.Gender.Female)
                {
                    return this.mUncoveredFemaleHeads[index];
                }
                return this.mUncoveredHeads[index];
            }
            if ((this.mHeads == null) || (this.mHeads.Length <= 0))
            {
                return null;
            }
            if (gender == Human.Gender.Female)
            {
                return this.mFemaleHeads[index];
            }
            return this.mHeads[index];
        }

        /// <summary>
        /// Builds the model used outside. With an exterior prefab, every skinned material is copied
        /// and given this role's color as emission, and the exterior animation cache is filled
        /// once. Without one, the interior prefab is reused with exterior-filtered clips for human
        /// roles, and its names are cached into mAnimationNames under Gender.Unknown.
        /// </summary>
        public GameObject createModelExterior()
        {
            GameObject original;
            if (this.mModelExterior != null)
            {
                original = UnityEngine.Object.Instantiate<GameObject>(this.mModelExterior);
                if (this.hasFlag(FlagHuman))
                {
                    this.addHumanAnimations(original, Human.Gender.Unknown, Location.Exterior);
                }
                SkinnedMeshRenderer[] componentsInChildren = original.GetComponentsInChildren<SkinnedMeshRenderer>();
                for (int i = 0; i < componentsInChildren.Length; i++)
                {
                    Material material = UnityEngine.Object.Instantiate<Material>(componentsInChildren[i].material);
                    componentsInChildren[i].material = material;
                    // Unlike the tint passes, every material is recolored here without checking
                    // for the property.
                    material.SetColor(ShaderProperty.EmissionColor, this.mColor);
                }
                original.GetComponent<Rigidbody>();
                original.disablePhysics();
                if (this.mExteriorAnimationNames == null)
                {
                    this.mExteriorAnimationNames = new List<string>[EnumUtil.getLength(typeof(CharacterAnimationType))];
                    this.initAnimationNames(original, this.mExteriorAnimationNames, Human.Gender.Unknown);
                }
                return original;
            }
            original = UnityEngine.Object.Instantiate<GameObject>(this.mModel);
            if (this.hasFlag(FlagHuman))
            {
                this.addHumanAnimations(original, Human.Gender.Unknown, Location.Exterior);
            }
            if (this.mAnimationNames == null)
            {
                this.mAnimationNames = new List<string>[EnumUtil.getLength(typeof(CharacterAnimationType))];
                this.initAnimationNames(original, this.mAnimationNames, Human.Gender.Unknown);
            }
            return original;
        }

        /// <summary>
        /// A role counts as fearless if it has either the security or the aggressive flag.
        /// </summary>
        public bool isFearless()
        {
            return (this.hasFlag(FlagSecurity) || this.hasFlag(FlagAggressive));
        }

        /// <summary>
        /// Any gender other than Female, Unknown included, gets the male name.
        /// </summary>
        public string getName(Human.Gender gender = Human.Gender.Unknown)
        {
            if (gender != Human.Gender.Female)
            {
                return this.mName;
            }
            return this.mNameFemale;
        }

        public string getNamePlural()
        {
            return this.mNamePlural;
        }

        /// <summary>
        /// Returns true when any bit of flag is set, so a combined mask such as FlagSecurity |
        /// FlagAggressive (0x60) matches a role that has only one of them.
        /// </summary>
        public bool hasFlag(int flag)
        {
            return ((this.mFlags & flag) != 0);
        }

        public float getDefaultRatio()
        {
            return this.mDefaultRatio;
        }

        public Type getCharacterType()
        {
            return this.mCharacterType;
        }

        public Color getColor()
        {
            return this.mColor;
        }

        public int getValue()
        {
            return this.mValue;
        }

        public Tech getRequiredTech()
        {
            return this.mRequiredTech;
        }

        /// <summary>
        /// Prefab paths append the concrete class name, so a class Medic loads
        /// "Prefabs/Characters/PrefabHumanMedic".
        /// </summary>
        protected GameObject loadModel()
        {
            return ResourceUtil.loadPrefab("Prefabs/Characters/PrefabHuman" + base.GetType().Name);
        }

        protected GameObject loadMaleModel()
        {
            return ResourceUtil.loadPrefab("Prefabs/Characters/PrefabHumanMale" + base.GetType().Name);
        }

        protected GameObject loadFemaleModel()
        {
            return ResourceUtil.loadPrefab("Prefabs/Characters/PrefabHumanFemale" + base.GetType().Name);
        }

        protected GameObject loadModelBot()
        {
            // A bot class Driller loads "Prefabs/Characters/PrefabBotDriller".
            return ResourceUtil.loadPrefab("Prefabs/Characters/PrefabBot" + base.GetType().Name);
        }

        /// <summary>
        /// The class name goes through Util.camelCaseToLowercase after "Specializations/icon_"; the
        /// bot variant inserts "bot_" and the female variant appends "_female".
        /// </summary>
        protected Texture2D loadIcon()
        {
            return ResourceUtil.loadIconColor("Specializations/icon_" + Util.camelCaseToLowercase(base.GetType().Name));
        }

        protected Texture2D loadIconBot()
        {
            return ResourceUtil.loadIconColor("Specializations/icon_bot_" + Util.camelCaseToLowercase(base.GetType().Name));
        }

        protected Texture2D loadIconFemale()
        {
            return ResourceUtil.loadIconColor(("Specializations/icon_" + Util.camelCaseToLowercase(base.GetType().Name)) + "_female");
        }

        /// <summary>
        /// Keys use the lowercased class name: Driller tries "specialization_driller" and, if that
        /// key is absent, "specialization_bot_driller". The female name has no such fallback.
        /// </summary>
        protected string loadName()
        {
            string name = "specialization_" + base.GetType().Name.ToLower();
            if (StringList.exists(name))
            {
                return StringList.get(name);
            }
            return StringList.get("specialization_bot_" + base.GetType().Name.ToLower());
        }

        protected string loadNameFemale()
        {
            return StringList.get("specialization_" + base.GetType().Name.ToLower() + "_female");
        }

        /// <summary>
        /// The plural follows the same colonist-then-bot key order, with a "_plural" suffix.
        /// </summary>
        protected string loadNamePlural()
        {
            string name = "specialization_" + base.GetType().Name.ToLower() + "_plural";
            if (StringList.exists(name))
            {
                return StringList.get(name);
            }
            return StringList.get("specialization_bot_" + base.GetType().Name.ToLower() + "_plural");
        }

        /// <summary>
        /// Returns 0 while the heads are unassigned; any gender but Female reads the male set.
        /// </summary>
        public int getHeadCount(Human.Gender gender)
        {
            if (gender == Human.Gender.Female)
            {
                return ((this.mFemaleHeads != null) ? this.mFemaleHeads.Length : 0);
            }
            return ((this.mHeads != null) ? this.mHeads.Length : 0);
        }

        public float getSpeedFactor()
        {
            return this.mSpeedFactor;
        }

        /// <summary>
        /// The exterior list wins when it exists, then the female list for female characters, then
        /// the default list. The default list is filled only when a model is built, so one must
        /// have been built first; the returned list may be null for animation types with no clips.
        /// </summary>
        public List<string> getAnimationNames(CharacterAnimationType animationType, Location location, Human.Gender gender)
        {
            if ((location == Location.Exterior) && (this.mExteriorAnimationNames != null))
            {
                return this.mExteriorAnimationNames[(int)animationType];
            }
            if ((gender == Human.Gender.Female) && (this.mFemaleAnimationNames != null))
            {
                return this.mFemaleAnimationNames[(int)animationType];
            }
            return this.mAnimationNames[(int)animationType];
        }

        /// <summary>
        /// Maps the covered head's tag (HeadWhite, HeadBlack or HeadAsian) to the parameters for
        /// that gender from CharacterDefinitions. Returns null when the role has no heads or the
        /// tag matches none of the three.
        /// </summary>
        public EthnicParameters getEthnicParameters(Human.Gender gender, int headIndex)
        {
            GameObject head = this.getHead(gender, headIndex, false);
            if (head != null)
            {
                CharacterDefinitions instance = CharacterDefinitions.getInstance();
                if (gender == Human.Gender.Female)
                {
                    if (head.CompareTag("HeadWhite"))
                    {
                        return instance.WhiteFemale;
                    }
                    if (head.CompareTag("HeadBlack"))
                    {
                        return instance.BlackFemale;
                    }
                    if (head.CompareTag("HeadAsian"))
                    {
                        return instance.AsianFemale;
                    }
                }
                else
                {
                    if (head.CompareTag("HeadWhite"))
                    {
                        return instance.WhiteMale;
                    }
                    if (head.CompareTag("HeadBlack"))
                    {
                        return instance.BlackMale;
                    }
                    if (head.CompareTag("HeadAsian"))
                    {
                        return instance.AsianMale;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Copies common, then specific, into a new array; specific may be null but common may not.
        /// For example, 4 shared and 2 specific heads give 6, with indices 4 and 5 being the
        /// specific ones.
        /// </summary>
        private GameObject[] getHeadsArray(GameObject[] common, GameObject[] specific)
        {
            int specificCount = (specific == null) ? 0 : specific.Length;
            GameObject[] heads = new GameObject[common.Length + specificCount];
            for (int i = 0; i < common.Length; i++)
            {
                heads[i] = common[i];
            }
            if (specific != null)
            {
                for (int j = 0; j < specific.Length; j++)
                {
                    heads[j + common.Length] = specific[j];
                }
            }
            return heads;
        }

        /// <summary>
        /// Until this runs the head arrays are null, getHeadCount returns 0, and models keep their
        /// prefab head.
        /// </summary>
        protected void addHeads(SpecializationParameters specializationParameters)
        {
            CharacterDefinitions characterDefinitions = CharacterDefinitions.getInstance();
            this.mHeads = this.getHeadsArray(characterDefinitions.MaleHeads, specializationParameters.MaleHeads);
            this.mFemaleHeads = this.getHeadsArray(characterDefinitions.FemaleHeads, specializationParameters.FemaleHeads);
            this.mUncoveredHeads = this.getHeadsArray(characterDefinitions.MaleHeads, specializationParameters.UncoveredMaleHeads);
            this.mUncoveredFemaleHeads = this.getHeadsArray(characterDefinitions.FemaleHeads, specializationParameters.UncoveredFemaleHeads);
        }

        public float getIntegrityFactor()
        {
            return this.mIntegrityFactor;
        }
    }
}
