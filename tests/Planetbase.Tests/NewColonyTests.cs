/*
 * Founds a colony from the title in the constructor and checks the exterior navigation graph. One
 * test checks that a colonist walks around a blocked node; the other, that an idle colonist leaves
 * the inactive ground it landed on. mGraph is read when the class is created, before the
 * constructor body starts the game.
 */
using System;
using UnityEngine;
using Xunit;

namespace Planetbase.Tests
{
	/// <summary>
	/// Each test founds a colony on the calm planet from the title and leaves it through the game
	/// menu.
	/// </summary>
	public class NewColonyTests : IDisposable
	{
		private NavigationGraph mGraph = NavigationGraph.getExterior();

		public NewColonyTests()
		{
			Game.start();
			Game.click("New game");
			Game.click("Calm planet");
		}

		public void Dispose()
		{
			Game.key(KeyCode.Escape);
			Game.click("Exit");
			Game.click("OK");
			Assert.NotNull(DrawRecord.find("New game"));
		}

		[Fact]
		public void AColonistWalksAroundABlockedNode()
		{
			Game.frames(150);
			Character colonist = Character.getCharacters().Find(c => c is Colonist);
			Vector3 start = mGraph.findNearestNode(colonist.getPosition()).getPosition();
			Vector3 step = new Vector3(NavigationGraph.Separation, 0.0f, 0.0f);
			// The node four separations along the straight line is blocked; the target is eight
			// separations along it.
			Vector3 blocked = mGraph.findNearestNode(start + step * 4.0f).getPosition();
			Vector3 end = start + step * 8.0f;
			mGraph.addBlocker(blocked, 1.0f);

			Assert.True(colonist.startWalking(new Target(end, Location.Exterior)));
			float nearest = float.MaxValue;
			// Tracks the closest approach to the blocked node while the colonist walks, for at
			// most 300 frames.
			for (int i = 0; i < 300 && colonist.getState() == Character.State.Walking; ++i)
			{
				Game.frame();
				nearest = Mathf.Min(nearest, (colonist.getPosition() - blocked).magnitude);
			}
			// The blocker is removed with the same radius it was added with, before the asserts.
			mGraph.removeBlocker(blocked, 1.0f);

			Assert.True((colonist.getPosition() - end).magnitude < 0.01f);
			// Reaching the target without ever coming within 2 units of the blocked node shows the
			// colonist walked around it.
			Assert.True(nearest > 2.0f);
		}

		[Fact]
		public void AnIdleColonistsAiWalksItOffTheShipsGround()
		{
			Character colonist = Character.getCharacters().Find(c => c is Colonist);
			Vector3 landed = colonist.getPosition();
			// FlagIncludeInactive is needed to find the inactive node under the landing spot.
			Assert.False(mGraph.findNearestNode(landed, NavigationGraph.FlagIncludeInactive).isActive());

			Game.frames(150);

			Assert.True((colonist.getPosition() - landed).magnitude > 1.0f);
			Assert.True(mGraph.findNearestNode(colonist.getPosition(), NavigationGraph.FlagIncludeInactive).isActive());
			Assert.Equal(Character.State.Idle, colonist.getState());
			Assert.Null(colonist.getTarget());
		}
	}
}
