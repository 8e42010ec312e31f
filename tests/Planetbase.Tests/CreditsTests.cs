/*
 * Opens the credits from the title, checks that the scaled game title starts the text and that no
 * "(h)" appears in it, then checks that thirty frames move the text up and that Back returns.
 */
using UnityEngine;
using Xunit;

namespace Planetbase.Tests
{
	public class CreditsTests
	{
		[Fact]
		public void CreditsScrollWithHeadings()
		{
			Game.start();
			Game.click("Credits");
			DrawRecord credits = DrawRecord.find("<size=");
			string title = StringList.get("game_title");
			Assert.StartsWith("<size=" + Singleton<GuiStyles>.getInstance().scaleDimension(26) + ">" + title + "</size>\n\n", credits.text);
			Assert.DoesNotContain("(h)", credits.text);

			for (int i = 0; i < 30; ++i)
			{
				Game.frame();
			}
			Assert.True(DrawRecord.find("<size=").rect.y < credits.rect.y);
			Game.click("Back");
			Assert.NotNull(DrawRecord.find("Credits"));
		}
	}
}
