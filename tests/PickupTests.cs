/*
 * Covers pickups during a run: coins and the multiplier, and supercoins with their series, effects
 * and achievements. It also covers the flying +100 returning to its pool, the shield, the magnet
 * and the green coin's special zone. Pickups are taken straight from Field's pools at the player's
 * position, so the next frame's contact collects them.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class PickupTests : GameTest
{
	/// <summary>
	/// Places one coin per frame, so each is collected on its own frame and counts separately in
	/// the series.
	/// </summary>
	void TakeCoins(int n)
	{
		for (int i = 0; i < n; i++) {
			Field.PoolExtraction_CoinPrefab(PlayerPos, Quaternion.identity);
			Frames(1);
		}
	}

	[Fact]
	public void CoinsRaiseTheMultiplierEveryDivisorAndTheTimeoutResetsIt()
	{
		Launch();
		StartRun();
		TakeCoins(gm.multiplierDivisor);
		// Nine coins at 1, the tenth raises the multiplier to 2 before it counts.
		Assert.Equal(2, gm.multiplier);
		// The first divisor - 1 coins score 1 each and the last scores 2 at the raised multiplier,
		// hence divisor - 1 + 2.
		Assert.Equal(gm.multiplierDivisor - 1 + 2, gm.score);
		Assert.Equal(1.5f, Player.coinSound.pitch, 3);
		// Waits the series timeout in frames (timeout × 60) plus two more, after which the
		// multiplier and the coin series are back to their start values.
		Frames((int)(gm.coinSeriesTimout * 60) + 2);
		Assert.Equal(1, gm.multiplier);
		Assert.Equal(0, Player.coinSeries);
	}

	[Fact]
	public void SupercoinsScoreAHundredTimesTheMultiplierAndReportTheSeries()
	{
		Launch();
		StartRun();
		TakeCoins(gm.multiplierDivisor);
		for (int i = 0; i < 5; i++) {
			Field.PoolExtraction_SuperCoinPrefab(PlayerPos, Quaternion.identity);
			Frames(1);
		}
		// The series of ten coins holds the multiplier at 2.
		Assert.Equal(gm.multiplierDivisor + 1 + 5 * 200, gm.score);
		Assert.Equal(5, Player.superCoinSeries);
		Assert.Contains(Object.FindObjectsOfType<FX_Shape_Explosion>(), f => f.GetComponent<ParticleSystem>().isPlaying);
		Assert.NotEmpty(Object.FindObjectsOfType<FlyingGUIItem>());
		// After five supercoins in a series the first two coin achievements are unlocked and the
		// third is not.
		Assert.True(PlayGamesPlatform.Instance.GetAchievement("YOUR_ACHIEVEMENT_ID_COIN_1").IsUnlocked);
		Assert.True(PlayGamesPlatform.Instance.GetAchievement("YOUR_ACHIEVEMENT_ID_COIN_2").IsUnlocked);
		Assert.False(PlayGamesPlatform.Instance.GetAchievement("YOUR_ACHIEVEMENT_ID_COIN_3").IsUnlocked);

		// A supercoin that falls past the player ends the series.
		Field.PoolExtraction_SuperCoinPrefab(PlayerPos + new Vector3(gm.channelsOffset, 0, 0), Quaternion.identity);
		Frames(10);
		Assert.Equal(0, Player.superCoinSeries);
	}

	[Fact]
	public void TheFlyingHundredRisesFadesAndGoesBack()
	{
		Launch();
		StartRun();
		GameObject plus = Field.PoolExtraction_Plus100VFX(Vector3.zero, Quaternion.identity);
		Frames(30);
		// After 30 frames the +100 has risen above its spawn point and partly faded. By 70 frames
		// it is inactive and flagged avaiable again for the pool.
		Assert.True(plus.transform.position.y > 0);
		Assert.True(plus.GetComponent<SpriteRenderer>().color.a < 1);
		Frames(40);
		Assert.False(plus.activeSelf);
		Assert.True(plus.GetComponent<PoolObject>().avaiable);
	}

	Defender DropShield()
	{
		// The shield is instantiated from the prefab rather than pooled, and Build runs before the
		// one frame that lets the player take it.
		Defender shield = Object.Instantiate(Field.defenderPrefab, PlayerPos, Quaternion.identity).GetComponent<Defender>();
		shield.Build();
		Frames(1);
		return shield;
	}

	[Fact]
	public void AShieldBreaksOneWallThenProtectionEnds()
	{
		Launch();
		StartRun();
		Defender shield = DropShield();
		Assert.True(gm.playerProtected);
		Assert.True(shield.isAttached);
		Assert.True(Player.particlesShield.activeSelf);
		Assert.True(shield.GetComponent<AudioSource>().isPlaying);

		// Taking a second shield while protected does nothing.
		Defender second = DropShield();
		Assert.False(second.isAttached);

		// On the protected player the wall is broken instead of ending the run. The bloom flares
		// above its normal intensity with an iTween on the camera, protection and shield particles
		// end, and the shield is destroyed (Unity's == null).
		GameObject wall = Field.PoolExtraction_WallPrefab(PlayerPos, Quaternion.identity);
		Frames(1);
		Assert.Equal(GManager.GameStatus.Play, gm.gameStatus);
		Assert.False(wall.activeSelf);
		Assert.True(Camera.main.GetComponent<BloomFX>().intensity > Camera.main.GetComponent<BloomFX>().normalIntensity);
		Assert.NotNull(Camera.main.GetComponent<iTween>());
		Assert.False(gm.playerProtected);
		Assert.False(Player.particlesShield.activeSelf);
		Assert.True(shield == null);
		// Half a second later the bloom is back to its normal intensity.
		Frames(30);
		Assert.Equal(Camera.main.GetComponent<BloomFX>().normalIntensity, Camera.main.GetComponent<BloomFX>().intensity);

		Crash();
	}

	[Fact]
	public void TheMagnetPullsLowCoinsUntilItRunsOut()
	{
		Launch();
		StartRun();
		// Shortened so that the magnet runs out within the test's 49 frames.
		gm.magnetDuration = 0.5f;
		// The low coin sits at y -2.5 in the right channel and the high one at y 4 in the left.
		// Only the low one gets a MagnetAttraction, and it is pulled in and collected for a score
		// of 1.
		GameObject low = Field.PoolExtraction_CoinPrefab(new Vector3(gm.channelsOffset, -2.5f, 0), Quaternion.identity);
		GameObject high = Field.PoolExtraction_CoinPrefab(new Vector3(-gm.channelsOffset, 4, 0), Quaternion.identity);
		Field.PoolExtraction_MagnetPrefab(PlayerPos, Quaternion.identity);
		Frames(1);
		Assert.True(gm.magnetTimer > 0);
		Assert.True(Player.particlesMagnet.activeSelf);
		Frames(3);
		Assert.True(low.GetComponent<MagnetAttraction>().enabled);
		Assert.Null(high.GetComponent<MagnetAttraction>());
		Frames(15);
		Assert.False(low.activeSelf);
		Assert.Equal(1, gm.score);
		Frames(30);
		Assert.False(Player.particlesMagnet.activeSelf);
		Assert.True(gm.magnetTimer <= 0);
	}

	[Fact]
	public void AGreenCoinMakesTheNextPatternFiftyRowsOfSupercoins()
	{
		Launch();
		StartRun();
		Field.ResetAll();
		Field.PoolExtraction_SpecialZoneCoinPrefab(PlayerPos, Quaternion.identity);
		Frames(1);
		// Collecting the green coin lays no special zone at once; only the next pattern, forced by
		// zeroing time_for_next, is 150 supercoins with no coins, and the one after is back below
		// that.
		Assert.Equal(0, Count("Special_zone"));
		Field.time_for_next = 0;
		Frames(1);
		Assert.Equal(150, Count("SuperCoin"));
		Assert.Equal(0, Count("Coin"));
		Field.ResetAll();
		Field.time_for_next = 0;
		Frames(1);
		Assert.True(Count("SuperCoin") < 150);
	}
}
