using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Results that went wrong before, each through the screen or match that shows it, and the player's
// animations and BestiaBlink.
public class FaultTests : GameTest
{
	static LaneController lc { get { return GamePlayManager.gameLaneController; } }

	// Frames while going() holds, at most the given seconds.
	static void StepWhile(System.Func<bool> going, float seconds)
	{
		for (int i = 0; i < seconds / PlayerLoop.deltaTime && going(); i++)
			PlayerLoop.Step();
	}

	static bool Live(GameUnit u) { return u != null && u.gameObject.activeSelf; }

	static int Insects() { return Object.FindObjectsOfType(typeof(EnemyClass)).Length; }

	static void Hit(string insect, string weapon, int times)
	{
		for (int i = 0; i < times; i++)
			GamePlayManager.addHit(insect, weapon);
	}

	// The match brings the player unit (GamePlayManager.playerTypeName); its loops play on layer 1, its
	// one-shots on layer 2 over the run, and after a ride the run goes on forward at its speed.
	[Fact]
	public void PlayerIdlesRunsJumpsRidesAndRunsOn()
	{
		Boot("Game");
		Assert.Equal("FarmerGirl3", GamePlayManager.playerUnit.gameUnitID);
		Animation anim = GamePlayManager.playerClass.GetComponent<Animation>();
		Assert.Equal("idle", anim.playing);
		StepWhile(() => !GamePlayManager.active, 12);
		Assert.Equal("run_weapon", anim.playing);
		AnimationState run = anim["run_weapon"], idle = anim["idle"];
		Assert.Equal(new object[] { 1, 1, WrapMode.Loop, WrapMode.Loop, 1.3f }, new object[] { idle.layer, run.layer, idle.wrapMode, run.wrapMode, run.speed });
		foreach (string[] move in new string[][] { new[] { "up", "jump" }, new[] { "left", "sidejump_sx" }, new[] { "right", "sidejump_dx" } })
		{
			GameHost.Swipe(move[0]);
			Assert.Equal(move[1], anim.playing);
			Assert.Equal(2, anim[move[1]].layer);
			Assert.True(anim.IsPlaying("run_weapon"));
			GameHost.Wait(1);
		}
		// A tractor put where the player runs, as a tile places one, is mounted on contact.
		GameUnit tractor = GameUnitFactory.instantiateGameUnit("Trattore");
		tractor.gameObject.transform.position = lc.player.transform.position;
		lc.trattoreGameUnitLaneController = tractor;
		GameHost.Wait(0.2f);
		Assert.True(GamePlayManager.playerClass.hasTrattore);
		Assert.Equal("jump_mount", anim.playing);
		Assert.Equal(2, anim["jump_mount"].layer);
		StepWhile(() => GamePlayManager.playerClass.hasTrattore, 25);
		Assert.Equal("jump_mount", anim.playing);
		GameHost.Wait(1.1f);
		Assert.Equal("run_weapon", anim.playing);
		Assert.Equal(1.3f, run.speed);
	}

	// A rule's batch is one draw of insectsMin..insectsMax-1: of ten batches of 1..40 one holds over 20.
	[Fact]
	public void InsectBatchSizeIsOneDraw()
	{
		Boot("Game");
		foreach (trackStateType crop in System.Enum.GetValues(typeof(trackStateType)))
			GamePlayManager.currentDifficulty.addInsect(crop, "Tripide", 0, 0, 1, 41);
		int biggest = 0;
		for (int i = 0; i < 10; i++)
		{
			int before = Insects();
			GamePlayManager.Self.spawnInsects();
			biggest = Mathf.Max(biggest, Insects() - before);
		}
		Assert.InRange(biggest, 21, 40);
	}

	// A weapon is resisted by its lead over the second most used one, whichever was used first.
	[Fact]
	public void ResistanceIsTheLeadOverTheSecondMostUsedWeapon()
	{
		Boot("Game");
		Hit("Tripide", "Laser", 8);
		Hit("Tripide", "Dusban", 3);
		Hit("Coccinella", "Dusban", 3);
		Hit("Coccinella", "Laser", 8);
		Hit("Cocciniglia", "Laser", 8);
		foreach (string insect in new[] { "Tripide", "Coccinella" })
		{
			Assert.Equal(1f, GamePlayManager.isResistant(insect, "Laser"));
			Assert.Equal("", GamePlayManager.getResistance(insect));
		}
		Assert.Equal(0.625f, GamePlayManager.isResistant("Cocciniglia", "Laser"));
		Assert.Equal(1f, GamePlayManager.isResistant("Cocciniglia", "Dusban"));
		Assert.Equal("Laser", GamePlayManager.getResistance("Cocciniglia"));
	}

	// Over a match of natural length, what a tile ahead holds (fruit, an unridden tractor) stays there
	// until the player has passed it, and a new tile gets a tractor once every spawnTrattoreTime.
	[Fact]
	public void TilesAheadKeepTheirItemsAndTractorsComeEverySpawnTime()
	{
		Boot("Game");
		ChunkController newest = null;
		float spawned = -1000;
		int tractors = 0;
		while (Time.time < 240)
		{
			ChunkController last = lc.activeCCs[lc.activeCCs.Count - 1];
			if (last != newest && Live(last.trattoreGameUnityChunk))
			{
				Assert.True(Time.time - spawned >= GamePlayManager.currentDifficulty.spawnTrattoreTime, "a tractor again after " + (Time.time - spawned) + " s");
				spawned = Time.time;
				tractors++;
			}
			newest = last;
			Dictionary<GameObject, Vector3> ahead = new Dictionary<GameObject, Vector3>();
			for (int i = lc.currentTile + 1; i < lc.activeCCs.Count; i++)
				foreach (GameUnit u in new List<GameUnit>(lc.activeCCs[i].instantiatedFruit) { lc.activeCCs[i].trattoreGameUnityChunk })
					if (Live(u))
						ahead[u.gameObject] = u.gameObject.transform.position;
			GamePlayManager.playerClass.sustainabilityValue = 100;	// no insect ends the match
			PlayerLoop.Step();
			foreach (KeyValuePair<GameObject, Vector3> kv in ahead)
				Assert.True(kv.Key.activeSelf && kv.Key.transform.position == kv.Value || kv.Key.transform.parent != null, kv.Key.name + " gone from a tile ahead at " + Time.time);
		}
		Assert.Equal(2, tractors);
	}

	// To the options and back: the menu's demo track runs once.
	[Fact]
	public void MainMenuRunsOneDemoTrack()
	{
		Boot("MainMenu");
		Click("Button_1");
		GameHost.Wait(2);
		Assert.Equal("Options", GameHost.State());
		Click("Button_3");
		GameHost.Wait(2);
		Assert.Equal("MainMenu", GameHost.State());
		Assert.Single(Object.FindObjectsOfType(typeof(LaneController)));
	}

	// BestiaBlink on a creature's graphics pushes a new colour to their material's _NewColor.
	[Fact]
	public void BestiaBlinkTintsItsCreature()
	{
		Boot("MainMenu");
		Transform graphics = GameUnitFactory.instantiateGameUnit("Coccinella").gameObject.transform.FindChild("Graphics");
		BestiaBlink blink = graphics.gameObject.AddComponent<BestiaBlink>();
		PlayerLoop.Step();
		blink.SetNewColor(Color.red);
		Assert.Equal(Color.red, graphics.renderer.material.GetColor("_NewColor"));
	}
}
