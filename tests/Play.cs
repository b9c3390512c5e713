using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the Player does, with a save of its own, and drives it with the Player's commands.
public abstract class Play : IDisposable
{
	protected readonly string mPrefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

	protected Play()
	{
		UnityEngine.Random.seed = 1;
		Player.Boot(mPrefs);
		Do("wait 3");
	}

	// Runs the commands; returns what the game logged meanwhile.
	protected List<string> Do(params string[] _lines)
	{
		foreach (string line in _lines) Player.Command(line);
		return Player.NewLog();
	}

	protected string Screen
	{
		get { return Player.Screen(); }
	}

	// The sound effect's source, as AudioManager plays it.
	protected static AudioSource Sound(AudioManager.SE_INDEX _se)
	{
		return AudioManager.Instance.GetComponents<AudioSource>()[(int)_se];
	}

	public void Dispose()
	{
		File.Delete(mPrefs);
	}
}
