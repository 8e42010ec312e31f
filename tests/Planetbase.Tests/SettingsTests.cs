/*
 * Checks that changes made in the Settings menu reach the stored profile and are read back by a
 * fresh Profile.
 */
using Xunit;

namespace Planetbase.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void SettingsAreKeptThroughTheProfile()
		{
			Profile profile = Singleton<Profile>.getInstance();
			int music = profile.getMusicVolumeSetting();
			int quality = profile.getQualitySetting();

			Game.start();
			Game.click("Settings");
			Game.click(StringList.get("music_volume"), "-");
			Game.click(StringList.get("quality"), "+");
			Game.click("Back");

			Profile saved = new Profile();
			// Music steps down with wrap (0 becomes 10); quality steps up with wrap (3 becomes 0).
			Assert.Equal((music + 10) % 11, saved.getMusicVolumeSetting());
			Assert.Equal((quality + 1) % 4, saved.getQualitySetting());
			Assert.NotNull(UnityEngine.DrawRecord.find("Credits"));
		}
	}
}
