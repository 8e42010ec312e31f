/*
 * Drives the game through its own menus and keys to check that a saved colony comes back
 * unchanged. Each test starts a colony with startColony and changes it. It saves with F9 or the
 * Save button, returns to the title through Escape, Exit and OK, and loads with Continue or Load.
 * describeColony turns the colony into text lines before saving and after loading, so the equality
 * of the two lists is the check that loading restored it. press and release split one click over
 * two frames, so the loaded state can be read before the game runs it on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Planetbase.Tests
{
	/// <summary>
	/// Saving and loading as a player does it: the game menu's Save and Load, the quick-save key,
	/// the autosave and the title's Continue. Each test starts with no saves and leaves any colony
	/// through the game menu.
	/// </summary>
	public class SaveLoadTests : IDisposable
	{
		/// <summary>
		/// Deleting the whole save folder before Game.start means no save left by an earlier test
		/// is listed, loaded or counted in the quick-save and autosave slots.
		/// </summary>
		public SaveLoadTests()
		{
			if (Directory.Exists(SaveData.FolderName))
			{
				Directory.Delete(SaveData.FolderName, true);
			}
			Game.start();
		}

		public void Dispose()
		{
			// Several tests raise timeScale to 60; resetting it here keeps the next test from
			// starting at that speed.
			Time.timeScale = 1.0f;
			// A test that ends on the title has nothing to leave. Otherwise Escape is pressed
			// until Exit is drawn, since an open window may take the first presses; this loop has
			// no limit.
			if (DrawRecord.find("New game") != null)
			{
				return;
			}
			while (DrawRecord.find("Exit") == null)
			{
				Game.key(KeyCode.Escape);
			}
			Game.click("Exit");
			Game.click("OK");
			Assert.NotNull(DrawRecord.find("New game"));
		}

		[Fact]
		public void ASavedColonyContinuesFromTheTitleAsItWasAndGoesOn()
		{
			startColony("Calm planet");
			Vector3 center = Singleton<TerrainGenerator>.getInstance().getCenter();
			// A built dorm with a built bed gives a colonist a bed to own, which describeColony
			// writes as " owns ".
			Module dorm = new Module(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeDorm>(), 0, center + new Vector3(-20.0f, 0.0f, 0.0f));
			dorm.onPlaced();
			dorm.onBuilt();
			ConstructionComponent bed = ConstructionComponent.create(dorm, TypeList<ComponentType, ComponentTypeList>.find<Bed>());
			bed.setPosition(dorm.getPosition());
			bed.onPlaced();
			bed.onBuilt();
			// The four panels are only placed, never built, and are linked to the dorm. Colonists
			// must therefore bring materials to them, which gives the carrying, Busy resources and
			// interactions the loop below waits for.
			for (int i = 0; i < 4; ++i)
			{
				Module panel = new Module(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeSolarPanel>(), 0, center + new Vector3(20.0f, 0.0f, i * 12.0f));
				panel.onPlaced();
				Construction.link(panel, dorm);
			}
			// The last line of describeColony reads each of these settings, so the comparison
			// after loading also checks that they were saved and restored.
			Singleton<Colony>.getInstance().getLandingPermissions().getMerchantRefBool().set(false);
			Singleton<TechManager>.getInstance().acquireTech(TypeList<Tech, TechList>.find<TechDriller>());
			Singleton<SecurityManager>.getInstance().getCombatRefBool(TypeList<Specialization, SpecializationList>.find<Worker>()).set(true);
			Singleton<ManufactureLimits>.getInstance().getLimitEnabled(TypeList<ResourceType, ResourceTypeList>.find<Meal>()).set(true);
			Singleton<ManufactureLimits>.getInstance().getLimit(TypeList<ResourceType, ResourceTypeList>.find<Meal>()).set(7);

			// Until materials lie on a site, some are carried and a panel is being built.
			for (int i = 0; i < 3000 && !(Character.getCharacters().Exists(c => c.isLoaded()) && Resource.getResources().Exists(r => r.getState() == Resource.State.Busy) && Construction.getConstructions().Exists(c => c.anyInteractions())); ++i)
			{
				Game.frame();
			}

			// The quick-save key saves before its frame runs the colony, and Continue reads it back
			// in the frame of the click, before the next frame runs it.
			List<string> saved = describeColony();
			// The loop stops after at most 3000 frames; these asserts fail if it gave up, and
			// confirm the snapshot holds a carried resource, a panel under work, an owned bed and
			// a Busy resource.
			Assert.Contains(saved, line => line.Contains("carrying"));
			Assert.Contains(saved, line => line.StartsWith("Solar Panel") && !line.EndsWith("interactions 0"));
			Assert.Contains(saved, line => line.Contains(" owns "));
			Assert.Contains(saved, line => line.Contains(" Busy "));
			Game.key(KeyCode.F9);
			// Escape, Exit and OK leave to the title, the same way Dispose does.
			Game.key(KeyCode.Escape);
			Game.click("Exit");
			Game.click("OK");
			// press runs only the frame of the click, so describeColony sees the colony as loaded
			// before any later frame has advanced it; release then runs the next frame.
			press("Continue");
			Assert.Equal(saved, describeColony());
			release();

			// Over 300 frames the clock must move more than 9 seconds, so the loaded colony is
			// running, and the character count must still be 13.
			float gameTime = Singleton<Colony>.getInstance().getGameTime();
			Game.frames(300);
			Assert.True(Singleton<Colony>.getInstance().getGameTime() > gameTime + 9.0f);
			Assert.Equal(13, Character.getCharacters().Count);
		}

		[Fact]
		public void AMerchantOnThePadIsStillThereAfterLoading()
		{
			startColony("Calm planet");
			Vector3 center = Singleton<TerrainGenerator>.getInstance().getCenter();
			// The pad, linked to a built solar panel, is where the merchant lands.
			Module pad = new Module(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeLandingPad>(), 0, center + new Vector3(0.0f, 0.0f, 30.0f));
			Module panel = new Module(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeSolarPanel>(), 0, center + new Vector3(0.0f, 0.0f, 45.0f));
			foreach (Module module in new[] { pad, panel })
			{
				module.onPlaced();
				module.onBuilt();
			}
			Construction.link(pad, panel);
			// The colony has no base to live in, so its colonists' needs are kept met.
			Time.timeScale = 60.0f;
			// The loop runs for up to 400 frames, until a merchant ship exists and has landed;
			// oxygen is refilled before every frame.
			for (int i = 0; i < 400 && (Ship.getFirstOfType<MerchantShip>() == null || !Ship.getFirstOfType<MerchantShip>().isLanded()); ++i)
			{
				foreach (Character colonist in Character.getCharacters())
				{
					colonist.restoreStatus(CharacterIndicator.Oxygen, 1.0f);
				}
				Game.frame();
			}
			// The trade window closes and the merchant waits.
			Game.key(KeyCode.Escape);
			// The merchant's id, name, commission, stock value, traded flag and position must all
			// match after loading, so the same ship comes back rather than a new one.
			string saved = describe(Ship.getFirstOfType<MerchantShip>());
			Game.key(KeyCode.F9);
			Game.key(KeyCode.Escape);
			Game.click("Exit");
			Game.click("OK");
			Game.click("Continue");

			Assert.Equal(saved, describe(Ship.getFirstOfType<MerchantShip>()));
			// Exactly one LandingShip is present after the load.
			Assert.Equal(1, Ship.getCountOfType<LandingShip>());
		}

		[Fact]
		public void QuickSavesRotateThroughThreeSlots()
		{
			startColony("Calm planet");
			// Four quick saves share three slots, so the fourth reuses quick1. The list order is
			// therefore quick1 (fourth save), quick3 (third), quick2 (second).
			for (int i = 1; i <= 4; ++i)
			{
				Game.key(KeyCode.F9);
			}

			List<SaveData> saves = SaveData.loadAll();
			Assert.Equal(new[] { "quick1.sav", "quick3.sav", "quick2.sav" }, saves.ConvertAll(save => save.getName()));
			// The message of the last quick save is still drawn.
			Assert.NotNull(DrawRecord.find("Game saved"));
		}

		[Fact]
		public void TheGameSavesItselfAfterFifteenMinutes()
		{
			startColony("Calm planet");
			// A frame is two seconds; the colonists, with no base to breathe in, are kept breathing.
			Time.timeScale = 60.0f;
			// At two seconds a frame, 440 frames are 880 seconds, under the 900 of fifteen
			// minutes, so no autosave exists yet. The 20 more frames reach 920 seconds.
			for (int i = 0; i < 440; ++i)
			{
				Character.getCharacters().ForEach(c => c.restoreStatus(CharacterIndicator.Oxygen, 1.0f));
				Game.frame();
			}
			Assert.False(File.Exists(SaveData.FolderName + "/auto1.sav"));
			Game.frames(20);
			// The autosave must read as a valid save, not merely exist as a file.
			Assert.True(new SaveData(SaveData.FolderName + "/auto1.sav", DateTime.Now).isValid());
		}

		[Fact]
		public void LoadListsTheSavesNewestFirstFlagsOtherVersionsAndDeletes()
		{
			startColony("Calm planet");
			Directory.CreateDirectory(SaveData.FolderName);
			// This save is written by hand with version 7 and given a last-write time one day
			// back, so it is older than the save made next and must be listed second.
			File.WriteAllText(SaveData.FolderName + "/save9.sav", "<save version=\"7\"><metadata><base-name value=\"Old\"/><planet-index value=\"1\"/></metadata></save>");
			File.SetLastWriteTime(SaveData.FolderName + "/save9.sav", DateTime.Now.AddDays(-1));
			Game.key(KeyCode.Escape);
			Game.click("Save");
			// Destroying a character after saving makes the colony differ from save1. The count
			// going from 12 back to 13 later shows that save1 was loaded.
			Character.getCharacters()[0].destroy();
			Game.key(KeyCode.Escape);
			Game.click("Load");

			// Save rows are the buttons whose text contains " - ", taken in the order drawn in the
			// last frame.
			List<DrawRecord> rows = DrawRecord.lastFrame.FindAll(d => d.kind == "Button" && d.text != null && d.text.Contains(" - "));
			Assert.StartsWith("Calm planet - save1 - ", rows[0].text);
			Assert.StartsWith("Old - save9 - ", rows[1].text);
			Assert.EndsWith("(not valid)", rows[1].text);
			// With the newest save selected, its screenshot is shown.
			Assert.NotNull(DrawRecord.find("Screenshot"));

			// The old save cannot be loaded, only deleted.
			Game.clickAt(rows[1].rect.center);
			Assert.Null(DrawRecord.find("Screenshot"));
			Game.click("Load");
			// The count is still 12 after Load, so the invalid save did nothing.
			Assert.Equal(12, Character.getCharacters().Count);
			// Delete removes both the file and its row.
			Game.click("Delete");
			Assert.False(File.Exists(SaveData.FolderName + "/save9.sav"));
			Assert.Null(DrawRecord.find("Old - "));

			// Load now takes save1 and brings back the destroyed character; the game is left
			// running, not paused.
			Game.click("Load");
			Assert.Equal(13, Character.getCharacters().Count);
			Assert.False(Singleton<TimeManager>.getInstance().isPaused());
		}

		[Fact]
		public void ASandstormInProgressGoesOnAfterLoading()
		{
			startColony("Restless planet");
			// The storm is triggered and runs for 30 frames, so it is under way when F9 saves.
			SandstormManager.getInstance().triggerSandstorm();
			Game.frames(30);
			Game.key(KeyCode.F9);
			Game.key(KeyCode.Escape);
			Game.click("Exit");
			Game.click("OK");
			Game.click("Continue");

			// After Continue the storm is still on with an intensity above zero, and its alert is
			// drawn again.
			Assert.True(SandstormManager.getInstance().isSandstormInProgress());
			Assert.True(SandstormManager.getInstance().getIntensity() > 0.0f);
			Assert.NotNull(DrawRecord.find(StringList.get("message_sandstorm_now")));
		}

		[Fact]
		public void TheListReadsOnlyTheHeadOfASave()
		{
			Directory.CreateDirectory(SaveData.FolderName);
			string path = SaveData.FolderName + "/save1.sav";
			// The file breaks off inside the colony element, so it is not well-formed XML. It
			// still counts as valid, with its planet index and screenshot width read, so the list
			// reads no further than the head.
			File.WriteAllText(path, "<save version=\"8\"><metadata><base-name value=\"Calm planet\"/><planet-index value=\"2\"/></metadata><screenshot width=\"4\" height=\"2\"></screenshot><colony><broken");
			SaveData save = SaveData.loadAll()[0];
			Assert.True(save.isValid());
			Assert.Equal(2, save.getPlanetIndex());
			Assert.Equal(4, save.getScreenshot().width);

			// A file without a version gives -1, and getMostRecentSave then offers no save.
			File.WriteAllText(path, "not a save");
			Assert.Equal(-1, Serialization.getVersionNumber(path));
			Assert.Null(SaveData.getMostRecentSave(out int planetIndex));
		}

		/// <summary>
		/// Characters in their order, the constructions with their components, and the resources
		/// (those in containers come back after the others, so these are sorted).
		/// </summary>
		private static List<string> describeColony()
		{
			List<string> lines = new List<string>();
			foreach (Character character in Character.getCharacters())
			{
				// Positions use three decimals and indicators four, so float noise below that
				// precision does not fail the comparison while a real change does.
				string line = character.GetType().Name + " " + character.getName() + " " + character.getSpecialization().GetType().Name + " " + describe(character.getPosition()) + " " + character.getLocation();
				foreach (Indicator indicator in character.getIndicators())
				{
					// Null indicator slots add nothing, so each line keeps the same shape before
					// and after loading.
					line += (indicator != null) ? " " + indicator.getValue().ToString("F4") : "";
				}
				line += (character.isLoaded() ? " carrying " + character.getLoadedResource().getName() : "") + " interactions " + character.getInteractionCount();
				// Only humans are asked for a bed. The bed's id ties its owner to the component
				// listed under its construction.
				ConstructionComponent bed = (character is Human) ? ((Human)character).findOwnedComponent(ConstructionComponent.FlagBed) : null;
				line += (bed != null) ? " owns " + bed.getId() : "";
				lines.Add(line);
			}
			foreach (Construction construction in Construction.getConstructions())
			{
				// Link and interaction counts catch a load that rebuilt a construction but lost
				// its links or its work in progress.
				string line = construction.getName() + " " + construction.getId() + " " + construction.getState() + " " + describe(construction.getPosition()) + " links " + construction.getLinkCount() + " interactions " + construction.getInteractionCount();
				for (int i = 0; i < construction.getComponentCount(); ++i)
				{
					ConstructionComponent component = construction.getComponent(i);
					line += " " + component.getName() + " " + component.getId() + " " + component.getState() + " " + describe(component.getPosition());
				}
				lines.Add(line);
			}
			List<string> resources = Resource.getResources().ConvertAll(resource => resource.getName() + " " + resource.getState() + " " + describe(resource.getGameObject().transform.position));
			// Sorting makes the comparison independent of the order in which resources are listed.
			resources.Sort();
			lines.AddRange(resources);
			// Game time to three decimals and time of day to five catch a clock restored even
			// slightly off.
			lines.Add("time " + Singleton<Colony>.getInstance().getGameTime().ToString("F3") + " " + Singleton<EnvironmentManager>.getInstance().getTimeOfDay().ToString("F5"));
			ResourceType meal = TypeList<ResourceType, ResourceTypeList>.find<Meal>();
			// This line holds the settings that the first test changes.
			lines.Add("merchants " + Singleton<Colony>.getInstance().getLandingPermissions().areMerchantsAllowed() + " techs " + Singleton<TechManager>.getInstance().getAcquiredTechs().Count
				+ " worker combat " + Singleton<SecurityManager>.getInstance().isSpecializationCombating(TypeList<Specialization, SpecializationList>.find<Worker>())
				+ " meal limit " + Singleton<ManufactureLimits>.getInstance().getLimitEnabled(meal).get() + " " + Singleton<ManufactureLimits>.getInstance().getLimit(meal).get());
			return lines;
		}

		private static string describe(MerchantShip merchant)
		{
			return merchant.getId() + " " + merchant.getName() + " " + merchant.getCommission() + " " + merchant.getStock().getValue() + " " + merchant.isTraded() + " " + describe(merchant.getPosition());
		}

		private static string describe(Vector3 position)
		{
			// Three fixed decimals per axis, shared by characters, constructions, resources and
			// the merchant.
			return position.x.ToString("F3") + " " + position.y.ToString("F3") + " " + position.z.ToString("F3");
		}

		private static void startColony(string planet)
		{
			Game.click("New game");
			Game.click(planet);
			// The new colony runs for 60 frames before the test acts on it.
			Game.frames(60);
		}

		private static void press(string text)
		{
			// The mouse goes to the centre of the button as drawn in the last frame; if no such
			// button was drawn, this throws.
			Vector2 point = DrawRecord.find(text).rect.center;
			Input.setMouseGuiPosition(point.x, point.y);
			Input.pressMouse(0);
			Game.frame();
		}

		private static void release()
		{
			Input.releaseMouse(0);
			Game.frame();
		}
	}
}
