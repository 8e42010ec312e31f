/*
 * Exercises game subsystems through xUnit facts: the navigation grid's links, the GUI ticker's
 * cycling, message condensation in the log, and full colony runs. The colony runs use Game helpers
 * to create a colony, advance frames, press keys, click GUI controls and leave. They keep their
 * readings in locals and assert only after Game.leave, so a failing assertion cannot skip leaving.
 * The module helper places, links and then builds each module.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Planetbase.Tests
{
	public class SlipsTests
	{
		[Fact]
		public void TheGridLinksColumnOneToItsUpperLeftNeighbour()
		{
			NavigationGraph graph = new NavigationGraph();
			graph.createGrid(Vector3.zero);
			// The corner lies half of NodeCount node spacings back along both x and z from the
			// origin the grid was created at.
			Vector3 corner = new Vector3(-NavigationGraph.NodeCount / 2, 0.0f, -NavigationGraph.NodeCount / 2) * NavigationGraph.Separation;
			NavigationNode upperLeft = graph.findNearestNode(corner);
			// Stepping one Separation along both x and z from the corner finds its diagonal
			// neighbour, the node in column one of row one.
			NavigationNode node = graph.findNearestNode(corner + new Vector3(1.0f, 0.0f, 1.0f) * NavigationGraph.Separation);

			// getLinks is copied into a list so that Assert.Contains can search it.
			Assert.Contains(upperLeft, new List<NavigationNode>(node.getLinks()));
		}

		[Fact]
		public void TheTickerStartsEachCycleWithItsFirstItem()
		{
			GuiTicker ticker = new GuiTicker();
			ticker.setVisible(true);
			for (int i = 0; i < 5; ++i)
			{
				// Each update passes zero elapsed time, and the assertion expects item 4 to repeat
				// item 0, which is a cycle of four items.
				ticker.update(0.0f);
			}

			Assert.Equal(ticker.getItem(0).getContent().tooltip, ticker.getItem(4).getContent().tooltip);

			// The only resource type runs out as the ticker reaches water storage: the cycle goes on.
			Resource metal = Resource.create(TypeList<ResourceType, ResourceTypeList>.find<Metal>(), Vector3.zero, Location.Exterior);
			ticker = new GuiTicker();
			ticker.setVisible(true);
			for (int i = 0; i < 4; ++i)
			{
				ticker.update(0.0f);
			}
			// The only resource is destroyed after four updates, and the ticker is then expected
			// to restart its cycle, so item 5 repeats item 1.
			metal.destroy();
			ticker.update(0.0f);
			ticker.update(0.0f);
			Assert.Equal(ticker.getItem(1).getContent().tooltip, ticker.getItem(5).getContent().tooltip);
		}

		[Fact]
		public void ACondensedAlertPointsAtTheNewestAlert()
		{
			// All three alerts share one condensed message, which should end at the newest alert's
			// position (2,2,2) with a count of 3.
			Message condensed = new Message("condensed", 0);
			MessageLog log = Singleton<MessageLog>.getInstance();
			foreach (Vector3 position in new[] { Vector3.zero, Vector3.one, Vector3.one * 2.0f })
			{
				Message message = new Message("alert " + position, null, null, position);
				message.setCondensedMessage(condensed);
				log.addMessage(message);
			}

			Assert.Equal(Vector3.one * 2.0f, condensed.getTargetPosition());
			Assert.Equal(3, condensed.getCondensationCount());
		}

		[Fact]
		public void TheGridWindowsDisableKeepsTheAirMadeAndItsGaugeCountsOnlyTheAirMade()
		{
			Game.newColony("Calm planet");
			Module airlock = module<ModuleTypeAirlock>(0, new Vector3(1016.0f, 0.0f, 1000.0f), null);
			module<ModuleTypeSolarPanel>(2, new Vector3(1016.0f, 0.0f, 1013.0f), airlock);
			Module extractor = module<ModuleTypeWaterExtractor>(1, new Vector3(1004.0f, 0.0f, 1018.0f), airlock);
			module<ModuleTypeOxygenGenerator>(2, new Vector3(1014.0f, 0.0f, 988.0f), airlock);
			// The first oxygen generator is a milestone, shown in a cinematic.
			Game.frame();
			// The wait, with a limit of 30.0, lets the cinematic end so that the key press and
			// click reach the game.
			Game.runUntil(() => CameraManager.getInstance().getCinematic() == null, 30.0f);

			Game.key(KeyCode.F3);
			Game.click("Disable");
			// Ten frames let the GUI redraw before the gauge label is looked up among the drawn
			// records.
			Game.frames(10);
			bool made = DrawRecord.find("Oxygen balance 10 / 12") != null;
			// Once the water extractor is off, the second figure of the label must fall to zero.
			extractor.setEnabled(false);
			Game.frames(10);
			bool noneMade = DrawRecord.find("Oxygen balance 10 / 0") != null;
			Game.leave();

			Assert.True(made);
			Assert.True(noneMade);
		}

		[Fact]
		public void TheColonistsJustOutOfTheColonyShipOnItsNearSideAreSelectedByAClick()
		{
			Game.newColony("Calm planet");
			Game.frames(150);
			Vector3 camera = Camera.main.transform.position;
			float shipDistance = (Ship.getFirstOfType<ColonyShip>().getPosition() - camera).magnitude;
			// Colonists nearer the camera than the colony ship count as being on the ship's near
			// side.
			List<Character> near = Character.getCharacters().FindAll(c => c is Colonist && (c.getPosition() - camera).magnitude < shipDistance);
			List<Selectable> selected = new List<Selectable>();
			foreach (Character colonist in near)
			{
				Vector3 point = Camera.main.WorldToScreenPoint(colonist.getPosition());
				// WorldToScreenPoint measures y from the bottom of the screen, so y is flipped for
				// clickAt.
				Game.clickAt(new Vector2(point.x, Screen.height - point.y));
				selected.Add(Selection.getSelected());
			}
			Game.leave();

			// NotEmpty keeps TrueForAll from passing on an empty list.
			Assert.NotEmpty(near);
			Assert.True(selected.TrueForAll(s => s is Colonist));
		}

		[Fact]
		public void MeteorsFallHalfAsOftenOnTheRestlessPlanet()
		{
			Game.newColony("Restless planet");
			bool early = Game.runUntil(() => GameObject.all.Exists(o => o.name == "Meteor 1"), 9.0f, 0.1f);
			// The second wait continues for 2.0 after the first, so the first meteor must appear
			// between the two limits.
			bool later = Game.runUntil(() => GameObject.all.Exists(o => o.name == "Meteor 1"), 2.0f, 0.1f);
			Game.leave();

			Assert.False(early);
			Assert.True(later);
		}

		/// <summary>
		/// The module is placed, then linked when a link is given, and only then built; a null link
		/// leaves it standalone, as for the airlock.
		/// </summary>
		private static Module module<T>(int size, Vector3 position, Construction link) where T : ModuleType
		{
			Module module = new Module(TypeList<ModuleType, ModuleTypeList>.find<T>(), size, position);
			module.onPlaced();
			if (link != null)
			{
				Construction.link(module, link);
			}
			module.onBuilt();
			return module;
		}
	}
}
