/*
 * Checks the social buttons: the Play Games screens and their sign-in when signed out, the GPS
 * test call, and the loads of achievements and scores. It also covers share, rate and like, with
 * the pages they open and the analytics events they log. Results are read from the shared Log text
 * and the PlayGamesPlatform state.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class SocialTests : GameTest
{
	[Fact]
	public void PlayGamesScreensSignInFirstWhenSignedOut()
	{
		Launch();
		Run("tap AchievementsButton");
		Run("tap LeaderboardButton");
		Assert.Contains("[Play Games] achievements screen", Log);
		Assert.Contains("[Play Games] leaderboard screen", Log);

		// After SignOut, a tap on achievements signs the user in before the screen shows.
		Run("call GameManager GPS.SignOut");
		Assert.False(Social.localUser.authenticated);
		Run("tap AchievementsButton");
		Assert.True(Social.localUser.authenticated);
		// The screens wait for the sign-in, which answers later.
		Run("call GameManager GPS.SignOut");
		Run("tap LeaderboardButton");
		Assert.DoesNotContain("not signed in", Log);
		// Split gives n + 1 pieces for n matches, so each screen was shown exactly twice, and no
		// "not signed in" line was logged.
		Assert.Equal(2, Log.Split("[Play Games] achievements screen").Length - 1);
		Assert.Equal(2, Log.Split("[Play Games] leaderboard screen").Length - 1);
	}

	[Fact]
	public void TheTestCallReportsAndTheLoadsReadBack()
	{
		Launch();
		GPS gps = gm.gps;
		// The test call unlocks the achievement with 5 steps, and the load logs its id, 100 and
		// True.
		Run("call GameManager GPS.OperazioniInserimento");
		Assert.True(PlayGamesPlatform.Instance.GetAchievement("Cfjewijawiu_QA").IsUnlocked);
		Assert.Equal(5, PlayGamesPlatform.Instance.GetAchievement("Cfjewijawiu_QA").currentSteps);
		Run("call GameManager GPS.LoadAchievements");
		Assert.Contains("Cfjewijawiu_QA 100 True", Log);

		// The load answers a frame later; the score it gives back is the player's own.
		Assert.Equal(-1, gps.Get_Score());
		gps.Score_UpdateLeaderboard(4321);
		Frames(1);
		Assert.Equal(4321, gps.Get_Score());
		Assert.Contains("Got 1 scores", Log);
		var user = (PlayGamesPlatform.LocalUser)Social.localUser;
		// The id is swapped only around the post and restored before the frame in which the load
		// answers, so the rival's 100 does not replace 4321.
		user.id = "rival";
		gps.Score_UpdateLeaderboard(100);
		user.id = "local player";
		Frames(1);
		Assert.Equal(4321, gps.Get_Score());
	}

	[Fact]
	public void ShareRateAndLikeOpenTheirPagesAndLogTheirEvents()
	{
		Launch();
		Run("tap ShareButton");
		// Share logs the fixed message followed by the store page; rate opens the store page; like
		// opens its own page. Each logs its analytics event.
		Assert.Contains("[share] Try it! It's free and awesome! Get high score and don't crash! " + gm.playstorePage, Log);
		Assert.Contains("[analytics] App_Share", Log);
		Run("tap RateButton");
		Assert.Contains("[open url] " + gm.playstorePage, Log);
		Assert.Contains("[analytics] PlayStore_Rate", Log);
		Run("tap FBLikeButton");
		Assert.Contains("[open url] https://social-page.example/game", Log);
		Assert.Contains("[analytics] FB_Like", Log);
	}
}
