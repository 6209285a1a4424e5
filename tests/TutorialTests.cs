/*
 * Runs the tutorial from a launch with TutorialDone set to 0. Arrows fall while the player steers,
 * and the coin series timer is held. After tutorialDuration the game goes home, saves TutorialDone
 * as 1 and clears the arrows. The how-to-play text reopens the tutorial.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	[Fact]
	public void TheTutorialShowsArrowsWhileThePlayerSteersThenGoesHome()
	{
		Launch(("TutorialDone", 0));
		Assert.Equal(GManager.GameStatus.Tutorial, gm.gameStatus);
		Frames(60);
		GameObject arrow = GameObject.FindGameObjectsWithTag("WayArrow")[0];
		float y = arrow.transform.position.y;
		Run("hold right");
		Frames(1);
		Assert.True(arrow.transform.position.y < y);
		Assert.Equal(gm.channelsOffset, PlayerPos.x);

		// The coin series timer waits for the tutorial's end.
		Player.coinSerierTimeout = 1;
		Frames(10);
		Assert.Equal(1, Player.coinSerierTimeout);

		// Waits tutorialDuration in frames at 60 a second; after that, home is shown and the timer
		// is counting down again.
		Frames((int)(gm.tutorialDuration * 60));
		Assert.Equal(GManager.GameStatus.Home, gm.gameStatus);
		Assert.True(gm.tutorial_done);
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialDone"));
		Assert.True(Player.coinSerierTimeout < 1);
		Assert.Equal(0, Count("WayArrow"));

		Run("tap Home_txt_HowToplay");
		Frames(1);
		Assert.Equal(GManager.GameStatus.Tutorial, gm.gameStatus);
	}
}
