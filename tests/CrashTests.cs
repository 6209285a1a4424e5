/*
 * Drives whole runs through the host and checks what a crash does: the effects it starts, the
 * speed it stops, the death count, achievement, leaderboard and ad it reports, and the retry, home
 * and reborn paths out of it. Each test launches on its own saved values, starts a run, then uses
 * Crash to lay a wall on the player.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class CrashTests : GameTest
{
	[Fact]
	public void AWallHitEndsTheRunAndRetryStartsFromZero()
	{
		// 29 saved deaths become 30 with this crash, and at 30 the first death achievement is
		// expected to be unlocked.
		Launch(("Deaths", 29));
		StartRun();
		gm.AddScore(40);
		GameObject wall = Crash();
		Assert.Contains("[vibrate]", Log);
		Assert.True(Player.crashSound.isPlaying);
		Assert.Contains(Object.FindObjectsOfType<TimeKiller>(), t => t.name == "WallCrashFX(Clone)" && t.GetComponent<ParticleSystem>().isPlaying);
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "DistortionFX(Clone)");
		Assert.NotNull(Camera.main.GetComponent<iTween>());
		Assert.True(gm.musicManager.fadeOut);
		Assert.Equal(0, gm.globalSpeed);
		// With globalSpeed at 0 the wall must hold its height for ten frames.
		float y = wall.transform.position.y;
		Frames(10);
		Assert.Equal(y, wall.transform.position.y);

		Assert.Equal(30, PlayerPrefs.GetInt("Deaths"));
		Assert.True(GooglePlayGames.PlayGamesPlatform.Instance.GetAchievement("YOUR_ACHIEVEMENT_ID_DEATH_1").IsUnlocked);
		IScore[] scores = null;
		Social.LoadScores("YOUR_LEADERBOARD_ID", s => scores = s);
		// The scores only arrive through the callback, so one frame passes before they are read;
		// the one score is this run's 40.
		Frames(1);
		Assert.Equal(40, scores.Single().value);
		Assert.Contains("[ads] video shown", Log);

		Run("tap RetryButton");
		Assert.Equal(GManager.GameStatus.Play, gm.gameStatus);
		Assert.Equal(0, gm.score);
		Assert.True(gm.globalSpeed > 0);
		// Every wall left after retry must match an obstacle brick above y = 6, so the crash wall
		// is gone.
		Assert.Equal(0, Count("Wall") - Object.FindObjectsOfType<ObstacleBrick>().Count(b => b.transform.position.y > 6));

		Frames(1);
		Crash();
		Run("tap HomeButton");
		Assert.Equal(GManager.GameStatus.Home, gm.gameStatus);
		Assert.Equal(0, Count("Wall") + Count("Coin"));
	}

	[Fact]
	public void NoAdsAndNoVibrationWhenTurnedOff()
	{
		// Log is cleared at each launch, so only this run's output is checked.
		Launch(("NoAds", 1), ("Vibrate", 0));
		StartRun();
		Crash();
		Assert.DoesNotContain("[ads]", Log);
		Assert.DoesNotContain("[vibrate]", Log);
	}

	[Fact]
	public void LowQualityCrashLeavesNoDistortion()
	{
		// A saved quality of 0 reads as LOW.
		Launch(("GraphicQuality", 0));
		StartRun();
		Crash();
		Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name == "DistortionFX(Clone)");
	}

	[Fact]
	public void RebornSpendsALifeAndKeepsTheScore()
	{
		// No lives are saved, so the first reborn tap finds none and the crash stays.
		Launch();
		StartRun();
		gm.AddScore(70);
		Crash();
		Run("tap heart_reborn");
		Assert.Equal(GManager.GameStatus.Crash, gm.gameStatus);

		gm.IAP_BoughtLives(1);
		Run("tap heart_reborn");
		Frames(1);
		Assert.Equal(GManager.GameStatus.Play, gm.gameStatus);
		Assert.Equal(0, gm.lives);
		Assert.Equal(0, PlayerPrefs.GetInt("Lives"));
		Assert.Equal(70, gm.score);
		Assert.True(gm.globalSpeed > 0);
		Assert.False(gm.musicManager.fadeOut);

		// Outside a crash, reborn does nothing.
		gm.IAP_BoughtLives(1);
		gm.Reborn(true);
		Assert.Equal(1, gm.lives);

		// The rewarded video revives without spending the life bought above.
		Crash();
		Run("tap RewardVideoReborn");
		Frames(1);
		Assert.Contains("[ads] rewardedVideo shown", Log);
		Assert.Equal(GManager.GameStatus.Play, gm.gameStatus);
		Assert.Equal(1, gm.lives);
		Assert.Equal(70, gm.score);
	}
}
