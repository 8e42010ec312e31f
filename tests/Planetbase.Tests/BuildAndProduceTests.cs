/*
 * Drives the running game the way a player would, to check building, power, production, repair and
 * recycling from start to end. xUnit creates a new instance for every test, so the constructor and
 * Dispose wrap each test. All tests share the game's static state, such as Time.timeScale, which
 * Dispose puts back. A test either clicks the interface, finding items in DrawRecord.lastFrame and
 * turning world points into screen points, or skips it through place, built and component, which
 * create constructions and call their placement and completion handlers directly. Time then moves
 * on with Game.frame or Game.runUntil, and the assertions read game state or the strings drawn in
 * the last frame.
 */
using System;
using UnityEngine;
using Xunit;

namespace Planetbase.Tests
{
	/// <summary>
	/// Each test founds a colony on the calm planet, builds from the menus or sets up the modules it
	/// needs beside the colony ship, runs the game and leaves it through the game menu.
	/// </summary>
	public class BuildAndProduceTests : IDisposable
	{
		public BuildAndProduceTests()
		{
			Game.start();
			Game.click("New game");
			Game.click("Calm planet");
			// The result of this wait is not asserted, so a test still starts if the opening
			// cinematic has not ended within the limit of 10.
			Game.runUntil(() => CameraManager.getInstance().getCinematic() == null, 10);
		}

		/// <summary>
		/// Escape closes an open window first.
		/// </summary>
		public void Dispose()
		{
			// The bot workshop test runs at ten times speed, and without this the next test would
			// inherit that speed.
			Time.timeScale = 1.0f;
			// Press and release land on separate frames, so each pass counts as one key stroke;
			// the loop ends once the game menu's Exit button has been drawn.
			while (DrawRecord.find("Exit") == null)
			{
				Input.press(KeyCode.Escape);
				Game.frame();
				Input.release(KeyCode.Escape);
				Game.frame();
			}
			Game.click("Exit");
			// OK answers the confirmation that follows Exit.
			Game.click("OK");
		}

		[Fact]
		public void TheBuildMenuPlacesAModuleOfTheChosenSizeLinkedToTheNextModule()
		{
			// The airlock is built directly rather than through the menu, so the solar panel
			// placed below has a module to link to; it is construction 0.
			Module airlock = built<ModuleTypeAirlock>(0, 1016.0f, 1000.0f, null);
			// After F2, the last frame must list the Factory along with its requirement, which
			// shows that the build menu is open.
			Input.press(KeyCode.F2);
			Game.frame();
			Input.release(KeyCode.F2);
			Game.frame();
			Assert.NotNull(DrawRecord.lastFrame.Find(d => d.tooltip == "Factory (requires Processing Plant)"));

			// Locked: nothing to place.
			clickItem("Factory (requires Processing Plant)");
			// A ground click after choosing the locked Factory must place nothing, so the airlock
			// stays the only construction.
			Game.clickAt(screenPoint(new Vector3(1016.0f, 0.0f, 1030.0f)));
			Assert.Single(Construction.getConstructions());

			clickItem("Solar Panel");
			// Choosing Small gives a module of size 1, 13 units along z from the airlock, and the
			// game links it to the airlock as link 0 without help from the test.
			clickItem("Small");
			Game.clickAt(screenPoint(new Vector3(1016.0f, 0.0f, 1013.0f)));
			// The index is 1 because the airlock was made first and is index 0.
			Module solarPanel = (Module)Construction.getConstructions()[1];
			Assert.Equal(1, solarPanel.getSize());
			Assert.Equal(BuildableState.Placed, solarPanel.getState());
			Assert.Equal(airlock, solarPanel.getLink(0));

			// Too close to the airlock: nothing is placed.
			clickItem("Build");
			clickItem("Solar Panel");
			Game.clickAt(screenPoint(new Vector3(1016.0f, 0.0f, 1004.0f)));
			Assert.Equal(2, Construction.getConstructions().Count);
			// After two Backs, the menu drawn must again show an item whose tooltip starts with
			// Grids.
			clickItem("Back");
			clickItem("Back");
			Assert.NotNull(DrawRecord.lastFrame.Find(d => d.tooltip != null && d.tooltip.StartsWith("Grids")));
		}

