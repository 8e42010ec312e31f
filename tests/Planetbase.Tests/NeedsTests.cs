/*
 * Checks the needs of colonists and bots: how fast needs decay; the use of fountains, tables, beds
 * and couches; seeking air; healing; bot repair; conditions from mining and meals; death without
 * air; and oxygen accounting. The constructor builds each module and component by stepping its
 * build to the end and links the other modules to the dorm. It then moves every character into the
 * dorm and waits for the air milestone cinematic to end. Tests change indicators through set,
 * which also idles the character so its AI chooses again, and advance with Game.frames and
 * Game.runUntil. mLeft records that a test has already left the game, so Dispose does not open the
 * game menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Planetbase.Tests
{
	/// <summary>
	/// Each test founds a colony on the calm planet, builds a powered dorm with water and air and
	/// the components for the needs in it, the way builders finish them, takes everyone inside and
	/// leaves through the game menu.
	/// </summary>
	public class NeedsTests : IDisposable
	{
		/// <summary>
		/// Every component is placed here and every character starts here.
		/// </summary>
		private Module mDorm;
		/// <summary>
		/// The module the oxygen test expects an inside colonist to seek.
		/// </summary>
		private Module mOxygenGenerator;
		private bool mLeft;

		public NeedsTests()
		{
			Game.start();
			Game.click("New game");
			Game.click("Calm planet");
			Game.frames(2);
			Vector3 center = Singleton<TerrainGenerator>.getInstance().getCenter() + new Vector3(30.0f, 0.0f, 0.0f);
			mDorm = addModule<ModuleTypeDorm>(2, center);
			mOxygenGenerator = addModule<ModuleTypeOxygenGenerator>(2, center + new Vector3(20.0f, 0.0f, 0.0f));
			// The other modules are linked to the dorm, so they share one grid with it.
			Construction.link(mDorm, mOxygenGenerator);
			Construction.link(mDorm, addModule<ModuleTypeSolarPanel>(2, center + new Vector3(0.0f, 0.0f, 20.0f)));
			Construction.link(mDorm, addModule<ModuleTypeWaterExtractor>(1, center + new Vector3(0.0f, 0.0f, -20.0f)));
			// Each component gets its own offset from the dorm's centre.
			addComponent<DrinkingFountain>(new Vector3(4.0f, 0.0f, 0.0f));
			addComponent<Table>(new Vector3(-4.0f, 0.0f, 0.0f));
			addComponent<Bed>(new Vector3(0.0f, 0.0f, 4.0f));
			addComponent<Bunk>(new Vector3(0.0f, 0.0f, -4.0f));
			addComponent<Couch>(new Vector3(3.0f, 0.0f, 3.0f));
			addComponent<MedicalBed>(new Vector3(-3.0f, 0.0f, -3.0f));
			addComponent<RepairStation>(new Vector3(-3.0f, 0.0f, 3.0f));
			// switchLocation toggles a character between exterior and interior; each landed
			// character becomes interior and is put at the dorm's centre.
			foreach (Character character in Character.getCharacters())
			{
				character.switchLocation();
				character.setPosition(center);
			}
			// The colony makes its own air: that milestone's cinematic pauses the game until it ends.
			Game.frames(2);
			// The test fails unless the cinematic ends within 100.
			Assert.True(Game.runUntil(() => CameraManager.getInstance().getCinematic() == null, 100));
		}

		public void Dispose()
		{
			// A test that has already left through the game over dialog sets mLeft. Either way,
			// the title must be showing.
			if (!mLeft)
			{
				Game.key(KeyCode.Escape);
				Game.click("Exit");
				Game.click("OK");
			}
			Assert.NotNull(DrawRecord.find("New game"));
		}

		[Fact]
		public void NeedsWearOffAndSuitOxygenIsUsedOutsideAndWhereThereIsNoAir()
		{
			Character worker = find<Worker>(0);
			Character bot = find<Constructor>(0);
			// This sick bay stands forty units west and is linked to nothing, so it has no air.
			Module airless = addModule<ModuleTypeSickBay>(0, mDorm.getPosition() + new Vector3(-40.0f, 0.0f, 0.0f));
			// The worker goes outside, so its oxygen decays at the exterior rate.
			worker.switchLocation();
			float[] before = values(worker);
			float botBefore = value(bot, CharacterIndicator.Condition);
			// Moves game time past the grace period so that needs start to decay.
			Singleton<Colony>.getInstance().update(GameplayConstants.ConditionDecayGracePeriod);

			// The asserts treat 300 frames as 10 seconds of game time, so each need drops by 10
			// divided by its decay time, checked to three decimals.
			Game.frames(300);

			float[] after = values(worker);
			Assert.Equal(10.0f / GameplayConstants.NutritionDecayTime, before[(int)CharacterIndicator.Nutrition] - after[(int)CharacterIndicator.Nutrition], 3);
			Assert.Equal(10.0f / GameplayConstants.HydrationDecayTime, before[(int)CharacterIndicator.Hydration] - after[(int)CharacterIndicator.Hydration], 3);
			Assert.Equal(10.0f / GameplayConstants.SleepDecayTime, before[(int)CharacterIndicator.Sleep] - after[(int)CharacterIndicator.Sleep], 3);
			Assert.Equal(10.0f / GameplayConstants.HumanOxygenExteriorDecayTime, before[(int)CharacterIndicator.Oxygen] - after[(int)CharacterIndicator.Oxygen], 3);
			Assert.Equal(10.0f / GameplayConstants.BotConditionDecayTime, botBefore - value(bot, CharacterIndicator.Condition), 3);

			// Back inside, the worker is placed in the airless sick bay after its oxygen is
			// lowered by 100. Its own oxygen must still fall there.
			worker.switchLocation();
			worker.setPosition(airless.getPosition());
			airless.decreaseOxygen(100.0f);
			float outside = value(worker, CharacterIndicator.Oxygen);
			Game.frames(30);
			float noAir = value(worker, CharacterIndicator.Oxygen);
			Assert.True(noAir < outside);

			// In the dorm, which has air, its oxygen rises again.
			worker.setPosition(mDorm.getPosition());
			Game.frames(30);
			Assert.True(value(worker, CharacterIndicator.Oxygen) > noAir);
		}

		[Fact]
		public void AThirstyAHungryAndATiredColonistRestoreThemselves()
		{
			// The colonist that owns a bed is used for sleeping in it; the others each get one
			// lowered need.
			Human owner = (Human)Character.getCharacters().Find(c => c is Colonist && ((Human)c).findOwnedComponent(ConstructionComponent.FlagBed) != null);
			List<Character> others = Character.getCharacters().FindAll(c => c is Colonist && c != owner);
			// This needs at least five colonists: the bed owner and four others.
			Character thirsty = others[0], hungry = others[1], tired = others[2], bored = others[3];
			set(thirsty, CharacterIndicator.Hydration, 0.5f);
			set(hungry, CharacterIndicator.Nutrition, 0.5f);
			set(hungry, CharacterIndicator.Morale, 0.8f);
			set(owner, CharacterIndicator.Sleep, 0.4f);
			set(tired, CharacterIndicator.Sleep, 0.4f);
			set(bored, CharacterIndicator.Morale, 0.5f);
			// A stored pasta meal near the table, for the hungry colonist to eat.
			Resource.create(TypeList<ResourceType, ResourceTypeList>.find<Meal>(), ResourceSubtype.Pasta, mDorm.getPosition() + new Vector3(0.0f, 0.0f, 6.0f), Location.Interior).drop(Resource.State.Stored);

			// Within a limit of 40, each one must use the component for its lowered need:
			// fountain, table, bunk and couch.
			Assert.True(Game.runUntil(() => isUsing(thirsty, "Drinking Fountain") && isUsing(hungry, "Table") && isUsing(tired, "Bunk") && isUsing(bored, "Couch"), 40));
			// The bed owner targets its own bed and not the bunk.
			Assert.Equal(owner.findOwnedComponent(ConstructionComponent.FlagBed), owner.getTargetComponent());
			Assert.True(isUsing(owner, "Bed"));
			// Hydration must rise from 0.5 to above 0.95, and nutrition from 0.5 to above 0.85.
			Assert.True(Game.runUntil(() => value(thirsty, CharacterIndicator.Hydration) > 0.95f && value(hungry, CharacterIndicator.Nutrition) > 0.85f, 40));
			// Eating also lifts the hungry colonist's morale above the 0.8 it was set to.
			Assert.True(value(hungry, CharacterIndicator.Morale) > 0.8f);
			Assert.True(value(owner, CharacterIndicator.Sleep) > 0.45f);
			Assert.True(value(tired, CharacterIndicator.Sleep) > 0.45f);
			Assert.True(value(bored, CharacterIndicator.Morale) > 0.55f);
		}

		[Fact]
		public void ByDayOnlyAVeryTiredColonistGoesToBedAndAtNightATiredOneDoes()
		{
			Human owner = (Human)Character.getCharacters().Find(c => c is Colonist && ((Human)c).findOwnedComponent(ConstructionComponent.FlagBed) != null);
			// The test treats time of day 0.0 as day and 0.9 as night.
			EnvironmentManager.getInstance().setTimeOfDay(0.0f);
			set(owner, CharacterIndicator.Sleep, 0.6f);
			// By day, sleep at 0.6 is not low enough: within 10 the owner must not target a bed.
			Assert.False(Game.runUntil(() => owner.getTargetComponent() != null && owner.getTargetComponent().hasFlag(ConstructionComponent.FlagBed), 10));

			EnvironmentManager.getInstance().setTimeOfDay(0.9f);
			set(owner, CharacterIndicator.Sleep, 0.6f);
			// The same 0.6 at night sends the owner to bed within 20.
			Assert.True(Game.runUntil(() => isUsing(owner, "Bed"), 20));
		}

		[Fact]
		public void LowOnOxygenAColonistGoesToAnAirlockOrToTheModuleThatMakesAir()
		{
			Module airlock = addModule<ModuleTypeAirlock>(0, mDorm.getPosition() + new Vector3(-20.0f, 0.0f, 0.0f));
			Construction.link(mDorm, airlock);
			Module sickBay = addModule<ModuleTypeSickBay>(0, mOxygenGenerator.getPosition() + new Vector3(0.0f, 0.0f, 20.0f));
			Construction.link(mOxygenGenerator, sickBay);
			Game.frames(2);
			Character outside = find<Worker>(0);
			Character inside = find<Worker>(1);
			outside.switchLocation();
			// The outside worker stands fifteen units west of the airlock.
			outside.setPosition(airlock.getPosition() + new Vector3(-15.0f, 0.0f, 0.0f));
			inside.setPosition(sickBay.getPosition());
			set(outside, CharacterIndicator.Oxygen, 0.3f);
			set(inside, CharacterIndicator.Oxygen, 0.3f);
			// One frame is enough for both to choose a target. The one outside heads for the
			// airlock; the one inside heads for the generator, not the sick bay it stands in.
			Game.frames(1);

			Assert.Equal(airlock, outside.getTargetSelectable());
			Assert.Equal(mOxygenGenerator, inside.getTargetSelectable());
		}

		[Fact]
		public void AHurtColonistLiesInTheMedicalBedUntilAMedicHasHealedItsCondition()
		{
			Character patient = find<Worker>(0);
			Character medic = find<Medic>(0);
			// Trauma injuries plus a 0.4 health loss; setIdle makes the AI act on them.
			patient.setCondition(TypeList<ConditionType, ConditionTypeList>.find<ConditionTraumaInjuries>());
			patient.decayIndicator(CharacterIndicator.Health, 0.4f);
			patient.setIdle();
			Selection.setSelected(patient);
			// With the patient selected, one frame later the info shows Injuries, and hasSign
			// finds the sign over the patient.
			Game.frames(1);
			Assert.NotNull(DrawRecord.find("Injuries"));
			Assert.True(hasSign(patient));

			// The patient waits in a component flagged as healer until a medic restores it.
			Assert.True(Game.runUntil(() => patient.getFirstInteraction() is InteractionWaitForHealing, 30));
			Assert.True(patient.getTargetComponent().hasFlag(ConstructionComponent.FlagHealer));
			Assert.True(Game.runUntil(() => medic.getFirstInteraction() is InteractionRestore, 30));
			// Healing clears the condition and fills health. Two frames later the sign and the
			// Injuries text are gone and the patient has no interaction left.
			Assert.True(Game.runUntil(() => patient.getCondition() == null, 40));
			Assert.True(patient.isStatusMaxedOut(CharacterIndicator.Health));
			Game.frames(2);
			Assert.False(hasSign(patient));
			Assert.Null(DrawRecord.find("Injuries"));
			Assert.Null(patient.getFirstInteraction());
		}

		[Fact]
		public void AnEngineerRepairsABrokenBotAndAWornBotRepairsItselfAtARepairStation()
		{
			Character broken = find<Constructor>(0);
			Character worn = find<Driller>(0);
			set(broken, CharacterIndicator.Condition, 0.0f);
			// Condition at zero knocks the constructor out within one frame.
			Game.frames(1);
			Assert.True(broken.isKo());
			set(worn, CharacterIndicator.Condition, 0.6f);

			// The driller, worn to 0.6, repairs itself at the Repair Station.
			Assert.True(Game.runUntil(() => worn.getFirstInteraction() is InteractionComponentRestore, 30));
			Assert.Equal("Repair Station", worn.getTargetComponent().getName());
			Assert.True(Game.runUntil(() => value(worn, CharacterIndicator.Condition) > 0.95f, 30));
			// The knocked-out constructor must come back and reach above 0.95 within 100.
			Assert.True(Game.runUntil(() => !broken.isKo() && value(broken, CharacterIndicator.Condition) > 0.95f, 100));
		}

		[Fact]
		public void MiningAfterGameTime1800AndPlainMealsBringOnConditions()
		{
			Module mine = addModule<ModuleTypeMine>(0, mDorm.getPosition() + new Vector3(0.0f, 0.0f, 40.0f));
			Construction.link(mDorm, mine);
			Game.frames(1);
			Human miner = (Human)find<Worker>(0);
			// Each pass runs one 31-second work update at the mine and destroys the interaction.
			// Up to 400 passes must bring no condition before game time 1800.
			for (int i = 0; i < 400 && miner.getCondition() == null; ++i)
			{
				Interaction.create<InteractionWork>(miner, mine);
				Interaction work = miner.getFirstInteraction();
				work.update(31.0f);
				work.destroy();
			}
			Assert.Null(miner.getCondition());

			// One colony update moves game time past 1800.
			Singleton<Colony>.getInstance().update(1800.0f);
			for (int i = 0; i < 400 && miner.getCondition() == null; ++i)
			{
				Interaction.create<InteractionWork>(miner, mine);
				Interaction work = miner.getFirstInteraction();
				work.update(31.0f);
				work.destroy();
			}
			// Now mining brings trauma injuries and lowers health.
			Assert.IsType<ConditionTraumaInjuries>(miner.getCondition());
			Assert.True(miner.isStatusSuboptimal(CharacterIndicator.Health));

			Human eater = (Human)find<Worker>(1);
			// BasicMealMalnutritionCount - 1 basic meals, then a salad. The salad resets the run,
			// so one more basic meal brings no condition.
			for (int i = 1; i < GameplayConstants.BasicMealMalnutritionCount; ++i)
			{
				eater.onMealEaten(ResourceSubtype.Basic);
			}
			eater.onMealEaten(ResourceSubtype.Salad);
			eater.onMealEaten(ResourceSubtype.Basic);
			Assert.Null(eater.getCondition());
			// The basic meal above plus count - 1 more make the full count in a row, which brings
			// malnutrition.
			for (int i = 1; i < GameplayConstants.BasicMealMalnutritionCount; ++i)
			{
				eater.onMealEaten(ResourceSubtype.Basic);
			}
			Assert.IsType<ConditionMalnutrition>(eater.getCondition());
		}

		[Fact]
		public void ColonistsWithoutAirDieAndTheGameIsOverWhenNoneIsLeft()
		{
			List<Character> colonists = Character.getCharacters().FindAll(c => c is Colonist);
			foreach (Character colonist in colonists)
			{
				// Outside with no oxygen, every colonist is knocked out after one frame and must
				// die within 30.
				colonist.switchLocation();
				set(colonist, CharacterIndicator.Oxygen, 0.0f);
			}
			Game.frames(1);
			Assert.True(colonists.TrueForAll(c => c.isKo()));

			Assert.True(Game.runUntil(() => colonists.TrueForAll(c => c.isDead()), 30));
			Game.frames(1);
			// The game over dialog names the cause. OK returns to the title, so mLeft tells
			// Dispose not to open the game menu.
			Assert.NotNull(DrawRecord.find("Colonists died without oxygen"));
			Assert.NotNull(DrawRecord.find("Game over"));
			Game.click("OK");
			mLeft = true;
		}

		[Fact]
		public void TheDeadInsideUseNoAir()
		{
			// Ten colonists breathe 10 of the 12 the oxygen generator makes; four more starve to death inside.
			List<Character> starving = new List<Character>();
			for (int i = 0; i < 4; ++i)
			{
				// Four more workers inside the dorm, each with nutrition set to zero.
				starving.Add(Character.create(TypeList<Specialization, SpecializationList>.find<Worker>(), mDorm.getPosition(), Location.Interior));
				set(starving[i], CharacterIndicator.Nutrition, 0.0f);
			}
			Assert.True(Game.runUntil(() => starving.TrueForAll(c => c.isDead()), 30));
			Game.frames(1);
			// If the dead still breathed, the balance would be 12 - 14 = -2; a balance of 2 shows
			// they use no air.
			Assert.Equal(2, Grid.find(mDorm).getOxygenBalance());
		}

		private Module addModule<T>(int size, Vector3 position) where T : ModuleType
		{
			Module module = new Module(TypeList<ModuleType, ModuleTypeList>.find<T>(), size, position);
			build(module);
			return module;
		}

		private void addComponent<T>(Vector3 offset) where T : ComponentType
		{
			ConstructionComponent component = ConstructionComponent.create(mDorm, TypeList<ComponentType, ComponentTypeList>.find<T>());
			component.setPosition(mDorm.getPosition() + offset);
			build(component);
		}

		/// <summary>
		/// Places and starts the build, then feeds it 1-second steps until updateBuild returns
		/// true.
		/// </summary>
		private static void build(Buildable buildable)
		{
			buildable.onPlaced();
			buildable.startBuilding();
			while (!buildable.updateBuild(1.0f))
			{
			}
		}

		private static Character find<T>(int index) where T : Specialization
		{
			// index picks among the characters of that specialization in list order; an index out
			// of range throws.
			return Character.getCharacters().FindAll(c => c.getSpecialization() is T)[index];
		}

		private static float value(Character character, CharacterIndicator indicator)
		{
			return character.getIndicators()[(int)indicator].getValue();
		}

		private static float[] values(Character character)
		{
			// A snapshot indexed by CharacterIndicator. An empty slot reads 0, so the array keeps
			// its positions.
			return character.getIndicators().ConvertAll(indicator => indicator != null ? indicator.getValue() : 0.0f).ToArray();
		}

		/// <summary>
		/// The character stops what it was doing, so its AI chooses afresh.
		/// </summary>
		private static void set(Character character, CharacterIndicator indicator, float value)
		{
			character.getIndicators()[(int)indicator].setValue(value);
			character.setIdle();
		}

		private static bool isUsing(Character character, string componentName)
		{
			// Using means interacting with a component whose name matches.
			return character.getFirstInteraction() is InteractionComponent && character.getTargetComponent().getName() == componentName;
		}

		private static bool hasSign(Character character)
		{
			// The sign is a child transform of the character named "Sprite".
			Transform transform = character.getTransform();
			for (int i = 0; i < transform.childCount; ++i)
			{
				if (transform.GetChild(i).name == "Sprite")
				{
					return true;
				}
			}
			return false;
		}
	}
}
