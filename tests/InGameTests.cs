/*
 * Plays real matches, reached by booting the menu and buying the Laser, and checks insect spawns
 * against the current difficulty. It also covers the weapon and exit buttons, the resistance
 * colour and the two ways a match ends. LiveInsects and NewLepidottero step frames and scan the
 * active EnemyClass objects. ResistanceRules instead calls the static hit counters of
 * GamePlayManager directly, with no boot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The match: insects, the in-game GUI's weapon and exit buttons, resistances and the game over.
public class InGameTests : GameTest
{
	static float Score { get { return PlayerProfileManager.currentPlayer.playerStats["Resources"]["Score"].valueF; } }

	static List<EnemyClass> LiveInsects()
	{
		// Objects that are found but inactive are left out, so only insects on the field count.
		return Object.FindObjectsOfType(typeof(EnemyClass)).Cast<EnemyClass>().Where(e => e.active).ToList();
	}

	// Buys the Laser in the store and plays past the countdown.
	void StartMatch()
	{
		Boot("MainMenu");
		Click("Button_0");
		GameHost.Wait(3);
		Click("item_Laser");
		Click("play");
		GameHost.Wait(8);
		// This StartMatch waits a fixed 8 s, where MatchTest's polls, so the countdown must end
		// within that time.
		Assert.Equal("Game Game/GameRunning", GameHost.State());
	}

	// Runs frames (at most a minute) until a Lepidottero is live that is not in the given list.
	static EnemyClass NewLepidottero(List<EnemyClass> old)
	{
		for (int i = 0; i < 1800; i++, GameHost.Wait(PlayerLoop.deltaTime))
			foreach (EnemyClass e in LiveInsects())
				if (e.connector.gameUnit.gameUnitID == "Lepidottero" && !old.Contains(e))
					return e;
		throw new Xunit.Sdk.XunitException("no Lepidottero spawned");
	}

	[Fact]
	public void InsectsOfTheCropAheadSpawnAndDrainSustainability()
	{
		StartMatch();
		List<EnemyClass> live = new List<EnemyClass>();
		for (int i = 0; i < 600; i++)
		{
			GameHost.Wait(PlayerLoop.deltaTime);
			// The crop is read 0.2 ahead on the lane. Every insect that is new this frame must be
			// one the difficulty lists for that crop.
			trackStateType crop = (trackStateType)GamePlayManager.gameLaneController.GetColtureByOffset(0.2f);
			foreach (EnemyClass e in LiveInsects().Except(live))
				Assert.Contains(GamePlayManager.currentDifficulty.insects[crop], f => f.insectID == e.connector.gameUnit.gameUnitID);
			live = LiveInsects();
		}
		Assert.NotEmpty(live);
		float sustainability = GamePlayManager.playerClass.sustainabilityValue;
		Assert.True(sustainability < 100);
		// The label shows the exact float value, so the text is built from the same number.
		Assert.Contains("GAME.sustainability \"Sostenibilità: " + sustainability + "\"", GameHost.Gui());
	}

	[Fact]
	public void WeaponButtonKillsTheLiveInsectsForTheirScore()
	{
		StartMatch();
		NewLepidottero(new List<EnemyClass>());
		List<EnemyClass> live = LiveInsects();
		// The expected total is the score so far plus each live insect's Score attribute, summed
		// before the click.
		float expected = Score + live.Sum(e => e.connector["Attributes"]["Score"].valueF);
		Click("Laser");
		// No frame is run after the click, so the kill and the score change happen within it.
		Assert.DoesNotContain(live, e => e.active);
		Assert.Equal(expected, Score);
		GameHost.Wait(0.1f);
		Assert.Contains("GAME.score \"Punti: " + Score + "\"", GameHost.Gui());
	}

	[Fact]
	public void InsectsSpawnedAfterAWeaponIsOverusedShowItsColour()
	{
		StartMatch();
		EnemyClass first = NewLepidottero(new List<EnemyClass>());
		GameHost.Wait(0.1f);
		Assert.Equal(Color.white, first.renderers[0].material.GetColor("_NewColor"));
		// Each round waits for a fresh Lepidottero and fires the Laser, stopping as soon as
		// getResistance names a weapon, or after 10 rounds.
		for (int i = 0; i < 10 && GamePlayManager.getResistance("Lepidottero") == string.Empty; i++)
		{
			NewLepidottero(new List<EnemyClass>());
			Click("Laser");
		}
		// Passing the live insects makes only one spawned after the resistance count.
		EnemyClass resistant = NewLepidottero(LiveInsects());
		GameHost.Wait(0.1f);
		Assert.Equal("Laser", resistant.resistance);
		Assert.Equal((Color)new Color32(100, 0, 5, 255), resistant.renderers[0].material.GetColor("_NewColor"));
	}

	[Fact]
	public void ExitButtonEndsTheMatch()
	{
		StartMatch();
		Click("exit");
		GameHost.Wait(1);
		Assert.Equal("GameOver Game/GameShutDown", GameHost.State());
		Assert.DoesNotContain("GAME.", GameHost.Gui());
		// Unity's null comparison shows that the terrain object was destroyed at shutdown.
		Assert.True(GamePlayManager.gameTerrain == null);
	}

	[Fact]
	public void SustainabilityRunningOutEndsTheMatch()
	{
		StartMatch();
		// Starting from 1, the match's own drain ends it, with up to 30 seconds allowed.
		GamePlayManager.playerClass.sustainabilityValue = 1;
		for (int i = 0; i < 30 && GameHost.State() != "GameOver Game/GameShutDown"; i++)
			GameHost.Wait(1);
		Assert.Equal("GameOver Game/GameShutDown", GameHost.State());
		Assert.DoesNotContain("GAME.", GameHost.Gui());
	}

	// Counts inserted lowest first, where the running maximum is also the second-highest count.
	[Fact]
	public void ResistanceRules()
	{
		// The counts are static, so they are reset first to start from none.
		GamePlayManager.resistenze = new Dictionary<string, Dictionary<string, int>>();
		for (int i = 0; i < 5; i++)
			GamePlayManager.addHit("Tripide", "Laser");
		// With 5 hits nothing counts yet: the factor is 1 and no resistance is named.
		Assert.Equal(1f, GamePlayManager.isResistant("Tripide", "Laser"));
		Assert.Equal(string.Empty, GamePlayManager.getResistance("Tripide"));
		for (int i = 0; i < 5; i++)
			GamePlayManager.addHit("Tripide", "Laser");
		Assert.Equal(0.5f, GamePlayManager.isResistant("Tripide", "Laser"), 4);
		Assert.Equal("Laser", GamePlayManager.getResistance("Tripide"));
		Assert.Equal(1f, GamePlayManager.isResistant("Tripide", "Dusban"));
		Assert.Equal(string.Empty, GamePlayManager.getResistance("Lepidottero"));
		for (int i = 0; i < 10; i++)
			GamePlayManager.addHit("Tripide", "Laser");
		Assert.Equal(0.3f, GamePlayManager.isResistant("Tripide", "Laser"), 4);
		// The second weapon's count is taken off the first's.
		GamePlayManager.addHit("Cocciniglia", "Dusban");
		GamePlayManager.addHit("Cocciniglia", "Dusban");
		for (int i = 0; i < 9; i++)
			GamePlayManager.addHit("Cocciniglia", "Laser");
		// Dusban's 2 hits are taken off Laser's 9, leaving 7, and the factor is 5/7.
		Assert.Equal(5f / 7f, GamePlayManager.isResistant("Cocciniglia", "Laser"), 4);
		Assert.Equal(1f, GamePlayManager.isResistant("Cocciniglia", "Dusban"));
		// Only counts above resistenceSteps count.
		GamePlayManager.resistenceSteps = 20;
		try
		{
			// With the threshold at 20, Tripide's 20 Laser hits no longer count. One more hit
			// brings back 0.3.
			Assert.Equal(1f, GamePlayManager.isResistant("Tripide", "Laser"));
			Assert.Equal(string.Empty, GamePlayManager.getResistance("Tripide"));
			GamePlayManager.addHit("Tripide", "Laser");
			Assert.Equal(0.3f, GamePlayManager.isResistant("Tripide", "Laser"), 4);
		}
		finally
		{
			// The field is static, so it is put back to 2 even when an assertion fails, keeping
			// other tests unaffected.
			GamePlayManager.resistenceSteps = 2;
		}
	}
}
