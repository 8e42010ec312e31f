/*
 * Builds modules directly through onPlaced and onBuilt, without builders, then runs the simulation
 * with Game.runColony and runColonyUntil. It checks the laser's firing window, condition decay
 * after the grace period, repair by a builder, and where and how many modules may be placed. The
 * constructor runs the new colony until the landing cinematic ends and sets mCenter forty units
 * east of the terrain centre, which is the building site for every test. The laser test switches
 * on certain meteor interception through the F12 menu and switches it off again before it ends.
 */
using System;
using UnityEngine;
using Xunit;

namespace Planetbase.Tests
{
	/// <summary>
	/// The rules modules keep: the laser's charge, wear and repair, and where and how many may be
	/// placed. Each test founds a colony on the calm planet, sets up the modules it needs beside the
	/// colony ship, runs the game a second a frame and leaves through the game menu.
	/// </summary>
	public class ModuleRulesTests : IDisposable
	{
		private Vector3 mCenter;

		public ModuleRulesTests()
		{
			Game.newColony("Calm planet");
			// Runs at most 300 seconds of game time, in steps of a thirtieth of a second, until no
			// cinematic is playing.
			Game.runColonyUntil(() => CameraManager.getInstance().getCinematic() == null, 300.0f, 1.0f / 30.0f);
			mCenter = Singleton<TerrainGenerator>.getInstance().getCenter() + new Vector3(40.0f, 0.0f, 0.0f);
		}

		public void Dispose()
		{
			Game.leave();
		}

		[Fact]
		public void ALaserShootsAMeteorDownThenCannotFireUntilItHasSpentItsChargeAndRecharged()
		{
			Module panel = built<ModuleTypeSolarPanel>(mCenter, null);
			Module laser = built<ModuleTypeLaser>(mCenter + new Vector3(15.0f, 0.0f, 0.0f), panel);
			Game.key(KeyCode.F12);
			Game.click("100% meteor interception chance");
			Game.key(KeyCode.F12);
			Vector3 sky = mCenter + new Vector3(0.0f, 200.0f, 0.0f);
			// With interception certain, findLaser picks this laser for a point 200 units above
			// the site.
			Assert.Equal(laser, Module.findLaser(sky));

			Singleton<MeteorManager>.getInstance().spawnMeteor(panel.getPosition());
			Game.runColony(5.0f);
			// The meteor aimed at the panel is shot down in time, so the panel is not damaged.
			Assert.False(panel.isDamaged(null));
			// Five seconds have already passed, so the total now reaches the recharge time plus
			// half the depletion time; no laser can fire at that point.
			Game.runColony(GameplayConstants.LaserRechargeTime + GameplayConstants.LaserDepletionTime * 0.5f - 5.0f);
			Assert.Null(Module.findLaser(sky));
			// One more depletion time takes the total past recharge plus depletion, and the laser
			// can fire again.
			Game.runColony(GameplayConstants.LaserDepletionTime);
			Assert.Equal(laser, Module.findLaser(sky));
			// The same menu button switches certain interception off again.
			Game.key(KeyCode.F12);
			Game.click("100% meteor interception chance");
			Game.key(KeyCode.F12);
		}

		[Fact]
		public void NothingWearsDuringTheGracePeriodThenASolarPanelWearsOverItsDecayTime()
		{
			Module panel = built<ModuleTypeSolarPanel>(mCenter, null);
			// A processor component in a processing plant, placed and built at once, shows that
			// components also do not wear during the grace period.
			ConstructionComponent processor = ConstructionComponent.create(built<ModuleTypeProcessingPlant>(mCenter + new Vector3(0.0f, 0.0f, 20.0f), null), TypeList<ComponentType, ComponentTypeList>.find<Processor>());
			processor.onPlaced();
			processor.onBuilt();
			Character bot = Character.getCharacters().Find(c => c.getSpecialization() is Constructor);
			// The constructor bot's condition is kept so it can be compared after 200 seconds.
			float botCondition = bot.getIndicators()[(int)CharacterIndicator.Condition].getValue();

			Game.runColony(200.0f);
			Assert.Equal(1.0f, condition(panel));
			Assert.Equal(1.0f, condition(processor));
			Assert.Equal(botCondition, bot.getIndicators()[(int)CharacterIndicator.Condition].getValue());

			// One colony update the length of the grace period moves game time past it, so the
			// next 120 seconds wear the panel.
			Singleton<Colony>.getInstance().update(GameplayConstants.ConditionDecayGracePeriod);
			Game.runColony(120.0f);
			// Decay is linear: after 120 s the condition is 1 - 120 /
			// SolarPanelConditionDecayTime, checked to two decimals.
			Assert.Equal(1.0f - 120.0f / GameplayConstants.SolarPanelConditionDecayTime, condition(panel), 2);
		}

