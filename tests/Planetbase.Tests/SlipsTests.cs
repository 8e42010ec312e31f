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
			Vector3 corner = new Vector3(-NavigationGraph.NodeCount / 2, 0.0f, -NavigationGraph.NodeCount / 2) * NavigationGraph.Separation;
			NavigationNode upperLeft = graph.findNearestNode(corner);
			NavigationNode node = graph.findNearestNode(corner + new Vector3(1.0f, 0.0f, 1.0f) * NavigationGraph.Separation);

			Assert.Contains(upperLeft, new List<NavigationNode>(node.getLinks()));
		}

		[Fact]
		public void TheTickerStartsEachCycleWithItsFirstItem()
		{
			GuiTicker ticker = new GuiTicker();
			ticker.setVisible(true);
			for (int i = 0; i < 5; ++i)
			{
				ticker.update(0.0f);
			}

			Assert.Equal(ticker.getItem(0).getContent().tooltip, ticker.getItem(4).getContent().tooltip);
		}

		[Fact]
		public void ACondensedAlertPointsAtTheNewestAlert()
		{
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
	}
}
