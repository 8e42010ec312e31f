using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Planetbase
{
	/// <summary>
	/// A colonist, visitor, intruder or bot. Each update it steps the interactions it performs,
	/// otherwise walks the path to its target, otherwise asks its specialization's AI for the next
	/// instruction. Every living or dead character is kept in mCharacters until destroyed.
	/// </summary>
	public abstract class Character : Selectable
	{
		[System.Flags]
		public enum Flags
		{
			CanBuild = 1,
			Protected = 2
		}

		/// <summary>
		/// What the character is doing; getState returns one of these.
		/// </summary>
		public static class State
		{
			public const int Idle = 0;
			public const int Walking = 1;
			public const int Interacting = 2;
			public const int Sleeping = 3;
			public const int Ko = 4;
			public const int Dead = 5;
		}

		protected static List<Character> mCharacters = new List<Character>();

		protected Specialization mSpecialization;
		protected string mName;
		protected Location mLocation;
		protected GameObject mModel;
		protected int mState = State.Idle;
		protected Flags mFlags;
		protected CharacterStatus mStatusFlags;
		protected Indicator[] mIndicators = new Indicator[(int)CharacterIndicator.Count];
		/// <summary>
		/// The indicator that fitness is judged by and that restoring refills: Health or Condition.
		/// </summary>
		protected CharacterIndicator mVitalIndicator;
		protected float mWalkingSpeed;

		private Target mTarget;
		private NavigationPath mPath;
		private Resource mLoadedResource;
		private float mWanderTime;
		private List<Cooldown> mUsageCooldowns = new List<Cooldown>();
		private CharacterAnimation mAnimation;
		private WrapMode mWrapMode;
		private Interaction mAnimatedInteraction;
		private GameObject mProp;
		private CharacterProp mPropType = CharacterProp.Count;

		/// <summary>
		/// Builds a character of the specialization's character type.
		/// </summary>
		public static Character create(Specialization specialization, Vector3 position, Location location)
		{
			Character character = (Character)Activator.CreateInstance(specialization.getCharacterType());
			character.init(specialization, position, location);
			return character;
		}

		public static Character findNearestCharacter(Character character)
		{
			return findNearestCharacter(character, character.getPosition());
		}

		/// <summary>
		/// The living character other than the given one that is closest to position, or null.
		/// </summary>
		public static Character findNearestCharacter(Character character, Vector3 position)
		{
			float minDistanceSqr = float.MaxValue;
			Character nearest = null;
			foreach (Character other in mCharacters)
			{
				if (other != character && !other.isDead())
				{
					float distanceSqr = (other.getPosition() - position).sqrMagnitude;
					if (distanceSqr < minDistanceSqr)
					{
						minDistanceSqr = distanceSqr;
						nearest = other;
					}
				}
			}
			return nearest;
		}

		/// <summary>
		/// Every character, dead ones included; the list itself, so iterate a copy to change it.
		/// </summary>
		public static List<Character> getCharacters()
		{
			return mCharacters;
		}

		public static int getCountOfSpecialization(Specialization specialization)
		{
			int count = 0;
			foreach (Character character in mCharacters)
			{
				if (!character.isDead() && character.mSpecialization == specialization)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Living characters of type T, including subclasses.
		/// </summary>
		public static int getCountOfType<T>() where T : Character
		{
			int count = 0;
			foreach (Character character in mCharacters)
			{
				if (!character.isDead() && character is T)
				{
					count++;
				}
			}
			return count;
		}

		public static int getHumanCount()
		{
			return getCountOfType<Human>();
		}

		public static void updateAll(float timeStep)
		{
			foreach (Character character in mCharacters.ToArray())
			{
				character.update(timeStep);
			}
		}

		public static void destroyAll()
		{
			foreach (Character character in mCharacters.ToArray())
			{
				character.destroy();
			}
		}

		public static void serializeAll(XmlNode parent, string name)
		{
			XmlNode node = Serialization.createNode(parent, name);
			foreach (Character character in mCharacters)
			{
				if (!character.isDead())
				{
					character.serialize(node, "character");
				}
			}
		}

		/// <summary>
		/// The place of the character among those serializeAll writes, -1 for a dead one.
		/// </summary>
		public static int getSerializedIndex(Character character)
		{
			return mCharacters.FindAll(other => !other.isDead()).IndexOf(character);
		}

		/// <summary>
		/// Each child node names its character class, which is created and then read. Read into an
		/// empty list, so the characters keep their saved places; their interactions start once
		/// all of them are there.
		/// </summary>
		public static void deserializeAll(XmlNode node)
		{
			foreach (XmlNode characterNode in node.ChildNodes)
			{
				Type type = Type.GetType(typeof(Character).Namespace + "." + Serialization.deserializeType(characterNode));
				Character character = (Character)Activator.CreateInstance(type);
				character.deserialize(characterNode);
			}
			for (int i = 0; i < node.ChildNodes.Count; ++i)
			{
				foreach (XmlNode interactionNode in node.ChildNodes[i]["interactions"].ChildNodes)
				{
					Interaction.deserialize(mCharacters[i], interactionNode);
				}
			}
		}

		public virtual void init(Specialization specialization, Vector3 position, Location location)
		{
			setup(specialization, position, location);
		}

		protected void setup(Specialization specialization, Vector3 position, Location location)
		{
			mSpecialization = specialization;
			mLocation = location;
			if (specialization.hasFlag(Specialization.FlagBuilder))
			{
				mFlags |= Flags.CanBuild;
			}
			mModel = createClickableModel();
			mModel.transform.position = position;
			mCharacters.Add(this);
			playIdleAnimation();
		}

		/// <summary>
		/// Starts an indicator full, named and iconed after it.
		/// </summary>
		protected void addIndicator(CharacterIndicator indicator, Texture2D icon, IndicatorType type = IndicatorType.Normal)
		{
			mIndicators[(int)indicator] = new Indicator(StringList.get(indicator.ToString().ToLower()), icon, type, 1f, 1f);
		}

		/// <summary>
		/// Blank art has no collider: a box of a person's size lets a click find the character,
		/// whose name the model takes.
		/// </summary>
		private GameObject createClickableModel()
		{
			GameObject model = createModel();
			model.name = mName;
			BoxCollider collider = model.AddComponent<BoxCollider>();
			collider.center = new Vector3(0f, 1f, 0f);
			collider.size = new Vector3(1f, 2f, 1f);
			return model;
		}

		protected virtual GameObject createModel()
		{
			if (mLocation == Location.Exterior)
			{
				return mSpecialization.createModelExterior();
			}
			return mSpecialization.createModel();
		}

		public virtual void update(float timeStep)
		{
			if (isDead())
			{
				return;
			}

			updateIndicators(timeStep);
			if (isDead() || isKo())
			{
				return;
			}

			mWanderTime += timeStep;
			for (int i = mUsageCooldowns.Count - 1; i >= 0; --i)
			{
				mUsageCooldowns[i].setTime(mUsageCooldowns[i].getTime() - timeStep);
				if (mUsageCooldowns[i].getTime() <= 0f)
				{
					mUsageCooldowns.RemoveAt(i);
				}
			}
			if (anyInteractions())
			{
				mState = State.Interacting;
				updateInteractions(timeStep);
				// The target was served by the interaction, so the AI chooses afresh.
				if (!anyInteractions())
				{
					setIdle();
				}
			}
			else if (mState == State.Interacting)
			{
				setIdle();
			}
			else if (mState == State.Walking)
			{
				updateWalking(timeStep);
			}
			else
			{
				BaseAi ai = mSpecialization.getAi();
				if (ai != null)
				{
					ai.update(this);
				}
			}
		}

		/// <summary>
		/// Indicators change with time here; subclasses decide which, how fast and what running
		/// out means.
		/// </summary>
		protected virtual void updateIndicators(float timeStep)
		{
		}

		/// <summary>
		/// Only interactions this character performs are stepped; one it merely takes part in is
		/// stepped by its performer. The first interaction gives the animation.
		/// </summary>
		private void updateInteractions(float timeStep)
		{
			Interaction first = getFirstInteraction();
			if (first != mAnimatedInteraction)
			{
				mAnimatedInteraction = first;
				List<CharacterAnimation> animations = first.getCharacterAnimations(this);
				if (animations != null && animations.Count > 0)
				{
					playAnimation(animations[Random.Range(0, animations.Count)], WrapMode.Loop);
				}
			}

			foreach (Interaction interaction in mInteractions.ToArray())
			{
				if (interaction.getCharacter() == this && interaction.update(timeStep))
				{
					interaction.destroy();
				}
			}
		}

		private void cancelInteractions()
		{
			foreach (Interaction interaction in mInteractions.ToArray())
			{
				interaction.destroy();
			}
			mAnimatedInteraction = null;
		}

		/// <summary>
		/// Follows the path node by node, then goes straight to the target and stops within its
		/// radius, outside at SandstormSpeedFactor of the speed during a sandstorm. A path still being
		/// computed is waited for; a blocked one gives up the target, and so does a partial one once
		/// its end is reached.
		/// </summary>
		private void updateWalking(float timeStep)
		{
			if (mPath != null && mPath.getStatus() == NavigationPath.Status.Processing)
			{
				return;
			}
			if (mPath != null && mPath.getStatus() == NavigationPath.Status.Blocked)
			{
				setIdle();
				return;
			}

			bool lastLeg = mPath == null || !mPath.anyNodes();
			// A partial path ends at the node nearest the target, which cannot be reached.
			if (lastLeg && mPath != null && mPath.isPartial())
			{
				setIdle();
				return;
			}
			Vector3 goal = lastLeg ? mTarget.getPosition() : mPath.getFirstNode().getPosition();
			float stopDistance = lastLeg ? mTarget.getRadius() : 0f;
			float step = mWalkingSpeed * mSpecialization.getSpeedFactor() * timeStep;
			if (mLocation == Location.Exterior && Singleton<SandstormManager>.getInstance().isSandstormInProgress())
			{
				step *= GameplayConstants.SandstormSpeedFactor;
			}
			Vector3 toGoal = goal - getPosition();
			float distance = toGoal.magnitude;
			if (distance > stopDistance + step)
			{
				lookAt(goal);
				setPosition(getPosition() + toGoal * (step / distance));
			}
			else if (!lastLeg)
			{
				setPosition(goal);
				mPath.popNode();
			}
			else
			{
				if (stopDistance <= 0f)
				{
					setPosition(goal);
				}
				if (mTarget.hasRotation())
				{
					mModel.transform.rotation = mTarget.getRotation();
				}
				// The target is kept: the AI's target rules act on it next.
				mPath = null;
				mState = State.Idle;
				playIdleAnimation();
			}
		}

		/// <summary>
		/// Walks to the target through the navigation graph of the character's location. Returns
		/// false, and leaves the character idle, when no path exists.
		/// </summary>
		public bool startWalking(Target target)
		{
			mTarget = target;
			mPath = NavigationGraph.getInstance(mLocation).calculatePath(this, getPosition(), target.getPosition(), 0);
			if (mPath != null && mPath.getStatus() == NavigationPath.Status.Blocked)
			{
				setIdle();
				return false;
			}
			mState = State.Walking;
			playWalkAnimation();
			return true;
		}

		public bool startWalking(Vector3 position, Location location)
		{
			return startWalking(new Target(position, location));
		}

		public void setIdle()
		{
			setIdle(null, CharacterAnimation.PlayMode.CrossFade);
		}

		/// <summary>
		/// Drops target and path. A null animation plays the idle one.
		/// </summary>
		public void setIdle(CharacterAnimation animation, CharacterAnimation.PlayMode playMode)
		{
			mTarget = null;
			mPath = null;
			if (!isDead() && !isKo())
			{
				mState = State.Idle;
			}
			playAnimation(animation != null ? animation : new CharacterAnimation(CharacterAnimationType.Idle), WrapMode.Loop, playMode);
		}

		/// <summary>
		/// A knocked-out character stops whatever it was doing until it comes round.
		/// </summary>
		protected void setKo(bool ko)
		{
			if (ko && !isKo())
			{
				cancelInteractions();
				setIdle();
				mState = State.Ko;
			}
			else if (!ko && isKo())
			{
				mState = State.Idle;
				playIdleAnimation();
			}
		}

		protected virtual void die()
		{
			cancelInteractions();
			if (isLoaded())
			{
				unloadResource(Resource.State.Idle);
			}
			setIdle();
			mState = State.Dead;
		}

		public virtual void destroy()
		{
			cancelInteractions();
			if (isLoaded())
			{
				unloadResource(Resource.State.Idle);
			}
			mCharacters.Remove(this);
			if (Selection.getSelected() == this)
			{
				Selection.setSelected(null);
			}
			UnityEngine.Object.Destroy(mModel);
			mModel = null;
		}

		public virtual void onReturnToShip()
		{
			destroy();
		}

		public void playAnimation(CharacterAnimation animation, WrapMode wrapMode)
		{
			playAnimation(animation, wrapMode, CharacterAnimation.PlayMode.CrossFade);
		}

		/// <summary>
		/// Plays one of the specialization's clips for the animation type, picked at random, and
		/// holds the animation's prop (or the gun when armed).
		/// </summary>
		private void playAnimation(CharacterAnimation animation, WrapMode wrapMode, CharacterAnimation.PlayMode playMode)
		{
			mAnimation = animation;
			mWrapMode = wrapMode;
			updateProp(animation.getProps());

			Animation modelAnimation = mModel.GetComponent<Animation>();
			List<string> names = mSpecialization.getAnimationNames(animation.getAnimationType(), mLocation, getGender());
			if (modelAnimation == null || names == null || names.Count == 0)
			{
				return;
			}
			string name = names[Random.Range(0, names.Count)];
			AnimationState state = modelAnimation[name];
			state.wrapMode = wrapMode;
			state.speed = animation.getSpeed();
			if (playMode == CharacterAnimation.PlayMode.Immediate)
			{
				modelAnimation.Play(name);
			}
			else
			{
				modelAnimation.CrossFade(name);
			}
		}

		public void playIdleAnimation()
		{
			playAnimation(new CharacterAnimation(CharacterAnimationType.Idle), WrapMode.Loop);
		}

		public void playWalkAnimation()
		{
			playAnimation(new CharacterAnimation(CharacterAnimationType.Walk), WrapMode.Loop);
		}

		/// <summary>
		/// The last prop slot in use wins; with none, an armed character holds its gun.
		/// </summary>
		private void updateProp(CharacterProp[] props)
		{
			CharacterProp propType = CharacterProp.Count;
			if (props != null)
			{
				foreach (CharacterProp prop in props)
				{
					if (prop != CharacterProp.Count)
					{
						propType = prop;
					}
				}
			}
			if (propType == CharacterProp.Count && hasStatusFlag(CharacterStatus.Armed))
			{
				propType = CharacterProp.Gun;
			}
			if (propType == mPropType)
			{
				return;
			}

			if (mProp != null)
			{
				UnityEngine.Object.Destroy(mProp);
				mProp = null;
			}
			mPropType = propType;
			if (propType != CharacterProp.Count)
			{
				mProp = CharacterPropManager.getInstance().createProp(propType);
				attach(mProp);
			}
		}

		/// <summary>
		/// Puts an object in the character's hands: at the anchor point, else at the model root.
		/// </summary>
		private void attach(GameObject gameObject)
		{
			Transform anchorPoint = getAnchorPoint();
			gameObject.transform.SetParent(anchorPoint != null ? anchorPoint : mModel.transform, false);
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.identity;
		}

		public GameObject getProp()
		{
			return mProp;
		}

		public void setArmed(bool armed)
		{
			if (armed)
			{
				mStatusFlags |= CharacterStatus.Armed;
			}
			else
			{
				mStatusFlags &= ~CharacterStatus.Armed;
			}
			updateProp(mAnimation != null ? mAnimation.getProps() : null);
		}

		public Transform getAnchorPoint()
		{
			GameObject anchorPoint = mModel.findTaggedObject("AnchorPoint");
			return anchorPoint != null ? anchorPoint.transform : null;
		}

		public Transform getParticlePoint()
		{
			GameObject particlePoint = mModel.findTaggedObject("ParticlePoint");
			return particlePoint != null ? particlePoint.transform : null;
		}

		/// <summary>
		/// Swaps between the interior and the exterior model, keeping place, facing, load and
		/// animation.
		/// </summary>
		public void switchLocation()
		{
			mLocation = (mLocation == Location.Interior) ? Location.Exterior : Location.Interior;
			Vector3 position = getPosition();
			Quaternion rotation = getRotation();
			if (mLoadedResource != null)
			{
				mLoadedResource.detach();
			}
			UnityEngine.Object.Destroy(mModel);
			mProp = null;
			mPropType = CharacterProp.Count;

			mModel = createClickableModel();
			mModel.transform.position = position;
			mModel.transform.rotation = rotation;
			if (mLoadedResource != null)
			{
				// A carried resource goes where its carrier goes.
				mLoadedResource.setLocation(mLocation);
				attach(mLoadedResource.getGameObject());
			}
			if (mAnimation != null)
			{
				playAnimation(mAnimation, mWrapMode, CharacterAnimation.PlayMode.Immediate);
			}
		}

		// Carried resource

		/// <summary>
		/// The resource is marked Loaded and held at the anchor point.
		/// </summary>
		public void loadResource(Resource resource)
		{
			mLoadedResource = resource;
			resource.setState(Resource.State.Loaded);
			attach(resource.getGameObject());
		}

		/// <summary>
		/// Puts the resource down 0.75 units to the character's right, in the given state.
		/// </summary>
		public void unloadResource(Resource.State state)
		{
			Resource resource = takeResource();
			resource.setPosition(getPosition() + getTransform().right * 0.75f);
			resource.setRotation(getRotation());
			resource.drop(state);
		}

		public void embedResource(ConstructionComponent component, Resource.State state)
		{
			Resource resource = takeResource();
			resource.setState(state);
			component.embedResource(resource);
		}

		/// <summary>
		/// A storage module keeps resources on its floor: the load is put down there, Stored.
		/// </summary>
		public void storeResource(Module module)
		{
			unloadResource(Resource.State.Stored);
		}

		public void destroyResource()
		{
			if (mLoadedResource != null)
			{
				mLoadedResource.destroy();
				mLoadedResource = null;
			}
		}

		private Resource takeResource()
		{
			Resource resource = mLoadedResource;
			mLoadedResource = null;
			resource.detach();
			return resource;
		}

		public Resource getLoadedResource()
		{
			return mLoadedResource;
		}

		public bool isLoaded()
		{
			return mLoadedResource != null;
		}

		public bool isCarrying(ResourceType resourceType)
		{
			return mLoadedResource != null && mLoadedResource.getResourceType() == resourceType;
		}

		// Indicators

		/// <summary>
		/// One entry per CharacterIndicator, null for those this character lacks.
		/// </summary>
		public List<Indicator> getIndicators()
		{
			return new List<Indicator>(mIndicators);
		}

		private Indicator getIndicator(CharacterIndicator indicator)
		{
			return mIndicators[(int)indicator];
		}

		/// <summary>
		/// True when the indicator ran out. Indicators this character lacks are left alone.
		/// </summary>
		public bool decayIndicator(CharacterIndicator indicator, float amount)
		{
			Indicator characterIndicator = getIndicator(indicator);
			return characterIndicator != null && characterIndicator.decrease(amount);
		}

		/// <summary>
		/// True when the indicator is full, or when this character lacks it.
		/// </summary>
		public bool restoreStatus(CharacterIndicator indicator, float amount)
		{
			Indicator characterIndicator = getIndicator(indicator);
			return characterIndicator == null || characterIndicator.increase(amount);
		}

		public bool isStatusSuboptimal(CharacterIndicator indicator)
		{
			return isIndicatorLessOrEqual(indicator, IndicatorLevel.Suboptimal);
		}

		public bool isStatusMaxedOut(CharacterIndicator indicator)
		{
			Indicator characterIndicator = getIndicator(indicator);
			return characterIndicator == null || characterIndicator.isMaxedOut();
		}

		public bool isIndicatorLow(CharacterIndicator indicator)
		{
			Indicator characterIndicator = getIndicator(indicator);
			return characterIndicator != null && characterIndicator.isLow();
		}

		public bool isIndicatorLessOrEqual(CharacterIndicator indicator, IndicatorLevel level)
		{
			Indicator characterIndicator = getIndicator(indicator);
			return characterIndicator != null && characterIndicator.isLessOrEquals(level);
		}

		public virtual bool isFitForWork()
		{
			return !isDead() && !isKo() && !isIndicatorLow(mVitalIndicator);
		}

		/// <summary>
		/// Looser than isFitForWork: only a very low vital indicator rules critical work out.
		/// </summary>
		public bool isFitForCriticalWork()
		{
			return !isDead() && !isKo() && !getIndicator(mVitalIndicator).isVeryLow();
		}

		public bool needsRestoring()
		{
			return !isDead() && isStatusSuboptimal(mVitalIndicator);
		}

		/// <summary>
		/// Refills the vital indicator; true once it is full.
		/// </summary>
		public bool restore(float amount)
		{
			return restoreStatus(mVitalIndicator, amount);
		}

		public abstract Specialization getRestorerSpecialization();

		public virtual ConditionType getCondition()
		{
			return null;
		}

		/// <summary>
		/// Only humans suffer conditions.
		/// </summary>
		public virtual void setCondition(ConditionType condition)
		{
		}

		/// <summary>
		/// Only humans keep track of their meals.
		/// </summary>
		public virtual void onMealEaten(ResourceSubtype subtype)
		{
		}

		public virtual Human.Gender getGender()
		{
			return Human.Gender.Unknown;
		}

		/// <summary>
		/// The time left before the character may use a component of this type again.
		/// </summary>
		public float getUsageCooldown(ComponentType componentType)
		{
			foreach (Cooldown cooldown in mUsageCooldowns)
			{
				if (cooldown.getObject() == componentType)
				{
					return cooldown.getTime();
				}
			}
			return 0f;
		}

		public void startUsageCooldown(ComponentType componentType)
		{
			if (componentType.getUsageCooldown() > 0f)
			{
				mUsageCooldowns.Add(new Cooldown(componentType, componentType.getUsageCooldown()));
			}
		}

		public float getWorkSpeed()
		{
			return mSpecialization.getSpeedFactor();
		}

		// Flags and state

		public bool hasFlag(Flags flag)
		{
			return (mFlags & flag) != 0;
		}

		public bool hasStatusFlag(CharacterStatus status)
		{
			return (mStatusFlags & status) != 0;
		}

		/// <summary>
		/// Aggressive characters and everyone else are enemies of each other.
		/// </summary>
		public bool isEnemy(Character character)
		{
			return mSpecialization.hasFlag(Specialization.FlagAggressive) != character.getSpecialization().hasFlag(Specialization.FlagAggressive);
		}

		public int getState()
		{
			return mState;
		}

		public bool isDead()
		{
			return mState == State.Dead;
		}

		public bool isKo()
		{
			return mState == State.Ko;
		}

		public bool isSelected()
		{
			return Selection.getSelected() == this;
		}

		public bool isWanderTime()
		{
			return mWanderTime > GameplayConstants.WanderTime;
		}

		public void resetWanderTime()
		{
			mWanderTime = 0f;
		}

		public Specialization getSpecialization()
		{
			return mSpecialization;
		}

		public Location getLocation()
		{
			return mLocation;
		}

		// Target

		public Target getTarget()
		{
			return mTarget;
		}

		public Vector3 getTargetPosition()
		{
			return mTarget.getPosition();
		}

		public Selectable getTargetSelectable()
		{
			return mTarget != null ? mTarget.getSelectable() : null;
		}

		public Buildable getTargetBuildable()
		{
			return getTargetSelectable() as Buildable;
		}

		public ConstructionComponent getTargetComponent()
		{
			return getTargetSelectable() as ConstructionComponent;
		}

		public Construction getTargetConstruction()
		{
			return getTargetSelectable() as Construction;
		}

		public Character getTargetCharacter()
		{
			return getTargetSelectable() as Character;
		}

		public Resource getTargetResource()
		{
			return mTarget != null ? mTarget.getResource() : null;
		}

		// Placement

		public override string getName()
		{
			return mName;
		}

		public override Texture2D getIcon()
		{
			return mSpecialization.getIcon();
		}

		public override Vector3 getPosition()
		{
			return mModel.transform.position;
		}

		public void setPosition(Vector3 position)
		{
			mModel.transform.position = position;
		}

		public Quaternion getRotation()
		{
			return mModel.transform.rotation;
		}

		public Vector3 getDirection()
		{
			return mModel.transform.forward;
		}

		public void setDirection(Vector3 direction)
		{
			mModel.transform.forward = direction;
		}

		/// <summary>
		/// Turns to face the position, staying upright.
		/// </summary>
		public void lookAt(Vector3 position)
		{
			Vector3 direction = position - getPosition();
			direction.y = 0f;
			if (direction.sqrMagnitude > 0f)
			{
				setDirection(direction.normalized);
			}
		}

		public override Transform getTransform()
		{
			return mModel.transform;
		}

		public override bool isDestroyed()
		{
			return mModel == null;
		}

		public override bool isCloseCameraAvailable()
		{
			return true;
		}

		public void playSound(SoundDefinition sound)
		{
			Singleton<AudioPlayer>.getInstance().play(sound);
		}

		public void playFleeSound()
		{
			playSound(SoundList.getInstance().CharacterFlee);
		}

		// Serialize/Deserialize

		public virtual void serialize(XmlNode parent, string name)
		{
			XmlNode node = Serialization.createNode(parent, name, GetType().Name);
			Serialization.serializeString(node, "specialization", mSpecialization.GetType().Name);
			Serialization.serializeString(node, "name", mName);
			Serialization.serializeInt(node, "location", (int)mLocation);
			Serialization.serializeVector3(node, "position", getPosition());
			Serialization.serializeQuaternion(node, "orientation", getRotation());
			Serialization.serializeInt(node, "flags", (int)mFlags);
			Serialization.serializeBool(node, "armed", hasStatusFlag(CharacterStatus.Armed));
			for (int i = 0; i < mIndicators.Length; ++i)
			{
				if (mIndicators[i] != null)
				{
					Serialization.serializeFloat(node, ((CharacterIndicator)i).ToString().ToLower(), mIndicators[i].getValue());
				}
			}
			Serialization.serializeInt(node, "loaded-resource", Resource.getSerializedIndex(mLoadedResource));
			XmlNode interactionsNode = Serialization.createNode(node, "interactions");
			foreach (Interaction interaction in mInteractions)
			{
				if (interaction.getCharacter() == this)
				{
					interaction.serialize(interactionsNode);
				}
			}
		}

		/// <summary>
		/// Subclasses read their own fields before calling this, since the model is built here.
		/// </summary>
		public virtual void deserialize(XmlNode node)
		{
			Specialization specialization = TypeList<Specialization, SpecializationList>.find(Serialization.deserializeString(node["specialization"]));
			mName = Serialization.deserializeString(node["name"]);
			setup(specialization, Serialization.deserializeVector3(node["position"]), (Location)Serialization.deserializeInt(node["location"]));
			mModel.transform.rotation = Serialization.deserializeQuaternion(node["orientation"]);
			mFlags = (Flags)Serialization.deserializeInt(node["flags"]);
			setArmed(Serialization.deserializeBool(node["armed"]));
			for (int i = 0; i < mIndicators.Length; ++i)
			{
				XmlElement indicatorNode = node[((CharacterIndicator)i).ToString().ToLower()];
				if (mIndicators[i] != null && indicatorNode != null)
				{
					mIndicators[i].setValue(Serialization.deserializeFloat(indicatorNode));
				}
			}
			int loadedResource = Serialization.deserializeInt(node["loaded-resource"]);
			if (loadedResource >= 0)
			{
				loadResource(Resource.getDeserialized(loadedResource));
			}
		}
	}
}
