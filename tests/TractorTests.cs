/*
 * Drives a running match through a test base to check fruit pickup scoring, tractor spawning,
 * mounting, riding and expiry, and that chunk unit lists stay consistent with pooling. RunInto
 * steers the player toward a target on each step until a condition holds and reports the score
 * change at that moment. Mount builds on it: it shortens tractor spawning, checks the tractor's
 * slot is free, runs into it and asserts the seated state. The tests read and change shared match
 * state on GamePlayManager and the lane controller lc.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TractorTests : MatchTest
{
	/// <summary>
	/// Unity names instantiated copies with a "(Clone)" suffix, so only spawned instances of the
	/// named prefab match.
	/// </summary>
	static List<Transform> Live(string name)
	{
		List<Transform> live = new List<Transform>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
			if (t.name == name + "(Clone)")
				live.Add(t);
		return live;
	}

	// Steers into the target until hidden() holds, and returns the score gained on that frame.
	static float RunInto(Component target, Func<bool> hidden)
	{
		float before = 0;
		// before is refreshed only on steps where hidden() is false, so the return value is the
		// score gained since the last steering step.
		Assert.True(WaitFor(() =>
		{
			if (hidden())
				return true;
			SteerTo(target.transform.position.x);
			before = Stat("Score").valueF;
			return false;
		}, 25), "not reached: " + target.transform.position + " from " + player.position + " lane " + lc.currentLane);
		return Stat("Score").valueF - before;
	}

	[Fact]
	public void RunningIntoFruitPicksItUpForItsScore()
	{
		StartMatch();
		FruitBehaviour fruit = Ahead<FruitBehaviour>(10, f => f.renderers[0].enabled);
		Assert.Equal(10f, RunInto(fruit, () => !fruit.renderers[0].enabled));
		Assert.True(fruit.particleActive);
		List<Transform> particles = Live("PickUp");
		Assert.NotEmpty(particles);
		GameHost.Wait(fruit.lifeTime + 0.2f);
		// Destroyed Unity objects compare equal to null, so this requires every pickup effect to
		// be gone after the fruit's lifetime.
		Assert.All(particles, p => Assert.True(p == null));
		Assert.False(fruit.renderers[0].enabled);
		// A fruit made away from the origin floats over its own place.
		GameObject made = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Units/Mela", typeof(GameObject)), new Vector3(5, 0, 50), Quaternion.identity);
		GameHost.Wait(0.1f);
		// For a fruit spawned at (5, 0, 50), the Graphics child is expected near (5, 1.2, 50),
		// within 0.11.
		Assert.InRange((made.transform.FindChild("Graphics").position - new Vector3(5, 1.2f, 50)).magnitude, 0, 0.11f);
	}

	// Spawn time shortened (the level kept); returns the tractor once the player has mounted it.
	GameUnit Mount(float life)
	{
		StartMatch();
		GameHost.Wait(2);
		// With default settings no tractor exists two seconds in, so the one awaited below comes
		// from the shortened spawn time.
		Assert.Null(lc.trattoreGameUnitLaneController);
		GamePlayManager.levelTimeout = 1000;
		GamePlayManager.currentDifficulty.spawnTrattoreTime = 1;
		GamePlayManager.currentDifficulty.trattoreLife = life;
		Assert.True(WaitFor(() => lc.trattoreGameUnitLaneController != null, 10));
		GameUnit tractor = lc.trattoreGameUnitLaneController;
		Transform t = tractor.gameObject.transform;
		// The tractor is expected on the newest chunk, the last entry of activeCCs.
		ChunkController cc = lc.activeCCs[lc.activeCCs.Count - 1];
		Assert.Same(tractor, cc.trattoreGameUnityChunk);
		int lane = LaneOf(t.position.x);
		// lane 0, 1 or 2 picks the left, center or right list. A copy is taken so AddRange never
		// changes the chunk's own list.
		List<GameUnit> items = new List<GameUnit>(new List<GameUnit>[] { cc.instantiatedLeftObstacles, cc.instantiatedCenterObstacles, cc.instantiatedRightObstacles }[lane]);
		items.AddRange(cc.instantiatedFruit.FindAll(f => f.gameObject.activeSelf && LaneOf(f.gameObject.transform.position.x) == lane));
		// Each unit in the tractor's lane must be more than 0.5 away along z, proving the slot was
		// free.
		Assert.All(items, u => Assert.True(Mathf.Abs(u.gameObject.transform.position.z - t.position.z) > 0.5f));
		RunInto(t, () => GamePlayManager.playerClass.hasTrattore);
		GameHost.Wait(0.5f);
		Assert.True(GamePlayManager.playerClass.onTrattore);
		Assert.Equal("jump_mount", Anim());
		Assert.Same(player, t.parent);
		float seat = t.GetComponent<TrattoreBehaviour>().seatHeight;
		Assert.Equal(seat, lc.myOffsetYTrattore);
		// The player rides seatHeight above the tractor, within 0.05.
		Assert.InRange(player.position.y - t.position.y, seat - 0.05f, seat + 0.05f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(TrattoreBehaviour)));
		return tractor;
	}

	[Fact]
	public void TractorSpawnsOnAFreeSlotAndIsMountedOnContact()
	{
		Mount(20);
	}

	[Fact]
	public void RiddenTractorBurstsObstaclesThenBlinksAndEnds()
	{
		GameUnit tractor = Mount(14);
		ObstacleBehaviour obstacle = Ahead<ObstacleBehaviour>(8, o => o.renderers[0].enabled);
		float score = obstacle.GetComponent<GameUnitConnector>()["Attributes"]["Score"].valueF;
		Assert.Equal(score, RunInto(obstacle, () => !obstacle.renderers[0].enabled));
		Assert.NotEmpty(Live("Explosion"));
		// A burst obstacle is moved beyond z 5000, out of play.
		Assert.True(obstacle.transform.position.z > 5000);

		Renderer look = tractor.gameObject.GetComponentInChildren<Renderer>();
		Assert.True(WaitFor(() => lc.isFuckingBlinking, 14));
		// With a life of 14, blinking is expected to begin between 9 and 9.2 seconds of riding.
		Assert.InRange(lc.trattoreAliveElapsed, 9f, 9.2f);
		bool on = false, off = false;
		// The condition never returns true, so the whole 0.5 window is sampled for both renderer
		// states.
		WaitFor(() => { on |= look.enabled; off |= !look.enabled; return false; }, 0.5f);
		Assert.True(on && off);

		Assert.True(WaitFor(() => !GamePlayManager.playerClass.hasTrattore, 6));
		// The riding timer is reset on dismount.
		Assert.InRange(lc.trattoreAliveElapsed, 0f, 0.1f);
		Assert.False(tractor.gameObject.activeSelf);
		Assert.Null(tractor.gameObject.transform.parent);
		Assert.Null(lc.trattoreGameUnitLaneController);
		Assert.False(lc.isFuckingBlinking);
		Assert.Equal(0f, lc.myOffsetYTrattore);
		GameHost.Wait(1);
		Assert.InRange(player.position.y, -0.1f, 0.1f);
	}

	// Tractors come and go quickly; a unit a tile lists is out of the pool and listed by no other tile.
	[Fact]
	public void ReleasedChunksFreeTheirUnitsOnceForReuse()
	{
		StartMatch();
		GamePlayManager.levelTimeout = 1000;
		GamePlayManager.currentDifficulty.spawnTrattoreTime = 1;
		GamePlayManager.currentDifficulty.trattoreLife = 6;
		for (int i = 0; i < 200; i++)
		{
			GameUnit t = lc.trattoreGameUnitLaneController;
			// Steering only while not riding keeps tractors being mounted and expiring throughout
			// the 200 steps.
			if (t != null && !GamePlayManager.playerClass.hasTrattore)
				SteerTo(t.gameObject.transform.position.x);
			GameHost.Wait(0.2f);
			Assert.True(lc.trattoreGameUnitLaneController == null || lc.trattoreGameUnitLaneController.gameObject.activeSelf);
			// HashSet.Add returns false for a repeat, so a unit listed twice in any chunk fails,
			// as does an inactive one.
			HashSet<GameUnit> seen = new HashSet<GameUnit>();
			foreach (ChunkController cc in lc.activeCCs)
				foreach (List<GameUnit> list in new List<GameUnit>[] { cc.instantiatedLeftObstacles, cc.instantiatedCenterObstacles, cc.instantiatedRightObstacles, cc.instantiatedFruit })
					foreach (GameUnit u in list)
						Assert.True(seen.Add(u) && u.gameObject.activeSelf, "at " + Time.time + " " + u.gameUnitID + " listed twice or pooled");
		}
	}
}