		[Fact]
		public void BuildersBringTheMaterialsAndBuildTheModuleUntilTheMessageSaysSo()
		{
			// The count is taken before placing, so the difference after building is the airlock's
			// cost.
			int metal = count<Metal>();
			// Only placed, not built, so the module waits for builders to carry its materials in.
			Module airlock = place<ModuleTypeAirlock>(0, 1016.0f, 1000.0f, null);
			Assert.True(airlock.isAwaitingMaterials());

			Assert.True(Game.runUntil(() => airlock.isBuilt(), 100));
			// The airlock used up exactly 3 metal from the colony's total.
			Assert.Equal(metal - 3, count<Metal>());
			MessageLog messageLog = Singleton<MessageLog>.getInstance();
			bool finished = false;
			// Every message is scanned, and |= keeps the flag set once any message matches,
			// wherever it sits in the log.
			for (int i = 0; i < messageLog.getMessageCount(); ++i)
			{
				finished |= messageLog.getMessage(i).getDescription() == "Airlock is finished";
			}
			Assert.True(finished);
		}

		[Fact]
		public void ColonistsGoInThroughTheAirlockOpeningItsDoorsAndComeOutToBuild()
		{
			// foundBase includes its own wait for the oxygen generator's cinematic.
			Module airlock = foundBase();
			Animation doors = airlock.getSelectionModel().GetComponent<Animation>();
			bool opened = false;
			// The doors may stop playing before a colonist is inside, so opened stays true across
			// frames once set, and && checks the colonists only after the doors have been seen
			// playing.
			Assert.True(Game.runUntil(() => (opened |= doors.IsPlaying("airlock_open_exterior")) && Character.getCharacters().Exists(c => c is Colonist && c.getLocation() == Location.Interior), 100));
			Assert.True(opened);

			// The storage is left unbuilt, so the wait succeeds once any character's first
			// interaction is leaving through an airlock to build it.
			place<ModuleTypeStorage>(0, 1030.0f, 987.0f, airlock);
			Assert.True(Game.runUntil(() => Character.getCharacters().Exists(c => c.getFirstInteraction() is InteractionAirlockExit), 100));
		}

		[Fact]
		public void AComponentPlacedFromTheMenuIsBuiltAndShowsItsDescriptionAndIndicators()
		{
			Module plant = built<ModuleTypeProcessingPlant>(0, 1030.0f, 1000.0f, foundBase());
			// Selecting the plant and drawing a frame puts its component items into
			// DrawRecord.lastFrame, where clickItem looks for them.
			Selection.setSelected(plant);
			Game.frame();
			clickItem("Processor");
			// The click lands one unit along x from the plant's center, and the new processor
			// becomes the plant's component 0.
			Game.clickAt(screenPoint(plant.getPosition() + Vector3.right));
			ConstructionComponent processor = plant.getComponent(0);
			Assert.Equal(BuildableState.Placed, processor.getState());

			// Colonists build the processor here, unlike component(), which calls onBuilt
			// directly.
			Assert.True(Game.runUntil(() => processor.isBuilt(), 200));
			// The frames after selecting the processor draw its panel, whose lines are then
			// searched.
			Selection.setSelected(processor);
			Game.frame();
			Game.frame();
			Assert.NotNull(DrawRecord.find("Power use: 500W"));
			Assert.NotNull(DrawRecord.find("Condition: Excellent"));
			Assert.NotNull(DrawRecord.find("Production: 0%"));
		}