		[Fact]
		public void ABuilderRepairsAModuleHitByAMeteorFromOutsideOverTheRepairTime()
		{
			Module storage = built<ModuleTypeStorage>(mCenter, null);
			Singleton<MeteorManager>.getInstance().spawnMeteor(storage.getPosition());
			// The meteor must hit and damage the storage within five seconds.
			Assert.True(Game.runColonyUntil(() => storage.isDamaged(null), 5.0f, 1.0f / 30.0f));

			// Within 120 seconds a character must start a repair interaction on the storage, and
			// that character must be able to build.
			Assert.True(Game.runColonyUntil(() => storage.getFirstInteraction() is InteractionRepairBuildable, 120.0f));
			Assert.True(storage.getFirstInteraction().getCharacter().hasFlag(Character.Flags.CanBuild));
			// After a fifth of the repair time the storage is still damaged. The repair must then
			// finish within one full repair time.
			Game.runColony(GameplayConstants.BuildableRepairTime * 0.2f);
			Assert.True(storage.isDamaged(null));
			Assert.True(Game.runColonyUntil(() => !storage.isDamaged(null), GameplayConstants.BuildableRepairTime));
		}

		[Fact]
		public void AModuleIsNotPlacedOutsideTheGameAreaOrPastTheModuleLimit()
		{
			// Half the game area size plus five from the centre puts this point five units outside
			// the area.
			Vector3 outside = Singleton<TerrainGenerator>.getInstance().getCenter() + new Vector3(GameplayConstants.GameAreaSize * 0.5f + 5.0f, 0.0f, 0.0f);
			placeSolarPanel(outside);
			Assert.Empty(Construction.getConstructions());
			// Twenty units back puts the point fifteen units inside the edge, so this panel is
			// placed.
			placeSolarPanel(outside - new Vector3(20.0f, 0.0f, 0.0f));
			Assert.Single(Construction.getConstructions());

			// Together with the one placed panel, ModuleLimit - 1 more panels reach the limit.
			// They go in rows of twenty, 15 apart: i = 21 lands at x 15, z 15.
			for (int i = 1; i < GameplayConstants.ModuleLimit; ++i)
			{
				new Module(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeSolarPanel>(), 0, mCenter + new Vector3(i % 20 * 15.0f, 0.0f, i / 20 * 15.0f)).onPlaced();
			}
			placeSolarPanel(mCenter - new Vector3(0.0f, 0.0f, 40.0f));
			// The count stays at the limit, so the build menu refused the last placement.
			Assert.Equal(GameplayConstants.ModuleLimit, Construction.getConstructions().Count);
		}

		/// <summary>
		/// Chooses a small solar panel in the build menu and clicks the ground at the position,
		/// with the camera over it.
		/// </summary>
		private static void placeSolarPanel(Vector3 position)
		{
			CameraManager.getInstance().scrollToPosition(position);
			// A predicate that is never true just runs five seconds in 1/30-second steps, so the
			// camera reaches the position.
			Game.runColonyUntil(() => false, 5.0f, 1.0f / 30.0f);
			Game.key(KeyCode.F2);
			clickItem("Solar Panel");
			clickItem("Small");
			// Screen points count y from the bottom and GUI clicks count it from the top, hence
			// the flip.
			Vector3 point = Camera.main.WorldToScreenPoint(position);
			Game.clickAt(new Vector2(point.x, Screen.height - point.y));
			Game.key(KeyCode.F2);
		}

		private static void clickItem(string tooltip)
		{
			// Matches a tooltip that equals the text exactly or that continues with " (" after it,
			// such as "Solar Panel (" followed by more.
			Game.clickAt(DrawRecord.lastFrame.Find(d => d.tooltip != null && (d.tooltip == tooltip || d.tooltip.StartsWith(tooltip + " ("))).rect.center);
		}

		private static Module built<T>(Vector3 position, Construction link) where T : ModuleType
		{
			// Creates the module at size index 0 and places and builds it at once, with no
			// builders.
			Module module = new Module(TypeList<ModuleType, ModuleTypeList>.find<T>(), 0, position);
			module.onPlaced();
			module.onBuilt();
			if (link != null)
			{
				Construction.link(module, link);
			}
			// Runs one frame after the module is built and, when given, linked.
			Game.frame();
			return module;
		}

		private static float condition(Buildable buildable)
		{
			// Looks the condition indicator up by its name "Condition".
			return buildable.getIndicators().Find(i => i.getName() == "Condition").getValue();
		}
	}
}
