/*
 * Reaches the store and a running match the way a new player does, and checks the run itself.
 * MatchTest gives the shared steps: boot to the store, buy the Laser, press play and poll frames
 * until the state is GameRunning. It also gives shortcuts to the lane controller, the player and
 * the resource stats. RunTests covers the countdown, how tiles are laid and released, swipes,
 * level speeds and crop changes. Some tests set GamePlayManager timings before leaving the menu,
 * so the match starts with them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Reaches the store and a running match the way a new player does; shared by the match tests.
public abstract class MatchTest : GameTest
{
	protected static LaneController lc { get { return GamePlayManager.gameLaneController; } }
	protected static Transform player { get { return lc.player.transform; } }
	protected static AttributeValue Stat(string name) { return PlayerProfileManager.currentPlayer.playerStats["Resources"][name]; }

	protected void ToStore()
	{
		Boot("MainMenu");
		Click("Button_0");
		GameHost.Wait(3);
		Assert.Equal("Store", GameHost.State());
	}

	// Frames until cond holds; false if maxSeconds pass first.
	protected static bool WaitFor(Func<bool> cond, float maxSeconds)
	{
		// Time is summed from the frame step, so maxSeconds counts game time, not wall time. The
		// condition is checked once more after time runs out.
		for (float t = 0; t < maxSeconds; t += PlayerLoop.deltaTime)
		{
			if (cond())
				return true;
			GameHost.Wait(PlayerLoop.deltaTime);
		}
		return cond();
	}

	protected void StartMatch()
	{
		ToStore();
		Click("item_Laser");
		Click("play");
		Assert.True(WaitFor(() => GameHost.State() == "Game Game/GameRunning", 12));
	}

	/// <summary>
	/// The thresholds are at ±1. For example, x = -2.5 gives lane 0, 0.4 gives 1 and 2.5 gives 2.
	/// </summary>
	protected static int LaneOf(float x) { return x < -1 ? 0 : x > 1 ? 2 : 1; }

	// Swipes toward the lane of x (straight track along z).
	protected static void SteerTo(float x)
	{
		int want = LaneOf(x);
		// The swipe is only sent while the player is in a lane, and one call moves at most one
		// lane, so it is meant to be called each frame.
		if (want != lc.currentLane && lc.laneStatus == "INLANE")
			GameHost.Swipe(want < lc.currentLane ? "left" : "right");
	}

	// The nearest object of type T ahead of the player (at least `ahead` further on) that pick accepts.
	protected static T Ahead<T>(float ahead, Func<T, bool> pick) where T : Component
	{
		// Keeps the smallest z beyond player z + ahead, and returns null when no object qualifies.
		T best = null;
		foreach (T o in UnityEngine.Object.FindObjectsOfType(typeof(T)))
			if (o.transform.position.z > player.position.z + ahead && pick(o) && (best == null || o.transform.position.z < best.transform.position.z))
				best = o;
		return best;
	}

	protected static string Anim() { return lc.player.GetComponent<Animation>().playing; }
}

public class RunTests : MatchTest
{
	[Fact]
	public void CountdownThenThePlayerRunsWithTheCameraBehind()
	{
		ToStore();
		Click("item_Laser");
		GameHost.Wait(2);
		Click("play");
		List<string> shown = new List<string>();
		Assert.True(WaitFor(() =>
		{
			// Visible "Message." labels are recorded once each in the order they first appear,
			// which gives the countdown sequence.
			foreach (KeyValuePair<string, EvilGuiComponent> c in EvilGui.Self.components)
				if (c.Key.StartsWith("Message.") && c.Value.alpha > 0 && !shown.Contains(((EvilGuiLabel)c.Value).text))
					shown.Add(((EvilGuiLabel)c.Value).text);
			if (GameHost.State() == "Game Game/GameStarting")
				Assert.Equal("idle", Anim());
			return GamePlayManager.active;
		}, 12));
		CatalogManager cat = CatalogManager.Self;
		Assert.Equal(new string[] { cat["ARE_YOU_READY"], "3", "2", "1", cat["GO"] }, shown);
		Assert.Equal("Game Game/GameRunning", GameHost.State());
		Assert.Equal("run_weapon", Anim());
		float z = player.position.z;
		GameHost.Wait(4);
		Assert.Equal(0.13f, lc.globalPlayerSpeed, 3);
		Assert.True(player.position.z > z + 20, "player at " + player.position);
		Vector3 cam = Camera.main.transform.position;
		// The camera sits behind the player on z and above it on y.
		Assert.True(cam.z < player.position.z && cam.y > player.position.y, "camera at " + cam);
	}

	// Chunks end to end by their anchors, crops of the chunk's crop on its placeholders, items on the
	// lane at the sampled height; the oldest tile released to the pool as the player passes.
	[Fact]
	public void TilesAreLaidEndToEndAheadAndReleasedBehind()
	{
		StartMatch();
		Assert.Contains(lc.activeCCs, cc => cc.instantiatedFruit.Count > 0);
		ChunkController first = lc.activeCCs[0];
		GameHost.Wait(12);
		Assert.DoesNotContain(first, lc.activeCCs);
		// After 12 s the first chunk has left the active list and gone back to the idle pool.
		Assert.Contains(lc.idleChunksPooler, cd => cd.cc == first);
		Assert.True(lc.activeTiles.Count <= lc.maxVisibleTiles + 1);
		for (int i = 0; i < lc.activeCCs.Count; i++)
		{
			ChunkController cc = lc.activeCCs[i];
			if (i > 0)
				Assert.True((lc.activeCCs[i - 1].AnchorEnd.position - cc.transform.position).magnitude < 0.01f);
			Assert.Equal(cc.placeholdersLeft.Count + cc.placeholdersRight.Count, cc.instantiatedColtureObjects.Count);
			Assert.Equal(cc.placeholdersLeft[0].transform.position, cc.instantiatedColtureObjects[0].transform.position);
			// Each crop object's name starts with the name of the prefab for the chunk's crop.
			Assert.All(cc.instantiatedColtureObjects, o => Assert.StartsWith(lc.coltureObjects[cc.populatedColture].name, o.name));
			for (int lane = 0; lane < 3; lane++)
				foreach (GameUnit u in new List<GameUnit>[] { cc.instantiatedLeftObstacles, cc.instantiatedCenterObstacles, cc.instantiatedRightObstacles }[lane])
				{
					// Obstacles stand at the x of their lane's spline halfway along the chunk, at
					// height 0.
					Assert.Equal(cc.splines[lane].Interp(0.5f).x, u.gameObject.transform.position.x, 2);
					Assert.Equal(0f, u.gameObject.transform.position.y, 2);
				}
		}
	}

	[Fact]
	public void SwipesChangeLaneUnlessLockedAndJump()
	{
		StartMatch();
		GameHost.Swipe("left");
		Assert.Equal("sidejump_sx", Anim());
		GameHost.Wait(1);
		Assert.Equal(0, lc.currentLane);
		// Lane 0 lies at about x = -2.5.
		Assert.InRange(player.position.x, -2.6f, -2.4f);
		foreach (ChunkController cc in lc.activeCCs)
			cc.lanesLocks[1] = true;
		GameHost.Swipe("right");
		GameHost.Wait(0.5f);
		Assert.Equal(0, lc.currentLane);
		GameHost.Swipe("up");
		Assert.Equal("jump", Anim());
		GameHost.Wait(0.4f);
		Assert.True(player.position.y > 1, "y " + player.position.y);
		GameHost.Wait(1.5f);
		Assert.False(lc.jumping);
		// After 1.9 s the jump is over and the player is back at ground height.
		Assert.InRange(player.position.y, -0.1f, 0.1f);
	}

	// Levels as set up by the game: speeds 0.13 .. 0.22, the last kept once passed.
	[Fact]
	public void LevelRisesEveryLevelChangeTimeAndStaysOnTheLast()
	{
		Boot("MainMenu");
		// The time is set before the store, so the match reads it when it starts.
		GamePlayManager.Self.levelChangeTime = 4;
		Click("Button_0");
		GameHost.Wait(3);
		Click("item_Laser");
		Click("play");
		Assert.True(WaitFor(() => GamePlayManager.active, 12));
		List<float> speeds = new List<float>();
		// The first sample is taken 2 s in, mid-level, and the rest follow 4 s apart, so each
		// falls within one level.
		GameHost.Wait(2);
		for (int i = 0; i < 9; i++)
		{
			speeds.Add(GamePlayManager.currentDifficulty.playerSpeed);
			GameHost.Wait(4);
		}
		// 0.2 and 0.22 each appear more than once, and 0.22 stays once it is reached.
		Assert.Equal(new float[] { 0.13f, 0.15f, 0.16f, 0.18f, 0.2f, 0.2f, 0.22f, 0.22f, 0.22f }, speeds);
		Assert.Equal(12, lc.obstacleRarity_0_n);
		Assert.Equal(8, lc.fruitRarity_0_n);
		Assert.Equal(0.22f, lc.globalPlayerSpeed, 3);
	}

	[Fact]
	public void CropChangesEveryCulturaChangeTime()
	{
		Boot("MainMenu");
		GamePlayManager.Self.culturaChangeTime = 1;
		Click("Button_0");
		GameHost.Wait(3);
		Click("item_Laser");
		Click("play");
		Assert.True(WaitFor(() => GamePlayManager.active, 12));
		GameHost.Wait(1.5f);
		HashSet<int> crops = new HashSet<int>();
		ChunkController newest = lc.activeCCs[lc.activeCCs.Count - 1];
		int chunks = 0;
		// The condition always returns false, so this runs the checks on every frame for the full
		// 12 s, and its result is ignored.
		WaitFor(() =>
		{
			Assert.Equal(GamePlayManager.currentCultura, lc.currentColture);
			crops.Add(lc.currentColture);
			if (newest != lc.activeCCs[lc.activeCCs.Count - 1])
			{
				newest = lc.activeCCs[lc.activeCCs.Count - 1];
				// A chunk appended to the list is filled with the crop current at that frame.
				Assert.Equal(lc.currentColture, newest.populatedColture);
				chunks++;
			}
			return false;
		}, 12);
		Assert.True(crops.Count > 1 && chunks > 1);
	}
}
