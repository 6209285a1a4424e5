/*
 * Checks what a fresh launch sets up from saved values: the opening panel, the object pools,
 * sign-in and the death achievements it reports, restored lives, money and quality, and the first
 * music theme with its title.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void FirstLaunchOpensTheTutorial()
	{
		// Giving TutorialDone stops Launch from marking it done.
		Launch(("TutorialDone", 0));
		Assert.Equal(GManager.GameStatus.Tutorial, gm.gameStatus);
		// Panels are indexed by the GameStatus value.
		Assert.True(gm.panels[(int)GManager.GameStatus.Tutorial].activeSelf);
		Assert.False(gm.panels[(int)GManager.GameStatus.Home].activeSelf);
	}

	[Fact]
	public void LaunchBuildsPoolsSignsInRestoresAndStartsTheFirstTheme()
	{
		Launch(("Deaths", 30), ("Lives", 3), ("Money", 50), ("GraphicQuality", 0));

		Assert.Equal(GManager.GameStatus.Home, gm.gameStatus);
		Assert.True(gm.panels[(int)GManager.GameStatus.Home].activeSelf);
		// The pools are built and wait inactive.
		Assert.Equal(0, Count("Coin"));
		// A pooled coin comes out as a clone of the coin prefab.
		Assert.Equal("Coin(Clone)", Field.PoolExtraction_CoinPrefab(Vector3.zero, Quaternion.identity).name);

		// Signed in at launch, the saved deaths reach the death achievements.
		Assert.True(Social.localUser.authenticated);
		Assert.True(gm.gps.isSignin);
		Assert.True(PlayGamesPlatform.Instance.GetAchievement("YOUR_ACHIEVEMENT_ID_DEATH_1").IsUnlocked);
		Assert.False(PlayGamesPlatform.Instance.GetAchievement("YOUR_ACHIEVEMENT_ID_DEATH_2").IsUnlocked);

		// No no-ads receipt: ads stay on.
		Assert.False(gm.noAds);
		Assert.Equal(3, gm.lives);
		Assert.Equal(50, gm.money);
		Assert.Equal(GManager.GraphicQuality.LOW, gm.graphicQuality);

		Assert.Equal(1, gm.musicManager.currTheme);
		Assert.Same(gm.musicManager.theme1, gm.musicManager.GetComponent<AudioSource>().clip);
		Assert.True(gm.musicManager.GetComponent<AudioSource>().isPlaying);
		// After 30 frames the theme's title text has faded in above zero alpha.
		Frames(30);
		Assert.Equal("Theme 1", gm.musicManager.thememusicfade.GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(gm.musicManager.thememusicfade.GetComponent<UnityEngine.UI.Text>().color.a > 0);

		// Past several thresholds, each one reached is reported.
		Launch(("Deaths", 120));
		Assert.True(PlayGamesPlatform.Instance.GetAchievement("YOUR_ACHIEVEMENT_ID_DEATH_1").IsUnlocked);
		Assert.True(PlayGamesPlatform.Instance.GetAchievement("YOUR_ACHIEVEMENT_ID_DEATH_2").IsUnlocked);
		Assert.False(PlayGamesPlatform.Instance.GetAchievement("YOUR_ACHIEVEMENT_ID_DEATH_3").IsUnlocked);
	}
}
