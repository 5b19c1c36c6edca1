/*
 * Boots the game with no scene given, waits four seconds in the intro, taps once, then checks that
 * the main menu's GUI lists four quoted labels and four other named entries.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void StartPassesTheIntroToTheMainMenu()
	{
		GameHost.Boot(null);
		GameHost.Wait(4);
		Assert.Equal("Intro", GameHost.State());
		GameHost.Tap();
		GameHost.Wait(3);
		Assert.Equal("MainMenu", GameHost.State());
		string gui = GameHost.Gui();
		foreach (string shown in new string[] { "\"Gioca\"", "\"Opzioni\"", "\"Riconoscimenti\"", "\"Come si gioca\"", "LogoMain", "dowagro", "learnmore", "website" })
			Assert.Contains(shown, gui);
	}
}