		[Fact]
		public void TheGridPowersLinkedModulesOnlyAndItsWindowSwitchesThemOffAndOn()
		{
			// The solar panel, mine, storage and power collector are linked to the airlock; the
			// canteen has no link, so it stays off the grid and is expected not to run.
			Module airlock = built<ModuleTypeAirlock>(0, 1016.0f, 1000.0f, null);
			built<ModuleTypeSolarPanel>(0, 1016.0f, 1012.0f, airlock);
			Module mine = built<ModuleTypeMine>(0, 1028.0f, 1012.0f, airlock);
			Module storage = built<ModuleTypeStorage>(0, 1028.0f, 1000.0f, airlock);
			Module canteen = built<ModuleTypeCanteen>(0, 1030.0f, 985.0f, null);
			built<ModuleTypePowerCollector>(0, 1004.0f, 1018.0f, airlock);
			Game.frame();
			Game.frame();
			Assert.True(Module.getOverallPowerStorage() > 0);
			Assert.True(mine.isOperational());
			Assert.False(canteen.isOperational());

			// Without air a module stops working.
			storage.decreaseOxygen(100.0f);
			// After drainOxygen empties the storage's air, one frame is enough for the storage to
			// stop running.
			Game.frame();
			Assert.False(storage.isOperational());

			// clickItem also matches a Grids tooltip that goes on with " (" and more text.
			clickItem("Grids");
			Assert.NotNull(DrawRecord.find("Power: 750W of 2.5kW"));
			// Disable turns off the mine but not the airlock, and Enable turns the mine back on;
			// the checks need no frame between the click and the assertion.
			Game.click("Disable");
			Assert.False(mine.isOperational());
			Assert.True(airlock.isOperational());
			Game.click("Enable");
			Assert.True(mine.isOperational());
		}

