using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene through its host, with PlayerPrefs in a temporary file, a seeded
/// Random and the console captured.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.GetTempFileName();
	protected Host host;
	protected GManager gm;

	protected GameTest()
	{
		File.Delete(prefs);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}

	/// <summary>Launches with these saved values; the tutorial counts as done unless it is given.</summary>
	protected void Launch(params (string key, int value)[] saved)
	{
		PlayerPrefs.path = prefs;
		Engine.Reset();
		if (!saved.Any(s => s.key == "TutorialDone")) PlayerPrefs.SetInt("TutorialDone", 1);
		foreach (var s in saved) PlayerPrefs.SetInt(s.key, s.value);
		PlayerPrefs.Save();
		Relaunch();
	}

	/// <summary>A new start of the game on the same saved values.</summary>
	protected void Relaunch()
	{
		Engine.Reset();
		UnityEngine.Random.InitState(7);
		output.GetStringBuilder().Clear();
		host = new Host();
		gm = host.gm;
	}

	protected string Log { get { return output.ToString(); } }
	protected string Run(string command) { return host.Run(command); }
	protected void Frames(int n) { host.Frames(n); }
	protected CoinGenerator Field { get { return gm.coinGenerator.GetComponent<CoinGenerator>(); } }
	protected PlayerTrigger Player { get { return gm.player.GetComponent<PlayerTrigger>(); } }
	protected Vector3 PlayerPos { get { return gm.player.transform.position; } }
	protected static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	protected void StartRun()
	{
		Run("tap PlayButton");
		Assert.Equal(GManager.GameStatus.Play, gm.gameStatus);
		// The tap's finger has left; the player is back in the centre.
		Frames(1);
	}

	/// <summary>Crashes the run on a wall laid on the player.</summary>
	protected GameObject Crash()
	{
		GameObject wall = Field.PoolExtraction_WallPrefab(PlayerPos, Quaternion.identity);
		Frames(2);
		Assert.Equal(GManager.GameStatus.Crash, gm.gameStatus);
		return wall;
	}
}
