/*
 * Clicks through the main menu, tutorial, options, credits and outro as a new user would. Console
 * output is captured to check the web views and URLs opened and the state-entry messages printed.
 * Screens are found through their "Screen.name" GUI keys and catalogue texts, and the restored
 * console is put back before the base class checks for exceptions.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu screens, clicked through from the start as a new user would.
public class MenuTests : GameTest
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter printed = new StringWriter();

	public MenuTests()
	{
		// The redirect lasts for the whole test, so every later print lands in printed.
		Console.SetOut(printed);
	}

	public override void Dispose()
	{
		// The console is restored before the base class runs, so its cleanup and assertion print
		// to the real console.
		Console.SetOut(console);
		base.Dispose();
	}

	static EvilGuiComponent C(string name) { return EvilGui.Self.getComponent<EvilGuiComponent>(name); }

	static bool Any(string prefix) { return EvilGui.Self.components.Keys.Any(k => k.StartsWith(prefix)); }

	static string T(string key) { return CatalogManager.Self[key]; }

	[Fact]
	public void MainMenuLogoLinksStartAndEscape()
	{
		GameHost.Boot("MainMenu");
		GameHost.Wait(0.3f);
		// At 0.3 s the logo is still fading in and wider than its final 720.
		Assert.True(C("LogoMain").alpha < 1 && C("LogoMain").rw > 720);
		GameHost.Wait(1.5f);
		Assert.Equal(new[] { 1f, 720 }, new[] { C("LogoMain").alpha, C("LogoMain").rw });
		Click("website");
		Click("dowagro");
		Click("learnmore");
		Assert.Contains("WebView: http://www.example.com/\nOpenURL: http://www.example.com/agroapp\nWebView: file:///android_asset/moreinfo.html (exists)", printed.ToString().Replace("\r", ""));
		Click("Button_0");
		GameHost.Wait(2);
		Assert.Equal("Store", GameHost.State());
		// When leaving for the store, the logo grows again and is gone two seconds later.
		Assert.True(C("LogoMain").rw > 720);
		GameHost.Wait(2);
		Assert.False(Any("MainMenuLogo.LogoMain") || Any("MainMenu."));
		Assert.Equal(0, PlayerLoop.exceptions);	// a new boot clears the count
		Boot("MainMenu");
		GameHost.Key("Escape");
		// Escape on the main menu asks the player loop to quit.
		Assert.True(PlayerLoop.quitRequested);
	}

	[Fact]
	public void TutorialShowsFivePagesOverTheMenu()
	{
		Boot("MainMenu");
		GameHost.Wait(1);
		Click("Button_3");
		for (int i = 1; i <= 5; i++)
		{
			GameHost.Wait(0.2f);
			// The tutorial page sits at zorder 50 or above over the full 800 px width, so it takes
			// the taps aimed at menu buttons.
			Assert.True(C("Tutorial.bg").zorder >= 50 && C("Tutorial.bg").rw == 800);
			Assert.Equal(T("Tut0" + i), ((EvilGuiLabel)C("Tutorial.caption")).text);
			Click("Button_0");	// the page over the menu takes the tap
		}
		GameHost.Wait(0.2f);
		Assert.False(Any("Tutorial."));
		Click("Button_1");
		GameHost.Wait(2);
		Assert.Equal("Options", GameHost.State());
	}

	[Fact]
	public void OptionsStepVolumesSaveAndGoBack()
	{
		Boot("MainMenu");
		GameHost.Wait(1);
		Click("Button_1");
		Click("Button_1");	// a double tap changes the state once
		GameHost.Wait(2);
		// Each entry into the options state prints one line, so exactly one piece follows the
		// split.
		Assert.Single(printed.ToString().Split("Entering 'State_Options'").Skip(1));
		Assert.Equal(T("MENU_MUSIC") + " 8", ((EvilGuiLabel)C("Button_0")).text);
		for (int i = 0; i < 3; i++)
			Click("musicup");
		Click("musicdown");
		Click("sfxdown");
		AudioSource music = EvilAudioManager.Self.GetComponent<AudioSource>();
		EvilAudioManager.Self.SetMusicVolume(1f);
		// After the steps, music shows 9. Asking for full volume gives 0.9, so the setting scales
		// the requested volume.
		Assert.Equal(0.9f, music.volume, 3);
		Click("Button_2");
		Assert.Contains("WebView: file:///android_asset/disclaimer_Italian.html (exists)", printed.ToString());
		Click("Button_3");
		GameHost.Wait(2);
		Assert.Equal("MainMenu", GameHost.State());
		Assert.Equal(0, PlayerLoop.exceptions);
		Boot("Options");
		GameHost.Wait(1);
		Assert.Equal(T("MENU_MUSIC") + " 9", ((EvilGuiLabel)C("Button_0")).text);
		// After a fresh boot, the 9 and 7 (sfx one below its start) come from the saved options.
		Assert.Equal(T("MENU_EFFECTS") + " 7", ((EvilGuiLabel)C("Button_1")).text);
	}

	[Fact]
	public void CreditsScrollInAClippedStackAndGoBack()
	{
		Boot("MainMenu");
		GameHost.Wait(1);
		Click("Button_2");
		GameHost.Wait(2);
		Assert.Equal("Credits", GameHost.State());
		EvilGuiComponent box = C("Credits.Container");
		EvilGuiComponent[] lines = EvilGui.Self.components.Where(kv => kv.Key.StartsWith("Credits.text_") || kv.Key == "Credits.img1").Select(kv => kv.Value).OrderBy(c => c.ry).ToArray();
		Assert.Equal(box.ry, lines[0].ry);
		Assert.Equal(T("MENU_BACK"), ((EvilGuiLabel)C("Credits.back")).text);
		for (int i = 1; i < lines.Length; i++)
			Assert.Equal(lines[i - 1].ry + lines[i - 1].rh, lines[i].ry);
		Assert.False(C("Credits.img1").gameObject.activeSelf);
		for (int i = 0; i < 8; i++)
			GameHost.Swipe("up");
		// After eight swipes the image has scrolled into view and lies inside the clip box, while
		// the first line has scrolled out and is hidden.
		Assert.True(C("Credits.img1").gameObject.activeSelf && C("Credits.img1").ry + C("Credits.img1").rh <= box.ry + box.rh);
		Assert.False(lines[0].gameObject.activeSelf);
		Click("back");
		GameHost.Wait(2);
		Assert.Equal("MainMenu", GameHost.State());
		Assert.False(Any("Credits."));
	}

	[Fact]
	public void OutroPlaysItsDialogsThenReturnsToTheMenu()
	{
		Boot("Outro");
		GameHost.Wait(4);
		Assert.Contains(T("OUTRO_T1"), GameHost.Gui());
		Assert.DoesNotContain(T("OUTRO_T2"), GameHost.Gui());
		// By 11 s the second dialog has replaced the first, the third is shown by 17 s, and the
		// menu returns by 33 s.
		GameHost.Wait(7);
		Assert.Contains(T("OUTRO_T2"), GameHost.Gui());
		Assert.DoesNotContain(T("OUTRO_T1"), GameHost.Gui());
		GameHost.Wait(6);
		Assert.Contains(T("OUTRO_T3"), GameHost.Gui());
		GameHost.Wait(16);
		Assert.Equal("MainMenu", GameHost.State());
		Assert.False(Any("DialogBox") || Any("Intro."));
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(LaneController)));
	}
}