		[Fact]
		public void OperatedComponentsCookByRecipeAndMakeTheBotChosenInThePanel()
		{
			// The canteen gets its own solar panel and water extractor and has no airlock.
			Module canteen = built<ModuleTypeCanteen>(0, 1016.0f, 1000.0f, null);
			built<ModuleTypeSolarPanel>(0, 1016.0f, 1012.0f, canteen);
			built<ModuleTypeWaterExtractor>(0, 1028.0f, 1000.0f, canteen);
			ConstructionComponent mealMaker = component<MealMaker>(canteen, Vector3.zero);
			// The pad grows vegetables on its own.
			ConstructionComponent pad = component<VegetablePad>(canteen, new Vector3(1.5f, 0.0f, 0.0f));
			// The canteen's art, a floor and one resource point across it from the pad, too far for
			// the pad's vegetables.
			GameObject resourcePoint = new GameObject("ResourcePoint");
			resourcePoint.tag = "ResourcePoint";
			// false keeps the local values, so the position set next is measured from the
			// canteen's model: 0.9 of the radius along -x, on the opposite side from the pad at
			// +1.5.
			resourcePoint.transform.SetParent(canteen.getSelectionModel().transform, false);
			resourcePoint.transform.localPosition = new Vector3(-canteen.getRadius() * 0.9f, 0.0f, 0.0f);
			GameObject floor = new GameObject("Floor");
			floor.layer = 10;
			// The box is as wide and deep as the canteen's diameter and 0.1 thick, and like the
			// resource point it sits under the canteen's model.
			floor.AddComponent<BoxCollider>().size = new Vector3(canteen.getRadius() * 2.0f, 0.1f, canteen.getRadius() * 2.0f);
			floor.transform.SetParent(canteen.getSelectionModel().transform, false);
			// The vegetables are embedded directly and the operator is set to work; the salad
			// count must reach 2 within the limit of 34.
			embed<Vegetables>(mealMaker, 2);
			operate(mealMaker);
			Assert.True(Game.runUntil(() => mealMaker.getResourceContainer().getCountOf(ResourceSubtype.Salad) == 2, 34));
			// A single vegetable must instead give one basic meal, and no meal may come out with
			// the subtype None.
			embed<Vegetables>(mealMaker, 1);
			operate(mealMaker);
			Assert.True(Game.runUntil(() => mealMaker.getResourceContainer().getCountOf(ResourceSubtype.Basic) == 1, 34));
			Assert.Equal(0, mealMaker.getResourceContainer().getCountOf(ResourceSubtype.None));

			ConstructionComponent workshop = component<BotWorkshop>(canteen, new Vector3(-1.5f, 0.0f, 0.0f));
			Selection.setSelected(workshop);
			Game.frame();
			// The driller needs its tech first.
			Game.clickAt(DrawRecord.lastFrame.Find(d => d.tooltip != null && d.tooltip.StartsWith("Driller")).rect.center);
			Assert.Equal(0, workshop.getProducedItemIndex());
			Singleton<TechManager>.getInstance().acquireTech(TypeList<Tech, TechList>.find<TechDriller>());
			Game.frame();
			// Once the tech is acquired and a frame is drawn, the tooltip is plain Driller, and
			// clicking it chooses item 2.
			Game.clickAt(DrawRecord.lastFrame.Find(d => d.tooltip == "Driller").rect.center);
			Assert.Equal(2, workshop.getProducedItemIndex());
			embed<Metal>(workshop, 1);
			embed<Bioplastic>(workshop, 1);
			// This counts all bots, so the loop below can tell when exactly one more has been
			// made.
			int drillers = Character.getCountOfType<Bot>();
			operate(workshop);
			// The bot and the pad's vegetables take minutes (a frame is a third of a second): the
			// engineer goes back to work after each shift, the pad is kept in repair as a biologist
			// would, and the colonists, with no base to breathe in, are kept breathing.
			Time.timeScale = 10.0f;
			// The game runs at ten times speed for at most 3000 frames, and the loop stops once
			// the new bot exists and some vegetables lie idle.
			for (int i = 0; i < 3000 && !(Character.getCountOfType<Bot>() == drillers + 1 && Resource.getResources().Exists(r => r.getResourceType() is Vegetables && r.getState() == Resource.State.Idle)); ++i)
			{
				// A new operate interaction starts only when nobody is working at the workshop and
				// the bot has not been made yet.
				if (!workshop.anyInteractions() && Character.getCountOfType<Bot>() == drillers)
				{
					operate(workshop);
				}
				pad.repair(1.0f);
				Character.getCharacters().ForEach(c => c.restoreStatus(CharacterIndicator.Oxygen, 1.0f));
				Game.frame();
			}
			Assert.Equal(drillers + 1, Character.getCountOfType<Bot>());
			Assert.Equal(2, Character.getCountOfSpecialization(TypeList<Specialization, SpecializationList>.find<Driller>()));
			Assert.True(Resource.getResources().Exists(r => r.getResourceType() is Vegetables && r.getState() == Resource.State.Idle));
		}

		[Fact]
		public void DrillersMineOreThatCarriersEmbedInTheProcessorAndStoreAsMetal()
		{
			Module airlock = foundBase();
			built<ModuleTypeMine>(0, 1030.0f, 1026.0f, airlock);
			built<ModuleTypeStorage>(0, 1030.0f, 987.0f, airlock);
			// The mine and storage are linked to the base, and ore must appear in the colony's
			// totals within the limit of 134.
			Assert.True(Game.runUntil(() => count<Ore>() > 0, 134));

			Module plant = built<ModuleTypeProcessingPlant>(0, 1030.0f, 1013.0f, airlock);
			// The processor is given no ore directly, so the ore it must come to contain has to be
			// carried in.
			ConstructionComponent processor = component<Processor>(plant, Vector3.zero);
			Assert.True(Game.runUntil(() => processor.contains(TypeList<ResourceType, ResourceTypeList>.find<Ore>()), 100));
			// Metal must come out of the processor and end up with the state Stored.
			Assert.True(Game.runUntil(() => Resource.getResources().Exists(r => r.getResourceType() is Metal && r.getState() == Resource.State.Stored), 200));
		}

