/*
 * Checks the run itself: pattern laying and steering, coin channels, and level and speed growth.
 * It also covers level-gated pattern types, the stop of generation at a score of 100000, falling
 * walls, pool limits and obstacle lanes. NextPattern forces an immediate generation and compares
 * the scene's objects before and after to find what was laid. Loops call ResetAll first, so every
 * pattern draws from emptied pools.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	[Fact]
	public void PlayLaysThePatternAndTouchesSteer()
	{
		Launch();
		StartRun();
		Assert.True(Count("Coin") > 0);
		Assert.True(Count("Wall") > 0);
		Assert.Equal(1, Count("WayArrow"));
		// The pattern's length runs from its first coin to its wall, wherever the spawner stands.
		float first = GameObject.FindGameObjectsWithTag("Coin").Min(g => g.transform.position.y);
		float last = GameObject.FindGameObjectsWithTag("Wall").Max(g => g.transform.position.y);
		// current_generated_len equals the distance from the lowest coin to the highest wall, to
		// three decimals.
		Assert.Equal(last - first, Field.current_generated_len, 3);
		float y = GameObject.FindGameObjectsWithTag("Wall")[0].transform.position.y;
		// Ten frames later the same wall stands lower, so walls fall during play.
		Frames(10);
		Assert.True(GameObject.FindGameObjectsWithTag("Wall")[0].transform.position.y < y);

		// Left holds the player at -channelsOffset and right at +channelsOffset; both, or left
		// released to none, center it.
		Run("hold left");
		Frames(1);
		Assert.Equal(-gm.channelsOffset, PlayerPos.x);
		Run("hold right");
		Frames(1);
		Assert.Equal(gm.channelsOffset, PlayerPos.x);
		Run("hold both");
		Frames(1);
		Assert.Equal(0, PlayerPos.x);
		Run("hold left");
		Run("hold none");
		Frames(1);
		Assert.Equal(0, PlayerPos.x);
	}

	/// <summary>Lays a new pattern now and gives back the active objects it added.</summary>
	List<GameObject> NextPattern()
	{
		// FindObjectsOfType returns only active objects, and every GameObject has a Transform, so
		// this snapshot covers all active objects.
		var before = new HashSet<GameObject>(Object.FindObjectsOfType<Transform>().Select(t => t.gameObject));
		Field.time_for_next = 0;
		Field.GenController();
		return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => !before.Contains(g)).ToList();
	}

	[Fact]
	public void CoinRowsUseAllThreeChannels()
	{
		Launch();
		StartRun();
		var xs = new HashSet<float>();
		// Over 30 fresh patterns, coin x positions take exactly the values -1.5, 0 and 1.5.
		for (int i = 0; i < 30; i++) {
			Field.ResetAll();
			foreach (var g in NextPattern().Where(g => g.tag == "Coin")) xs.Add(g.transform.position.x);
		}
		Assert.Equal(new[] { -1.5f, 0, 1.5f }, xs.OrderBy(x => x));
	}

	[Fact]
	public void LevelAndSpeedRiseWithTheScore()
	{
		Launch();
		StartRun();
		Assert.Equal(1, gm.level);
		float speed = gm.globalSpeed;
		// Two levels' worth of score raises the level from 1 to 3 and the speed with it.
		gm.AddScore(2 * gm.scorePerLevel);
		Frames(1);
		Assert.Equal(3, gm.level);
		Assert.True(gm.globalSpeed > speed);
		// A hundred levels' worth of score caps the speed at exactly maxSpeed.
		gm.AddScore(100 * gm.scorePerLevel);
		Frames(1);
		Assert.Equal(gm.maxSpeed, gm.globalSpeed);
	}

	[Fact]
	public void PatternsFollowTheLevel()
	{
		Launch();
		StartRun();
		var low = new List<GameObject>();
		// At level 1, forty patterns hold no special block and no pingpong wall, and every
		// ObstacleBrick is a plain Wall.
		for (int i = 0; i < 40; i++) { Field.ResetAll(); low.AddRange(NextPattern()); }
		Assert.DoesNotContain(low, g => g.GetComponent<SpecialCoinsBlock>() != null);
		Assert.DoesNotContain(low, g => g.GetComponent<ObstacleBrick>() != null && (g.GetComponent<ObstacleBrick>().pingpong || g.name != "Wall(Clone)"));

		// From level 3 special blocks, above 3 moving walls, above 15 shaped walls.
		gm.level = 20;
		var high = new List<GameObject>();
		for (int i = 0; i < 40; i++) { Field.ResetAll(); high.AddRange(NextPattern()); }
		Assert.Contains(high, g => g.GetComponent<SpecialCoinsBlock>() != null);
		Assert.Contains(high, g => g.GetComponent<ObstacleBrick>() != null && g.GetComponent<ObstacleBrick>().pingpong);
		Assert.Contains(high, g => g.name == "WallSquare(Clone)" || g.name == "WallTriangle(Clone)" || g.name == "WallExagon(Clone)");
	}

	[Fact]
	public void GenerationStopsAt100000()
	{
		Launch();
		StartRun();
		// Once the score reaches 100000, a forced generation lays neither coins nor walls.
		gm.AddScore(100000);
		Field.ResetAll();
		Field.time_for_next = 0;
		Frames(2);
		Assert.Equal(0, Count("Coin") + Count("Wall"));
	}

	[Fact]
	public void TurnedAndSpinningWallsFallStraightDown()
	{
		Launch();
		StartRun();
		// Both walls sit off the channels at x ±0.7 and start at y 5; one is turned 90° and the
		// other spins, yet both keep their x and fall to y 2, so they fall straight down in world
		// space.
		GameObject turned = Field.PoolExtraction_WallPrefab(new Vector3(0.7f, 5, 0), Quaternion.identity);
		turned.transform.Rotate(0, 0, 90);
		GameObject spinning = Field.PoolExtraction_WallPrefab(new Vector3(-0.7f, 5, 0), Quaternion.identity);
		spinning.GetComponent<ObstacleBrick>().enableRotation = true;
		Frames(30);
		// 30 frames at twice the speed of 3 is a fall of 3.
		Assert.Equal(0.7f, turned.transform.position.x, 3);
		Assert.Equal(2f, turned.transform.position.y, 2);
		Assert.Equal(-0.7f, spinning.transform.position.x, 3);
		Assert.Equal(2f, spinning.transform.position.y, 2);
	}

	[Fact]
	public void PoolsHandOutEachObjectOnceUntilReset()
	{
		Launch();
		StartRun();
		Field.ResetAll();
		// The wall pool holds 50: the first 50 of 51 requests give distinct walls and the 51st
		// gets null. ResetAll then returns them all, so none is active and a wall can be handed
		// out again.
		var walls = Enumerable.Range(0, 51).Select(i => Field.PoolExtraction_WallPrefab(Vector3.zero, Quaternion.identity)).ToList();
		Assert.Equal(50, walls.Where(w => w != null).Distinct().Count());
		Assert.Null(walls[50]);
		Field.ResetAll();
		Assert.Equal(0, Count("Wall"));
		Assert.NotNull(Field.PoolExtraction_WallPrefab(Vector3.zero, Quaternion.identity));
	}

	[Fact]
	public void ObstaclesFallInThreeLanesAndComeFasterWithSpeed()
	{
		Launch();
		StartRun();
		// Protected, the player breaks the walls and the run goes on.
		gm.playerProtected = true;
		var lanes = new HashSet<float>();
		// Adds score, watches 900 frames (15 s at 60), and records every distinct Obstacle seen
		// and its x lane; it returns how many were seen.
		int Spawned(int score)
		{
			gm.AddScore(score);
			var seen = new HashSet<GameObject>();
			for (int i = 0; i < 900; i++) {
				Frames(1);
				seen.UnionWith(GameObject.FindGameObjectsWithTag("Obstacle"));
			}
			lanes.UnionWith(seen.Select(g => g.transform.position.x));
			return seen.Count;
		}
		int slow = Spawned(0);
		Assert.Equal(gm.startSpeed, gm.globalSpeed);
		int fast = Spawned(50000);
		Assert.Equal(gm.maxSpeed, gm.globalSpeed);
		// At maxSpeed more obstacles appear in the same 900 frames than at startSpeed, and across
		// both runs they use x -1, 0 and 1.
		Assert.True(fast > slow, fast + " > " + slow);
		Assert.Equal(new[] { -1f, 0, 1 }, lanes.OrderBy(x => x));
	}
}
