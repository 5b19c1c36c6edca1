using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test boots the game afresh through EvilGameManager, as the start does, with its saved data in
// a folder of its own; a test fails if any frame printed an exception.
public abstract class GameTest : IDisposable
{
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
	}

	// Boots at the given first state and runs a second of frames.
	protected void Boot(string firstState)
	{
		GameHost.Boot(firstState);
		GameHost.Wait(1);
	}

	protected void Click(string name)
	{
		Assert.True(GameHost.Click(name), "no visible component " + name + " in:\n" + GameHost.Gui());
	}

	public virtual void Dispose()
	{
		int exceptions = PlayerLoop.exceptions;
		PlayerLoop.Reset();
		if (Directory.Exists(dataDir))
			Directory.Delete(dataDir, true);
		Assert.Equal(0, exceptions);
	}
}