		[Fact]
		public void ComponentsDecayAndAreRepairedAndBotsRepairThemselvesAndGetOutOfTheWay()
		{
			// The constructor is chosen before any module exists.
			Character constructor = Character.getCharacters().Find(c => c.getSpecialization() is Constructor);
			// The condition is always false, so this only runs the game for the limit of 5 before
			// the constructor's position is read.
			Game.runUntil(() => false, 5);
			Vector3 position = constructor.getPosition();
			// The antenna is built right on the constructor's spot, and the constructor must then
			// move more than 3 units away.
			built<ModuleTypeRadioAntenna>(0, position.x, position.z, null);
			Assert.True(Game.runUntil(() => (constructor.getPosition() - position).magnitude > 3.0f, 10));

			Module airlock = foundBase();
			ConstructionComponent processor = component<Processor>(built<ModuleTypeProcessingPlant>(0, 1030.0f, 1013.0f, airlock), Vector3.zero);
			component<RepairStation>(built<ModuleTypeFactory>(0, 1030.0f, 1000.0f, airlock), Vector3.zero);
			Specialization worker = TypeList<Specialization, SpecializationList>.find<Worker>();
			// The colony gets one update with the decay grace period as its argument, and after
			// that the processor must count as damaged for the worker.
			Singleton<Colony>.getInstance().update(GameplayConstants.ConditionDecayGracePeriod);
			Assert.True(Game.runUntil(() => processor.isDamaged(worker), 50));
			// The worker fetches the metal it repairs with.
			Assert.True(Game.runUntil(() => Character.getCharacters().Exists(c => c.getSpecialization() == worker && c.isCarrying(processor.getRepairResource())), 100));
			Assert.True(Game.runUntil(() => processor.getFirstInteraction() is InteractionRepairBuildable, 100));
			Assert.True(Game.runUntil(() => !processor.isDamaged(worker), 100));

			// The constructor's condition is lowered by 0.7, after which it must start restoring
			// itself; the only repair station is the one in the factory.
			constructor.decayIndicator(CharacterIndicator.Condition, 0.7f);
			Assert.True(Game.runUntil(() => constructor.getFirstInteraction() is InteractionComponentRestore, 100));
		}

		[Fact]
		public void RecyclingTheColonyShipAComponentAndAModuleLeavesTheirMaterials()
		{
			// The ship must give 15 metal, the pad 2 bioplastic and the storage 2 more, all
			// measured against these starting totals.
			int metal = count<Metal>();
			int ships = Ship.getCountOfType<ColonyShip>();
			// The colony ship stands at the terrain's center, so a click there selects it.
			Game.clickAt(screenPoint(Singleton<TerrainGenerator>.getInstance().getCenter()));
			Assert.IsType<ColonyShip>(Selection.getSelected());
			clickItem("Recycle");
			Assert.Equal(ships - 1, Ship.getCountOfType<ColonyShip>());
			Assert.Equal(metal + 15, count<Metal>());
			Assert.Null(Selection.getSelected());

			// The storage is not linked, so recycling it must leave no construction at all.
			Module storage = built<ModuleTypeStorage>(0, 1030.0f, 1000.0f, null);
			ConstructionComponent pad = component<VegetablePad>(storage, Vector3.zero);
			int bioplastic = count<Bioplastic>();
			Selection.setSelected(pad);
			Game.frame();
			clickItem("Recycle");
			Assert.True(pad.isDestroyed());
			Assert.Equal(bioplastic + 2, count<Bioplastic>());

			Selection.setSelected(storage);
			Game.frame();
			clickItem("Recycle");
			Assert.Empty(Construction.getConstructions());
			Assert.Equal(bioplastic + 4, count<Bioplastic>());
		}

