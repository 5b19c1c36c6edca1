/*
 * Drives a match to its end and then follows the game-over screen. FinishMatch starts a match
 * through MatchTest, sets a score of 1250 and drains sustainability. The first test checks what is
 * saved, the music, and the count-up of the score and money. The second checks that the Reply and
 * Menu buttons each tear down the demo track and reach their own screen.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameOverTests : MatchTest
{
	// A match ended with 1250 points by the run's sustainability reaching 0.
	void FinishMatch()
	{
		StartMatch();
		Stat("Score").valueF = 1250;
		GamePlayManager.playerClass.sustainability(-100);
		// No frames run between the drain and this check, so the state must already read GameOver
		// when sustainability() returns.
		Assert.Equal("GameOver", GameHost.State().Split(' ')[0]);
	}

	[Fact]
	public void ScoreBecomesMoneySavedBeforeTheCountUp()
	{
		FinishMatch();
		// 100 - 60 for the Laser + 30 + floor(1250 / 100), already saved with the score reset.
		string saved = File.ReadAllText(Path.Combine(dataDir, "profile.json"));
		Assert.Contains("\"Score\":0,\"Money\":82", saved);
		Assert.Equal(0f, Stat("Score").valueF);
		AudioSource music = EvilGameManager.Self.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.EndsWith("Score 84. Traccia 84", music.clip.name);
		// Halfway through the count-up the title is shown but the score is not yet.
		GameHost.Wait(GameOptions.Self.pointCountTime / 2);
		string gui = GameHost.Gui();
		Assert.Contains("GAMEOVER.Title \"Partita finita\"", gui);
		Assert.DoesNotContain("\"Punti: 1,250\"", gui);
		Assert.Single(Object.FindObjectsOfType(typeof(LaneController)));
		GameHost.Wait(GameOptions.Self.pointCountTime);
		gui = GameHost.Gui();
		Assert.Contains("GAMEOVER.Score \"Punti: 1,250\"", gui);
		// This shows only the money earned from the score, floor(1250 / 100) = 12, and not the new
		// total of 82.
		Assert.Contains("GAMEOVER.Money \"Soldi: 12\"", gui);
		// A fresh boot reads the profile back, so the 82 survives a restart.
		Boot("MainMenu");
		Assert.Equal(82f, Stat("Money").valueF);
	}

	[Fact]
	public void ReplyLeadsToTheStoreAndMainMenuToTheMainMenu()
	{
		FinishMatch();
		GameHost.Wait(3);
		LaneController demo = (LaneController)Object.FindObjectOfType(typeof(LaneController));
		Click("Reply");
		// Half a second later the state is still GameOver and Reply is still on screen; only the
		// Store is reached, after three seconds.
		Click("Menu");	// a second tap while the first leaves is not taken
		GameHost.Wait(0.5f);
		Assert.Equal("GameOver", GameHost.State().Split(' ')[0]);
		Assert.Contains("GAMEOVER.Reply", GameHost.Gui());
		GameHost.Wait(2.5f);
		Assert.Equal("Store", GameHost.State().Split(' ')[0]);
		Assert.DoesNotContain("GAMEOVER.", GameHost.Gui());
		// A destroyed Unity object compares equal to null, so this proves the demo lane was
		// destroyed.
		Assert.True(demo == null);

		Click("play");
		Assert.True(WaitFor(() => GamePlayManager.active, 12));
		GamePlayManager.playerClass.sustainability(-100);
		GameHost.Wait(3);
		demo = (LaneController)Object.FindObjectOfType(typeof(LaneController));
		Click("Menu");
		GameHost.Wait(3);
		Assert.Equal("MainMenu", GameHost.State().Split(' ')[0]);
		Assert.True(demo == null);
		Assert.Contains("MainMenu.Button_0", GameHost.Gui());
	}
}
