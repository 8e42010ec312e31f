/*
 * Checks language loading in two ways: a language file written to the Strings folder is listed and
 * its tables are used, and the Settings language control switches to another language's tables.
 * Both tests restore the previous language in finally and then check that the English text is
 * back.
 */
using System.IO;
using Xunit;

namespace Planetbase.Tests
{
	public class StringListTests
	{
		[Fact]
		public void PlayerLanguageFileIsListedAndUsed()
		{
			string folder = Util.getFilesFolder() + "/Strings";
			Directory.CreateDirectory(folder);
			File.WriteAllText(folder + "/zz_main.xml", "<strings><string key=\"a\">(1) and (2)(n)!</string><string key=\"b\">main</string></strings>");
			File.WriteAllText(folder + "/zz_help.xml", "<strings><string key=\"b\">help</string></strings>");
			// No tutorial file: the other two are still read.
			Assert.Contains("zz", StringList.getAllLanguageCodes());

			Profile profile = Singleton<Profile>.getInstance();
			string language = profile.getLanguage();
			profile.setLanguage("zz");
			// init runs again after setLanguage so that the new language's tables are loaded.
			StringList.init();
			try
			{
				// (1) and (2) take the extra arguments, and (n) becomes a newline.
				Assert.Equal("x and y\n!", StringList.get("a", "x", "y"));
				Assert.Equal("main", StringList.get("b"));
				// A key that the language lacks comes back in square brackets.
				Assert.Equal("[settings]", StringList.get("settings"));
			}
			finally
			{
				profile.setLanguage(language);
				StringList.init();
			}
			Assert.Equal("Settings", StringList.get("settings"));
		}

		[Fact]
		public void SettingsLanguageStepLoadsThatLanguagesTables()
		{
			Profile profile = Singleton<Profile>.getInstance();
			Game.start();
			Game.click("Settings");
			Game.click(StringList.get("language"), "+");
			try
			{
				Assert.Equal("de", profile.getLanguage());
				Assert.Equal("Einstellungen", StringList.get("settings"));
				Assert.Equal("Themen", StringList.get("help_topics"));
				Assert.Equal("Dächer der Gebäude ausblenden", StringList.get("tutorial_task_hide_tops"));
			}
			finally
			{
				Game.click(StringList.get("language"), "-");
				Game.click(StringList.get("back"));
			}
			Assert.Equal("Settings", StringList.get("settings"));
		}
	}
}