		/// <summary>
		/// An airlock, with a solar panel, a water extractor and an oxygen generator linked to it.
		/// </summary>
		private static Module foundBase()
		{
			Module airlock = built<ModuleTypeAirlock>(0, 1016.0f, 1000.0f, null);
			// The panel, extractor and generator have sizes 2, 1 and 2; each is linked to the
			// airlock and none to another.
			built<ModuleTypeSolarPanel>(2, 1016.0f, 1013.0f, airlock);
			built<ModuleTypeWaterExtractor>(1, 1004.0f, 1018.0f, airlock);
			built<ModuleTypeOxygenGenerator>(2, 1014.0f, 988.0f, airlock);
			// The first oxygen generator is a milestone, shown in a cinematic.
			Game.frame();
			// A frame runs first so the milestone cinematic can start, then the wait lasts until
			// it ends or the limit of 30 passes.
			Game.runUntil(() => CameraManager.getInstance().getCinematic() == null, 30);
			return airlock;
		}

		private static Module place<T>(int size, float x, float z, Construction link) where T : ModuleType
		{
			// The module stands on the ground plane at y 0, and onPlaced runs before any link is
			// made.
			Module module = new Module(TypeList<ModuleType, ModuleTypeList>.find<T>(), size, new Vector3(x, 0.0f, z));
			module.onPlaced();
			// With a null link, the module stands alone.
			if (link != null)
			{
				Construction.link(module, link);
			}
			return module;
		}

		private static Module built<T>(int size, float x, float z, Construction link) where T : ModuleType
		{
			// onBuilt finishes the module at once, with no builders or materials.
			Module module = place<T>(size, x, z, link);
			module.onBuilt();
			return module;
		}

		private static ConstructionComponent component<T>(Module module, Vector3 offset) where T : ComponentType
		{
			// The component is created in the module, moved to the module's position plus the
			// offset, then placed and built at once.
			ConstructionComponent component = ConstructionComponent.create(module, TypeList<ComponentType, ComponentTypeList>.find<T>());
			component.setPosition(module.getPosition() + offset);
			component.onPlaced();
			component.onBuilt();
			return component;
		}

		private static void embed<T>(ConstructionComponent component, int amount) where T : ResourceType
		{
			for (int i = 0; i < amount; ++i)
			{
				Resource resource = Resource.create(TypeList<ResourceType, ResourceTypeList>.find<T>(), component.getPosition(), Location.Interior);
				resource.setState(Resource.State.Busy);
				component.embedResource(resource);
			}
		}

		/// <summary>
		/// The component's operator starts working at it.
		/// </summary>
		private static void operate(ConstructionComponent component)
		{
			Specialization specialization = component.getComponentType().getOperatorSpecialization();
			// This takes the first free character with the operator specialization; if none is
			// free, Find returns null and setIdle throws a NullReferenceException.
			Character character = Character.getCharacters().Find(c => c.getSpecialization() == specialization && !c.anyInteractions());
			character.setIdle();
			Interaction.create<InteractionOperate>(character, component);
		}

		private static int count<T>() where T : ResourceType
		{
			// The amount of T summed over all of the colony's resources.
			return Resource.getTotalAmounts().getAmount(TypeList<ResourceType, ResourceTypeList>.find<T>());
		}

		private static void clickItem(string tooltip)
		{
			// The item matches on its exact tooltip or on one that goes on with " (", so
			// clickItem("Factory") finds "Factory (requires Processing Plant)" but not "Factory
			// Plus"; the click lands on the center of its rect.
			Game.clickAt(DrawRecord.lastFrame.Find(d => d.tooltip != null && (d.tooltip == tooltip || d.tooltip.StartsWith(tooltip + " ("))).rect.center);
		}

		private static Vector2 screenPoint(Vector3 position)
		{
			// WorldToScreenPoint counts y from the bottom, while rects and clicks count from the
			// top, so y is flipped: with a screen height of 600, 450 becomes 150.
			Vector3 point = Camera.main.WorldToScreenPoint(position);
			return new Vector2(point.x, Screen.height - point.y);
		}
	}
}
