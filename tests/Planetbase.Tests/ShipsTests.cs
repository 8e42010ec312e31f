/*
 * Runs whole colonies to check ship arrivals, visitors, merchants, intruders and disasters. start
 * founds a colony through Game.newColony and places a landing pad 40 units off the terrain centre
 * with a linked solar panel, both finished by addModule. It keeps that centre and the pad in
 * fields for the tests. Tests change landing permissions or other settings, run game time with
 * Game.runColony or Game.runColonyUntil, whose result tells whether the condition came true in
 * time, and read the outcome from characters, ships, resources, the message log and what was
 * drawn. Dispose leaves through Game.leave and checks that the title is back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Planetbase.Tests
{
	/// <summary>
	/// Ships, visitors, merchants, intruders and disasters. Each test founds a colony, builds a
	/// powered landing pad the way builders finish it, runs the game with the engine's time sped up
	/// (a frame is a second) and leaves through the game menu.
	/// </summary>
	public class ShipsTests : IDisposable
	{
		/// <summary>
		/// The terrain centre plus 40 on x; every module of a test is placed relative to it.
		/// </summary>
		private Vector3 mCenter;
		/// <summary>
		/// Set by start and used for selection, links and as a meteor target.
		/// </summary>
		private Module mLandingPad;

		private void start(string planet)
		{
			Game.newColony(planet);
			Game.frames(2);
			mCenter = Singleton<TerrainGenerator>.getInstance().getCenter() + new Vector3(40.0f, 0.0f, 0.0f);
			mLandingPad = addModule<ModuleTypeLandingPad>(mCenter);
			Construction.link(mLandingPad, addModule<ModuleTypeSolarPanel>(mCenter + new Vector3(0.0f, 0.0f, 15.0f)));
		}

		public void Dispose()
		{
			Game.leave();
			Assert.NotNull(DrawRecord.find("New game"));
		}

		[Fact]
		public void ColonistsLandOnThePadInTheSharesSetWhenAllowed()
		{
			start("Calm planet");
			LandingPermissions permissions = Colony.getInstance().getLandingPermissions();
			// With colonist ships refused, a full ship period plus 10 seconds must bring no new
			// colonist.
			permissions.getColonistRefBool().set(false);
			int colonists = Character.getCountOfType<Colonist>();

			Game.runColony(GameplayConstants.ColonistShipPeriod + 10.0f);
			Assert.Equal(colonists, Character.getCountOfType<Colonist>());

			permissions.getColonistRefBool().set(true);
			// Medic gets 100 and every other specialization 0, so every colonist on the next ship
			// should be a medic.
			foreach (Specialization specialization in SpecializationList.getColonistSpecializations())
			{
				permissions.getSpecializationPercentage(specialization).set(specialization is Medic ? 100 : 0);
			}
			// The characters present beforehand are noted so the new arrivals can be told apart;
			// between 2 and 5 must land.
			List<Character> before = new List<Character>(Character.getCharacters());
			Assert.True(Game.runColonyUntil(() => Character.getCountOfType<Colonist>() > colonists, GameplayConstants.ColonistShipPeriod + 10.0f));

			List<Character> landed = Character.getCharacters().FindAll(c => !before.Contains(c));
			Assert.InRange(landed.Count, 2, 5);
			Assert.True(landed.TrueForAll(c => c.getSpecialization() is Medic));
		}

		[Fact]
		public void ThePadsPanelAndTheKeysOpenTheWindowsWhoseSettingsAct()
		{
			start("Calm planet");
			Selection.setSelected(mLandingPad);
			// One frame after the pad is selected, its panel is drawn, and the permissions window
			// is opened from it.
			Game.frames(1);
			Game.click("Landing permissions (");
			Game.click("Colonists");
			// One click on the toggle leaves colonists refused.
			Assert.False(Colony.getInstance().getLandingPermissions().areColonistsAllowed());

			Game.key(KeyCode.F6);
			Specialization worker = TypeList<Specialization, SpecializationList>.find<Worker>();
			Assert.False(Singleton<SecurityManager>.getInstance().isSpecializationCombating(worker));
			// clickToggle finds the Worker combat toggle through its label's row.
			clickToggle("Worker");
			Assert.True(Singleton<SecurityManager>.getInstance().isSpecializationCombating(worker));

			Module factory = addModule<ModuleTypeFactory>(mCenter + new Vector3(0.0f, 0.0f, -15.0f));
			ConstructionComponent workshop = ConstructionComponent.create(factory, TypeList<ComponentType, ComponentTypeList>.find<BotWorkshop>());
			ManufactureLimits limits = Singleton<ManufactureLimits>.getInstance();
			Assert.True(limits.isUnderLimit(workshop));
			Game.key(KeyCode.F7);
			clickToggle("Bots");
			// After as many presses as there are bots, isUnderLimit is false; one more press makes
			// it true, so the limit is weighed against the bots that exist.
			for (int i = 0; i < Character.getCountOfType<Bot>(); ++i)
			{
				Game.click("Bots", "+");
			}
			Assert.False(limits.isUnderLimit(workshop));
			Game.click("Bots", "+");
			Assert.True(limits.isUnderLimit(workshop));
		}

		[Fact]
		public void AVisitorEventsGuestsLandAsDescribedAndPayWhenTheyGoBackAboard()
		{
			List<Character> guests = landGuests();
			Assert.InRange(guests.Count, GameplayConstants.MinEventVisitorCount, GameplayConstants.MaxEventVisitorCount);
			// Each guest arrives either with a condition or with nutrition below full.
			Assert.True(guests.TrueForAll(g => g.getCondition() != null || !g.isStatusMaxedOut(CharacterIndicator.Nutrition)));
			Game.runColony(10.0f);
			// As they landed, the guests keep their ship waiting 10 seconds later.
			Assert.Equal(1, Ship.getCountOfType<VisitorShip>());

			int coins = Resource.getTotalAmounts().getAmount(ResourceTypeList.CoinsInstance);
			// With conditions cleared and needs filled, the guests must board, and the ship must
			// leave within 120 seconds.
			foreach (Character guest in guests)
			{
				guest.setCondition(null);
				foreach (CharacterIndicator indicator in new[] { CharacterIndicator.Health, CharacterIndicator.Nutrition, CharacterIndicator.Hydration, CharacterIndicator.Sleep, CharacterIndicator.Morale })
				{
					guest.restoreStatus(indicator, 1.0f);
				}
				// No need low: a little down in morale is not low.
				guest.decayIndicator(CharacterIndicator.Morale, 0.15f);
			}
			Assert.True(Game.runColonyUntil(() => Ship.getCountOfType<VisitorShip>() == 0, 120.0f));

			Assert.True(guests.TrueForAll(g => g.isDestroyed()));
			int paid = Resource.getTotalAmounts().getAmount(ResourceTypeList.CoinsInstance) - coins;
			// Each guest pays the 25 coins offered in the transmission; four guests, for example,
			// add 100.
			Assert.Equal(guests.Count * 25, paid);

			// An event with no type is saved without one and read back as the default.
			System.Xml.XmlDocument document = new System.Xml.XmlDocument();
			new VisitorEvent().serialize(document, "accepted-event");
			VisitorEvent read = new VisitorEvent();
			read.deserialize(document["accepted-event"]);
			Assert.IsType<VisitorEventSpatialAccidentVictims>(read.getVisitorEventType());
		}

		[Fact]
		public void AMerchantIsSentAwayOrTradesAndItsTechsAreListed()
		{
			start("Calm planet");
			// Colonist ships are refused so that only merchants use the pad; the 20 stored metal
			// units give the colony something to trade.
			Colony.getInstance().getLandingPermissions().getColonistRefBool().set(false);
			ResourceType metal = TypeList<ResourceType, ResourceTypeList>.find<Metal>();
			for (int i = 0; i < 20; ++i)
			{
				Resource.create(metal, mCenter + new Vector3(-10.0f, 0.0f, 10.0f), Location.Exterior).drop(Resource.State.Stored);
			}
			int metalCount = Resource.getTotalAmounts().getAmount(metal);
			// Seeding Unity's random state makes the sequence of merchants repeatable.
			UnityEngine.Random.InitState(1);

			// The first merchant, and others until an industrial one (who sells techs), are dismissed.
			MerchantShip merchantShip = null;
			// For i equal to 0 and 1 the name is not read, so the null merchantShip of the first
			// pass is never used and the first merchant is always dismissed. From i equal to 2 the
			// loop stops at an industrial merchant, or after 10 merchants.
			for (int i = 0; i < 10 && (i < 2 || merchantShip.getName() != "Industrial merchant"); ++i)
			{
				if (merchantShip != null)
				{
					Game.click("Dismiss");
					// A dismissed ship must be gone within 2 seconds before the next one is
					// awaited.
					Assert.True(Game.runColonyUntil(() => Ship.getCountOfType<MerchantShip>() == 0, 2.0f));
				}
				Assert.True(Game.runColonyUntil(() => DrawRecord.find("Merchant's stock") != null, GameplayConstants.MerchantShipPeriod + 10.0f));
				merchantShip = Ship.getFirstOfType<MerchantShip>();
				// The stock window pauses the game.
				Assert.True(Singleton<TimeManager>.getInstance().isPaused());
			}

			// Closed without trading, it waits; a click on it opens its window again.
			Game.key(KeyCode.Escape);
			Game.runColony(10.0f);
			Assert.False(merchantShip.isTraded());
			Assert.Equal(1, Ship.getCountOfType<MerchantShip>());
			Selection.setSelected(merchantShip);
			// One frame after the ship is selected, its stock window is drawn again.
			Game.frames(1);
			// Enough metal for a tech and the commission on it.
			Tech tech = TypeList<Tech, TechList>.get()[0];
			Game.click(tech.getName());
			// This is the metal needed for the tech's value plus the commission, rounded up. With
			// a commission of 20, a tech value of 500 and a metal value of 10: 120 × 500 / 100 =
			// 600, and 600 / 10 = 60 units.
			int sold = Mathf.CeilToInt((100 + merchantShip.getCommission()) * tech.getValue() / 100 / (float)metal.getValue());
			for (int i = 0; i < sold; ++i)
			{
				Game.click("Metal, value");
			}
			Game.click("Trade");

			Assert.True(Singleton<TechManager>.getInstance().isAcquired(tech));
			// The traded ship leaves within 300 seconds, and exactly the sold metal is gone from
			// the colony.
			Assert.True(Game.runColonyUntil(() => Ship.getCountOfType<MerchantShip>() == 0, 300.0f));
			Assert.Equal(metalCount - sold, Resource.getTotalAmounts().getAmount(metal));
			Game.click("Techs");
			// The bought tech's description is listed in the Techs window.
			Assert.NotNull(DrawRecord.find(tech.getDescription()));
		}

		[Fact]
		public void IntrudersLandAndAreMetByArmedGuards()
		{
			start("Calm planet");
			LandingPermissions permissions = Colony.getInstance().getLandingPermissions();
			// Every colonist share goes to guards, so the next ship brings guards, and the five
			// guns left outside are there for them to take.
			foreach (Specialization specialization in SpecializationList.getColonistSpecializations())
			{
				permissions.getSpecializationPercentage(specialization).set(specialization is Guard ? 100 : 0);
			}
			for (int i = 0; i < 5; ++i)
			{
				Resource.create(TypeList<ResourceType, ResourceTypeList>.find<Gun>(), mCenter + new Vector3(-10.0f, 0.0f, -10.0f), Location.Exterior).drop(Resource.State.Idle);
			}
			Assert.True(Game.runColonyUntil(() => Character.getCountOfSpecialization(TypeList<Specialization, SpecializationList>.find<Guard>()) > 0, GameplayConstants.ColonistShipPeriod + 10.0f));
			// Once guards are in, further colonist and merchant ships are refused.
			permissions.getColonistRefBool().set(false);
			permissions.getMerchantRefBool().set(false);
			List<Character> guards = Character.getCharacters().FindAll(c => c.getSpecialization() is Guard);
			// The guards have up to 60 seconds to arm themselves.
			Assert.True(Game.runColonyUntil(() => guards.TrueForAll(g => g.hasStatusFlag(CharacterStatus.Armed)), 60.0f));

			// The intruder alert must come within the intruder period plus its variance.
			Assert.True(Game.runColonyUntil(() => Singleton<MessageLog>.getInstance().contains(Message.Intruders), GameplayConstants.IntruderPeriod + GameplayConstants.IntruderPeriodVariance, 5.0f));
			Assert.True(Game.runColonyUntil(() => Character.getCountOfSpecialization(SpecializationList.IntruderInstance) > 0, 1.0f));
			List<Character> intruders = Character.getCharacters().FindAll(c => c.getSpecialization() is Intruder);
			Assert.True(intruders.TrueForAll(i => i.hasStatusFlag(CharacterStatus.Armed)));

			// The intruders must die within half the exterior oxygen decay time, and of combat
			// wounds, so the guards killed them rather than the air outside.
			Assert.True(Game.runColonyUntil(() => intruders.TrueForAll(i => i.isDead()), GameplayConstants.HumanOxygenExteriorDecayTime * 0.5f));
			Assert.True(intruders.TrueForAll(i => i.getCondition() is ConditionCombatWounds));
			Assert.True(Game.runColonyUntil(() => Singleton<MessageLog>.getInstance().contains(Message.IntrudersKilled), 2.0f));
		}

		[Fact]
		public void ASecondRaidIsAlertedToo()
		{
			start("Calm planet");
			MessageLog messageLog = Singleton<MessageLog>.getInstance();
			for (int i = 0; i < 2; ++i)
			{
				// The alert is added and shown, then must clear within its display time plus one
				// second. Doing this twice checks that a second raid is alerted like the first.
				messageLog.addMessage(Message.Intruders);
				Game.runColony(1.0f);
				Assert.True(messageLog.contains(Message.Intruders));
				Assert.True(Game.runColonyUntil(() => !messageLog.contains(Message.Intruders), Message.DefaultTime + 1.0f));
			}
		}

		[Fact]
		public void AColonistNotSetToFightFleesAnIntruderInside()
		{
			start("Calm planet");
			Character worker = Character.getCharacters().Find(c => c.getSpecialization() is Worker);
			// The worker is switched to the other location and left idle, and an intruder is
			// placed 5 units away inside.
			worker.switchLocation();
			worker.setIdle();
			Character intruder = Character.create(SpecializationList.IntruderInstance, worker.getPosition() + new Vector3(5.0f, 0.0f, 0.0f), Location.Interior);
			float distance = (worker.getPosition() - intruder.getPosition()).magnitude;
			Game.frames(1);

			Assert.NotNull(worker.getTarget());
			// After one frame the worker targets a point more than 20 units farther from the
			// intruder than where it stood: it flees rather than fights.
			Assert.True((worker.getTargetPosition() - intruder.getPosition()).magnitude > distance + 20.0f);
		}

		[Fact]
		public void MeteorsFallAndHitOrAreShotDownByALaserInRange()
		{
			start("Hostile planet");
			MeteorManager meteorManager = Singleton<MeteorManager>.getInstance();
			// The hostile planet sends meteors on its own within 6 seconds.
			Assert.True(Game.runColonyUntil(() => GameObject.all.Exists(o => o.name.StartsWith("Meteor")), 6.0f, 1.0f / 30.0f));

			// A meteor spawned on the pad must hit and damage it.
			meteorManager.spawnMeteor(mLandingPad.getPosition());
			Assert.True(Game.runColonyUntil(() => hasMessage("A meteor hit the Landing Pad"), 5.0f, 1.0f / 30.0f));
			Assert.True(mLandingPad.isDamaged(null));
			Assert.False(GameObject.all.Exists(o => o.name == "Meteor 2"));

			// F12 opens a menu where the 100% interception option is switched on. The same steps
			// at the end switch it off again, so later tests keep the normal chance.
			Game.key(KeyCode.F12);
			Game.click("100% meteor interception chance");
			Game.key(KeyCode.F12);
			Module laser = addModule<ModuleTypeLaser>(mCenter + new Vector3(15.0f, 0.0f, 0.0f));
			Construction.link(mLandingPad, laser);
			// A second laser, twice LaserRadius away, is left unlinked. findLaser finds nothing at
			// its own position, but returns the linked laser for a point 200 above the centre.
			Module far = addModule<ModuleTypeLaser>(mCenter + new Vector3(GameplayConstants.LaserRadius * 2.0f, 0.0f, 0.0f));
			Game.frames(1);
			Assert.Null(Module.findLaser(far.getPosition()));
			Assert.Equal(laser, Module.findLaser(mCenter + new Vector3(0.0f, 200.0f, 0.0f)));
			// With the pad repaired, a meteor aimed at it must be gone within two frames, and the
			// pad must stay undamaged.
			mLandingPad.repair(1.0f);
			meteorManager.spawnMeteor(mLandingPad.getPosition());
			Game.frames(2);
			Assert.False(GameObject.all.Exists(o => o.name.StartsWith("Meteor") && (o.transform.position - mLandingPad.getPosition()).magnitude < 400.0f));
			Game.runColony(5.0f);
			Assert.False(mLandingPad.isDamaged(null));
			Game.key(KeyCode.F12);
			Game.click("100% meteor interception chance");
			Game.key(KeyCode.F12);
		}

		[Fact]
		public void StormsComeAfterTheirCountdownWithTheirAlertsAtNormalSpeed()
		{
			start("Hostile planet");
			Colony.getInstance().getLandingPermissions().getColonistRefBool().set(false);
			Colony.getInstance().getLandingPermissions().getMerchantRefBool().set(false);
			// Ships are refused. Whatever Alpha2 set, each storm's arrival must leave
			// Time.timeScale at 1.
			Game.key(KeyCode.Alpha2);
			SandstormManager sandstormManager = Singleton<SandstormManager>.getInstance();
			SolarFlareManager solarFlareManager = Singleton<SolarFlareManager>.getInstance();

			// There must be no sandstorm in the first 235 seconds and one within the next 250, so
			// it starts between 235 and 485 seconds of game time.
			Assert.False(Game.runColonyUntil(() => sandstormManager.isSandstormInProgress(), 4.0f * 60.0f - 5.0f));
			Assert.True(Game.runColonyUntil(() => sandstormManager.isSandstormInProgress(), 4.0f * 60.0f + 10.0f));
			Assert.Equal(1.0f, Time.timeScale);
			Assert.True(hasMessage("Sandstorm!"));
			Assert.True(GameObject.all.Exists(o => o.name.Contains("Sandstorm")));

			// The solar flare must follow within 24 more minutes.
			Assert.True(Game.runColonyUntil(() => solarFlareManager.isSolarFlareInProgress(), 24.0f * 60.0f));
			Assert.Equal(1.0f, Time.timeScale);
			Assert.True(hasMessage("Solar flare!"));
		}

		/// <summary>
		/// A visitor event's transmission is answered with OK and its guests land.
		/// </summary>
		private List<Character> landGuests()
		{
			start("Calm planet");
			// A radio antenna linked to the pad is added, and other ships are refused, so the only
			// ship to land is the event's.
			Construction.link(mLandingPad, addModule<ModuleTypeRadioAntenna>(mCenter + new Vector3(15.0f, 0.0f, 0.0f)));
			Colony.getInstance().getLandingPermissions().getColonistRefBool().set(false);
			Colony.getInstance().getLandingPermissions().getMerchantRefBool().set(false);
			// Seeded just before the event, it is a small group of injured miners, who pay 25 coins each.
			Game.runColony(GameplayConstants.EventPeriod - 5.0f);
			UnityEngine.Random.InitState(5);
			Assert.True(Game.runColonyUntil(() => DrawRecord.find("A ship asks to land") != null, 15.0f));
			// The offer of 25 coins is on screen before OK accepts it.
			Assert.NotNull(DrawRecord.find("Coins: 25"));
			Game.click("OK");
			Assert.True(Game.runColonyUntil(() => Character.getCountOfType<Guest>() > 0, 10.0f));
			return Character.getCharacters().FindAll(c => c is Guest);
		}

		private Module addModule<T>(Vector3 position) where T : ModuleType
		{
			Module module = new Module(TypeList<ModuleType, ModuleTypeList>.find<T>(), 0, position);
			module.onPlaced();
			// updateBuild is called in steps of 1 until it reports done, so the module is finished
			// without builders; the loop has no cap.
			module.startBuilding();
			while (!module.updateBuild(1.0f))
			{
			}
			return module;
		}

		private static bool hasMessage(string text)
		{
			MessageLog messageLog = Singleton<MessageLog>.getInstance();
			// The description must match exactly; an empty log gives false.
			for (int i = 0; i < messageLog.getMessageCount(); ++i)
			{
				if (messageLog.getMessage(i).getDescription() == text)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Clicks the toggle on the row of the label.
		/// </summary>
		private static void clickToggle(string label)
		{
			float y = DrawRecord.find(label).rect.y;
			// The toggle must share the label's rect y exactly. The last such toggle drawn is
			// clicked, and if none is found this throws.
			Game.clickAt(DrawRecord.lastFrame.FindLast(d => d.kind == "Toggle" && d.rect.y == y).rect.center);
		}
	}
}
