using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one world in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each one gets a fresh prefs file and English, then starts the program through
/// the host's scene builder and drives it with the host's typed commands, as `dotnet run --project host` does.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Environment.SetEnvironmentVariable("JEWELS_PREFS", Path.Combine(Path.GetTempPath(), "jewels-test-" + Guid.NewGuid() + ".json"));
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		PlayerPrefs.Reload();
	}

	/// <summary>Builds the scene with a seed and waits until the first screen takes input.</summary>
	protected string Start(int seed = 1) => Commands.Start(seed) + Commands.Run("wait 3");

	/// <summary>Runs host commands in order and returns all they printed.</summary>
	protected string Do(params string[] lines) => string.Concat(lines.Select(Commands.Run));

	protected static ScenesController Scenes => Commands.Scenes;
}
