using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// A person: needs food, water, sleep and, outside, the oxygen in the suit. Running out of
	/// oxygen, food or water knocks a human out, and a knocked-out human loses health; a human
	/// whose health runs out dies.
	/// Humans can suffer a medical condition and own components such as beds.
	/// </summary>
	public class Human : Character
	{
		public enum Gender
		{
			Unknown,
			Male,
			Female
		}

		/// <summary>
		/// Where a fight is going on, set by the last fight to start.
		/// </summary>
		private static Vector3 mIdleCenter;
		private static float mIdleRadius;

		private const float SignSize = 1.0f;
		private const float SignYOffset = 2.5f;

		protected Gender mGender;
		protected int mHeadIndex;
		protected int mSkinColorIndex;
		protected int mHairColorIndex;
		private ConditionType mCondition;
		private GameObject mConditionSign;
		private ConditionType mConditionSignType;
		private float mConditionTime;
		private int mBasicMealCount;
		private List<ConstructionComponent> mOwnedComponents = new List<ConstructionComponent>();

		public Human()
		{
			mVitalIndicator = CharacterIndicator.Health;
			mWalkingSpeed = GameplayConstants.HumanWalkingSpeed;
			addIndicator(CharacterIndicator.Health, ResourceList.StaticIcons.Health);
			addIndicator(CharacterIndicator.Nutrition, ResourceList.StaticIcons.Food);
			addIndicator(CharacterIndicator.Hydration, ResourceList.StaticIcons.Water);
			addIndicator(CharacterIndicator.Oxygen, ResourceList.StaticIcons.Oxygen);
			addIndicator(CharacterIndicator.Sleep, ResourceList.StaticIcons.Sleep);
			addIndicator(CharacterIndicator.Morale, ResourceList.StaticIcons.Morale);
		}

		/// <summary>
		/// Gender, head and colours are picked at random from what the specialization offers; the
		/// name comes from the name lists, with "Dr." for medics.
		/// </summary>
		public override void init(Specialization specialization, Vector3 position, Location location)
		{
			mGender = Random.Range(0, 2) == 0 ? Gender.Male : Gender.Female;
			int headCount = specialization.getHeadCount(mGender);
			mHeadIndex = headCount > 0 ? Random.Range(0, headCount) : 0;
			EthnicParameters ethnicParameters = specialization.getEthnicParameters(mGender, mHeadIndex);
			if (ethnicParameters != null)
			{
				mSkinColorIndex = Random.Range(0, ethnicParameters.SkinColors.Length);
				mHairColorIndex = Random.Range(0, ethnicParameters.HairColors.Length);
			}
			mName = NameGenerator.getInstance().generate(mGender, specialization is Medic);
			base.init(specialization, position, location);
		}

		protected override GameObject createModel()
		{
			if (mLocation == Location.Exterior)
			{
				return mSpecialization.createModelExterior();
			}
			return mSpecialization.createModel(mGender, mHeadIndex, mSkinColorIndex, mHairColorIndex);
		}

		/// <summary>
		/// Needs wear off over their GameplayConstants times; suit oxygen is used up outside and
		/// refilled inside where there is air (used up where there is none). A sandstorm or a solar
		/// flare wears down the health of those outside. Carrying and work, but not what restores a
		/// need (eating the carried meal), wear morale down. A condition wears health down until
		/// healing fills health up, which ends it, and a contagious one spreads; without one, and
		/// out of any storm, health comes back by itself.
		/// </summary>
		protected override void updateIndicators(float timeStep)
		{
			decayIndicator(CharacterIndicator.Nutrition, timeStep / GameplayConstants.NutritionDecayTime);
			decayIndicator(CharacterIndicator.Hydration, timeStep / GameplayConstants.HydrationDecayTime);
			decayIndicator(CharacterIndicator.Sleep, timeStep / GameplayConstants.SleepDecayTime);
			bool stormHurt = false;
			if (mLocation == Location.Exterior)
			{
				decayIndicator(CharacterIndicator.Oxygen, timeStep / GameplayConstants.HumanOxygenExteriorDecayTime);
				if (Singleton<SandstormManager>.getInstance().isSandstormInProgress())
				{
					decayIndicator(CharacterIndicator.Health, timeStep / GameplayConstants.SandstormHealthDecayTime);
					stormHurt = true;
				}
				if (Singleton<SolarFlareManager>.getInstance().isSolarFlareInProgress())
				{
					decayIndicator(CharacterIndicator.Health, timeStep / GameplayConstants.SolarFlareHealthDecayTime);
					stormHurt = true;
				}
			}
			else if (isInAir())
			{
				restoreStatus(CharacterIndicator.Oxygen, timeStep / GameplayConstants.HumanOxygenInteriorRestoreTime);
			}
			else
			{
				decayIndicator(CharacterIndicator.Oxygen, timeStep / GameplayConstants.HumanOxygenInteriorDecayTime);
			}
			Interaction interaction = getFirstInteraction();
			bool restoring = interaction != null && interaction.isRestoreStatusInteraction();
			if (isLoaded() && !restoring)
			{
				decayIndicator(CharacterIndicator.Morale, timeStep / GameplayConstants.CarryMoraleDecayTime);
			}
			if (interaction != null && interaction.getCharacter() == this && !restoring)
			{
				decayIndicator(CharacterIndicator.Morale, timeStep / GameplayConstants.WorkMoraleDecayTime);
			}

			if (mCondition != null)
			{
				mConditionTime += timeStep;
				bool recovered = mCondition.hasFlag(ConditionType.FlagRecoverWhenHealthy) && isStatusMaxedOut(CharacterIndicator.Health);
				bool expired = mCondition.getMaxTime() > 0f && mConditionTime > mCondition.getMaxTime();
				if (recovered || expired)
				{
					mCondition = null;
				}
				else if (mCondition.getHealthDecayTime() > 0f)
				{
					decayIndicator(CharacterIndicator.Health, timeStep / mCondition.getHealthDecayTime());
				}
				// A contagious condition is passed on once every ContagionPeriod of it.
				if (mCondition != null && mCondition.hasFlag(ConditionType.FlagContagious) && (int)(mConditionTime / GameplayConstants.ContagionPeriod) > (int)((mConditionTime - timeStep) / GameplayConstants.ContagionPeriod))
				{
					spreadCondition();
				}
			}
			else if (!isKo() && !stormHurt)
			{
				restoreStatus(CharacterIndicator.Health, timeStep / GameplayConstants.HealthRecoverTime);
			}
			updateConditionSign();

			setKo(mIndicators[(int)CharacterIndicator.Oxygen].isMin() || mIndicators[(int)CharacterIndicator.Nutrition].isMin() || mIndicators[(int)CharacterIndicator.Hydration].isMin());
			if (isKo())
			{
				decayIndicator(CharacterIndicator.Health, timeStep / GameplayConstants.HealthKoDecayTime);
			}
			if (mIndicators[(int)CharacterIndicator.Health].isMin())
			{
				die();
			}
		}

		/// <summary>
		/// Each living human without a condition within the contagion distance catches this one's,
		/// with a 1 in ContagionChance chance.
		/// </summary>
		private void spreadCondition()
		{
			foreach (Character character in mCharacters)
			{
				Human human = character as Human;
				if (human != null && human != this && !human.isDead() && human.mCondition == null && (human.getPosition() - getPosition()).sqrMagnitude < GameplayConstants.SqrContagionDistance && Random.Range(0, GameplayConstants.ContagionChance) == 0)
				{
					human.setCondition(mCondition);
				}
			}
		}

		/// <summary>
		/// Inside, the air is that of the construction the human stands in (the nearest one).
		/// </summary>
		private bool isInAir()
		{
			Construction construction = Construction.findNearestConstruction(getPosition());
			return construction == null || construction.isSurvivable(this);
		}

		/// <summary>
		/// The condition's warning sign floats over the head, coloured by its severity; a new
		/// condition or a new model (switchLocation) gets a new sign.
		/// </summary>
		private void updateConditionSign()
		{
			if (mConditionSignType != mCondition || (mConditionSign != null && mConditionSign.transform.parent != getTransform()))
			{
				clearConditionSign();
				if (mCondition != null)
				{
					mConditionSign = SpriteManager.add(mCondition.getWarningSign(), SignSize, SignYOffset, Sign.SeverityColors[(int)mCondition.getSeverity()], mModel);
					mConditionSignType = mCondition;
				}
			}
		}

		private void clearConditionSign()
		{
			if (mConditionSign != null)
			{
				SpriteManager.remove(mConditionSign);
			}
			mConditionSign = null;
			mConditionSignType = null;
		}

		public override ConditionType getCondition()
		{
			return mCondition;
		}

		/// <summary>
		/// A condition already suffered is not restarted by being set again.
		/// </summary>
		public override void setCondition(ConditionType condition)
		{
			if (condition != mCondition)
			{
				mCondition = condition;
				mConditionTime = 0f;
			}
		}

		/// <summary>
		/// Salad, pasta and burgers make a varied meal; anything else is basic. Too many basic
		/// meals in a row bring on malnutrition.
		/// </summary>
		public override void onMealEaten(ResourceSubtype subtype)
		{
			if (subtype == ResourceSubtype.Salad || subtype == ResourceSubtype.Pasta || subtype == ResourceSubtype.Burger)
			{
				mBasicMealCount = 0;
			}
			else if (++mBasicMealCount >= GameplayConstants.BasicMealMalnutritionCount)
			{
				setCondition(TypeList<ConditionType, ConditionTypeList>.find<ConditionMalnutrition>());
			}
		}

		public override Gender getGender()
		{
			return mGender;
		}

		public override Texture2D getIcon()
		{
			return mGender == Gender.Female ? mSpecialization.getIconFemale() : mSpecialization.getIcon();
		}

		public override Specialization getRestorerSpecialization()
		{
			return TypeList<Specialization, SpecializationList>.find<Medic>();
		}

		// Owned components

		public void addOwned(ConstructionComponent component)
		{
			mOwnedComponents.Add(component);
			component.addOwner(this);
		}

		public void removeOwned(ConstructionComponent component)
		{
			mOwnedComponents.Remove(component);
		}

		/// <summary>
		/// The first owned component whose type has the flag, or null.
		/// </summary>
		public ConstructionComponent findOwnedComponent(int flag)
		{
			foreach (ConstructionComponent component in mOwnedComponents)
			{
				if (component.getComponentType().hasFlag(flag))
				{
					return component;
				}
			}
			return null;
		}

		private bool ownsComponentOfType(ComponentType componentType)
		{
			foreach (ConstructionComponent component in mOwnedComponents)
			{
				if (component.getComponentType() == componentType)
				{
					return true;
				}
			}
			return false;
		}

		private void releaseOwned()
		{
			foreach (ConstructionComponent component in mOwnedComponents)
			{
				component.removeOwner(this);
			}
			mOwnedComponents.Clear();
		}

		/// <summary>
		/// The first living colonist who owns no component of this type yet, or null.
		/// </summary>
		public static Human findOwnerForComponent(ConstructionComponent component)
		{
			foreach (Character character in mCharacters)
			{
				Colonist colonist = character as Colonist;
				if (colonist != null && !colonist.isDead() && !colonist.ownsComponentOfType(component.getComponentType()))
				{
					return colonist;
				}
			}
			return null;
		}

		/// <summary>
		/// The nearest living intruder within radius whose specialization has any of the flags.
		/// Every intruder counts as detected.
		/// </summary>
		public static Human findNearestDetectedIntruder(Character character, int flags, float radius)
		{
			float minDistanceSqr = radius * radius;
			Human nearest = null;
			foreach (Character other in mCharacters)
			{
				Human intruder = other as Human;
				if (intruder != null && !intruder.isDead() && intruder.getSpecialization() == SpecializationList.IntruderInstance && intruder.getSpecialization().hasFlag(flags))
				{
					float distanceSqr = (intruder.getPosition() - character.getPosition()).sqrMagnitude;
					if (distanceSqr < minDistanceSqr)
					{
						minDistanceSqr = distanceSqr;
						nearest = intruder;
					}
				}
			}
			return nearest;
		}

		/// <summary>
		/// Marks the area around a fight, which humans should keep clear of.
		/// </summary>
		public static void setIdleRadius(Vector3 position, float radius)
		{
			mIdleCenter = position;
			mIdleRadius = radius;
		}

		/// <summary>
		/// A colonist's death is told by an alert, gathered with the others of the same cause: the
		/// need that ran out, if any. Any human's death saddens the living colonists near it.
		/// </summary>
		protected override void die()
		{
			Message cause = Message.DeathGeneric;
			if (mIndicators[(int)CharacterIndicator.Oxygen].isMin())
			{
				cause = Message.DeathOxygen;
			}
			else if (mIndicators[(int)CharacterIndicator.Hydration].isMin())
			{
				cause = Message.DeathDehydration;
			}
			else if (mIndicators[(int)CharacterIndicator.Nutrition].isMin())
			{
				cause = Message.DeathStarvation;
			}
			base.die();
			releaseOwned();
			clearConditionSign();
			if (this is Colonist)
			{
				Message message = new Message(StringList.get("message_colonist_died", mName), ResourceList.StaticIcons.Death, this, Message.FlagWarning);
				message.setCondensedMessage(cause);
				MessageLog.getInstance().addMessage(message);
			}
			foreach (Character character in mCharacters)
			{
				if (character is Colonist && !character.isDead() && (character.getPosition() - getPosition()).magnitude <= GameplayConstants.DeathDecayMoraleRadius)
				{
					character.decayIndicator(CharacterIndicator.Morale, GameplayConstants.DeathDecayMoraleAmount);
				}
			}
		}

		public override void destroy()
		{
			releaseOwned();
			clearConditionSign();
			base.destroy();
		}

		// Serialize/Deserialize

		public override void serialize(XmlNode parent, string name)
		{
			base.serialize(parent, name);
			// base.serialize appends this character's node, so LastChild is that node.
			XmlNode node = parent.LastChild;
			Serialization.serializeInt(node, "gender", (int)mGender);
			Serialization.serializeInt(node, "head-index", mHeadIndex);
			Serialization.serializeInt(node, "skin-color-index", mSkinColorIndex);
			Serialization.serializeInt(node, "hair-color-index", mHairColorIndex);
			Serialization.serializeString(node, "medical-condition", mCondition != null ? mCondition.GetType().Name : string.Empty);
			Serialization.serializeFloat(node, "condition-time", mConditionTime);
			Serialization.serializeInt(node, "basic-meal-count", mBasicMealCount);
			Serialization.serializeList(node, "owned-components", mOwnedComponents.ConvertAll(component => component.getId()));
		}

		public override void deserialize(XmlNode node)
		{
			mGender = (Gender)Serialization.deserializeInt(node["gender"]);
			mHeadIndex = Serialization.deserializeInt(node["head-index"]);
			mSkinColorIndex = Serialization.deserializeInt(node["skin-color-index"]);
			mHairColorIndex = Serialization.deserializeInt(node["hair-color-index"]);
			base.deserialize(node);
			string condition = Serialization.deserializeString(node["medical-condition"]);
			mCondition = condition.Length > 0 ? TypeList<ConditionType, ConditionTypeList>.find(condition) : null;
			mConditionTime = Serialization.deserializeFloat(node["condition-time"]);
			mBasicMealCount = Serialization.deserializeInt(node["basic-meal-count"]);
			foreach (int id in Serialization.deserializeList<int>(node["owned-components"]))
			{
				addOwned(ConstructionComponent.find(id));
			}
		}
	}
}
