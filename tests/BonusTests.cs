using GooglePlayGames;
using UnityEngine;
using Xunit;

public class BonusTests : GameTest
{
	[Fact]
	public void At100000TheGameIsCompletedAndTheReverseBonusRunsToTheThemesEnd()
	{
		Launch();
		StartRun();
		gm.AddScore(100000);
		Frames(1);
		Assert.True(PlayGamesPlatform.Instance.GetAchievement("YOUR_ACHIEVEMENT_ID_GAME_COMPLETED").IsUnlocked);
		Assert.True(gm.gameCompletePanel.activeInHierarchy);

		Run("tap Play_GameCompleteButtonHome");
		Frames(1);
		Assert.Equal(GManager.GameStatus.GameFinishedBonus, gm.gameStatus);
		Assert.False(gm.gameCompletePanel.activeInHierarchy);

		Run("tap Play_StartPlayReverse");
		Frames(1);
		Assert.Equal(GManager.GameStatus.BonusPlay, gm.gameStatus);
		Assert.True(gm.reverse);
		Assert.True(gm.playerProtected);
		Assert.Equal(gm.reverse_max_speed, gm.globalSpeed);
		AudioSource music = gm.musicManager.GetComponent<AudioSource>();
		Assert.Same(gm.musicManager.reverseTheme, music.clip);
		for (int i = 0; i < 120 && Count("Coin") == 0; i++) Frames(1);
		Assert.True(Count("Coin") > 0);

		// Protected, a wall breaks and changes the background's colour.
		Color before = gm.background.GetComponent<SpriteRenderer>().color;
		GameObject wall = Field.PoolExtraction_WallPrefab(PlayerPos, Quaternion.identity);
		Frames(1);
		Assert.False(wall.activeSelf);
		Assert.NotEqual(before, gm.background.GetComponent<SpriteRenderer>().color);
		Assert.Equal(GManager.GameStatus.BonusPlay, gm.gameStatus);

		music.time = gm.musicManager.reverseTheme.length - 0.05f;
		Frames(5);
		Assert.Equal(GManager.GameStatus.Home, gm.gameStatus);
		Assert.False(gm.reverse);
		Assert.False(gm.playerProtected);
		Frames(1);
		Assert.NotSame(gm.musicManager.reverseTheme, music.clip);
		Assert.Equal(0, Count("Coin") + Count("SuperCoin") + Count("Wall"));
	}
}
