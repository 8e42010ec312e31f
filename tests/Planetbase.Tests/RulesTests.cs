/*
 * Founds a colony on the planet passed to start, which each test calls first. It checks storm and
 * flare damage and slowing, morale loss near a death, contagion within range, and colonist ships
 * turned away at low welfare. start sets mCenter forty units east of the terrain centre, and every
 * placement is made around it. Dispose leaves the colony and sets Time.timeScale back to 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Planetbase.Tests
{
	/// <summary>
	/// The gameplay rules of storms, deaths, contagion and colonist landings. Each test founds a
	/// colony, runs the game with the engine's time sped up (a frame is a second) and leaves through
	/// the game menu.
	/// </summary>
	public class RulesTests : IDisposable
	{
		/// <summary>
		/// A condition that only spreads: no game condition is contagious yet.
		/// </summary>
		private class ConditionContagious : ConditionType
		{
			public ConditionContagious()
			{
				mFlags = FlagContagious;
			}
		}

		private Vector3 mCenter;

		private void start(string planet)
		{
			Game.newColony(planet);
			Game.frames(2);
			mCenter = Singleton<TerrainGenerator>.getInstance().getCenter() + new Vector3(40.0f, 0.0f, 0.0f);
		}

		public void Dispose()
		{
			Game.leave();
			Time.timeScale = 1.0f;
		}

		[Fact]
		public void StormsHurtAndSlowThoseOutside()
		{
			start("Hostile planet");
			Character worker = Character.getCharacters().Find(c => c.getSpecialization() is Worker);
			worker.setPosition(mCenter);
			// Starts a sandstorm at once, then sends the worker 60 units east, outside.
			Singleton<SandstormManager>.getInstance().triggerSandstorm();
			worker.startWalking(mCenter + new Vector3(60.0f, 0.0f, 0.0f), Location.Exterior);
			float health = value(worker, CharacterIndicator.Health);
			Game.runColony(1.0f);
			// The position is taken after the first second; the next four seconds are walked at
			// the speed the storm slows to.
			Vector3 position = worker.getPosition();

			// Reaching a path node may cut a step short.
			Game.runColony(4.0f);
			float speed = GameplayConstants.HumanWalkingSpeed * worker.getSpecialization().getSpeedFactor() * GameplayConstants.SandstormSpeedFactor;
			// The distance must lie between 3 and 4 seconds' worth at that speed, with 0.01 to
			// spare.
			Assert.InRange((worker.getPosition() - position).magnitude, 3.0f * speed, 4.0f * speed + 0.01f);
			// Over the five seconds, health drops by 5 / SandstormHealthDecayTime, checked to
			// three decimals.
			Assert.Equal(5.0f / GameplayConstants.SandstormHealthDecayTime, health - value(worker, CharacterIndicator.Health), 3);

			Singleton<SolarFlareManager>.getInstance().triggerSolarFlare();
			health = value(worker, CharacterIndicator.Health);
			Game.runColony(5.0f);
			// With a solar flare as well, both losses add up over the next five seconds.
			Assert.Equal(5.0f / GameplayConstants.SandstormHealthDecayTime + 5.0f / GameplayConstants.SolarFlareHealthDecayTime, health - value(worker, CharacterIndicator.Health), 3);
		}

		[Fact]
		public void DeathSaddensNeighboursAndContagionSpreads()
		{
			start("Calm planet");
			List<Character> colonists = Character.getCharacters().FindAll(c => c is Colonist);
			Character dying = colonists[0];
			Character neighbour = colonists[1];
			Character far = colonists[2];
			dying.setPosition(mCenter);
			// The neighbour stands at half the morale radius and the far one at one and a half
			// times it.
			neighbour.setPosition(mCenter + new Vector3(GameplayConstants.DeathDecayMoraleRadius * 0.5f, 0.0f, 0.0f));
			far.setPosition(mCenter + new Vector3(GameplayConstants.DeathDecayMoraleRadius * 1.5f, 0.0f, 0.0f));
			float neighbourMorale = value(neighbour, CharacterIndicator.Morale);
			float farMorale = value(far, CharacterIndicator.Morale);
			// Out of oxygen and health, the next frame knocks it out and it dies.
			dying.decayIndicator(CharacterIndicator.Oxygen, 1.0f);
			dying.decayIndicator(CharacterIndicator.Health, 1.0f);
			Game.frame();
			Assert.True(dying.isDead());
			// Only the neighbour loses DeathDecayMoraleAmount of morale.
			Assert.Equal(GameplayConstants.DeathDecayMoraleAmount, neighbourMorale - value(neighbour, CharacterIndicator.Morale), 2);
			Assert.Equal(0.0f, farMorale - value(far, CharacterIndicator.Morale), 2);

			// The sick one stands among the others: the first half of them near, the rest beyond the
			// contagion distance from anyone near.
			List<Character> others = colonists.FindAll(c => c != dying && c != neighbour);
			Character sick = others[0];
			others.Remove(sick);
			// Seven others, for example, give three near and four beyond.
			List<Character> near = others.GetRange(0, others.Count / 2);
			List<Character> beyond = others.GetRange(near.Count, others.Count - near.Count);
			sick.setCondition(new ConditionContagious());
			Action place = () =>
			{
				sick.setPosition(mCenter);
				for (int i = 0; i < others.Count; ++i)
				{
					// Near ones stand at 0.3 and beyond ones at 1.5 times the contagion distance,
					// each a further 40 degrees around, so every beyond one is at least 1.2
					// distances from any near one.
					float distance = GameplayConstants.ContagionDistance * (near.Contains(others[i]) ? 0.3f : 1.5f);
					others[i].setPosition(mCenter + Quaternion.Euler(0.0f, i * 40.0f, 0.0f) * new Vector3(distance, 0.0f, 0.0f));
				}
			};
			// place runs every step, which keeps everyone where they were put. One second short of
			// the period, nobody has caught the condition.
			Game.runColonyUntil(() => { place(); return false; }, GameplayConstants.ContagionPeriod - 1.0f);
			Assert.True(others.TrueForAll(c => c.getCondition() == null));
			// Seeding the random generator makes the infection repeatable. At least one near
			// colonist must catch it, but not all of them.
			UnityEngine.Random.InitState(1);
			Game.runColonyUntil(() => { place(); return false; }, 1.0f);
			Assert.InRange(near.FindAll(c => c.getCondition() == sick.getCondition()).Count, 1, near.Count - 1);
			// Through five more periods, none of those beyond catches it.
			Game.runColonyUntil(() => { place(); return false; }, GameplayConstants.ContagionPeriod * 5.0f);
			Assert.True(beyond.TrueForAll(c => c.getCondition() == null));
		}

		[Fact]
		public void ColonistShipTurnedAwayAtLowWelfare()
		{
			start("Calm planet");
			Module landingPad = addModule<ModuleTypeLandingPad>(mCenter);
			Construction.link(landingPad, addModule<ModuleTypeSolarPanel>(mCenter + new Vector3(0.0f, 0.0f, 15.0f)));
			Colony.getInstance().getLandingPermissions().getMerchantRefBool().set(false);
			List<Character> colonists = Character.getCharacters().FindAll(c => c is Colonist);
			// Morale at zero drives welfare below the landing minimum, so after a ship period no
			// colonist has landed.
			colonists.ForEach(c => c.decayIndicator(CharacterIndicator.Morale, 1.0f));
			Game.runColony(GameplayConstants.ColonistShipPeriod + 10.0f);
			Assert.True(Colony.getInstance().getWelfareIndicator().getRatio() < GameplayConstants.MinStatusForColonistLanding);
			Assert.Equal(colonists.Count, Character.getCountOfType<Colonist>());

			// With morale restored, the next ship period brings new colonists.
			colonists.ForEach(c => c.restoreStatus(CharacterIndicator.Morale, 1.0f));
			Game.runColony(GameplayConstants.ColonistShipPeriod + 10.0f);
			Assert.True(Character.getCountOfType<Colonist>() > colonists.Count);
		}

		private static float value(Character character, CharacterIndicator indicator)
		{
			return character.getIndicators()[(int)indicator].getValue();
		}

		private Module addModule<T>(Vector3 position) where T : ModuleType
		{
			Module module = new Module(TypeList<ModuleType, ModuleTypeList>.find<T>(), 0, position);
			module.onPlaced();
			module.onBuilt();
			return module;
		}
	}
}
