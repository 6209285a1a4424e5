/*
 * Checks the options: the graphic quality switching the bloom effects, the FPS readout, and the
 * sound, music and vibrate toggles. Each setting is checked right after it changes and again after
 * Relaunch, to show that it is restored at start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class OptionsTests : GameTest
{
	[Fact]
	public void QualitySwitchesTheBloomAndIsRestoredAtTheNextLaunch()
	{
		Launch();
		OptionsController options = gm.GetComponent<OptionsController>();
		Assert.Equal(GManager.GraphicQuality.HIGH, gm.graphicQuality);
		// Calls SeLOW as it stands; LOW turns off both BloomFX and BloomOptimized and updates the
		// quality text.
		Run("call GameManager OptionsController.SeLOW");
		Assert.Equal(GManager.GraphicQuality.LOW, gm.graphicQuality);
		Assert.False(Camera.main.GetComponent<BloomFX>().enabled);
		Assert.False(Camera.main.GetComponent<BloomOptimized>().enabled);
		Assert.Equal("CURRENT QUALITY LOW", options.qualityText.text);

		Relaunch();
		Assert.Equal(GManager.GraphicQuality.LOW, gm.graphicQuality);
		Assert.False(Camera.main.GetComponent<BloomOptimized>().enabled);
		// From LOW, SetHIGH followed by a Relaunch brings back HIGH with BloomFX enabled.
		Run("call GameManager OptionsController.SetHIGH");
		Relaunch();
		Assert.Equal(GManager.GraphicQuality.HIGH, gm.graphicQuality);
		Assert.True(Camera.main.GetComponent<BloomFX>().enabled);
		// The controller is looked up again after Relaunch rather than reusing the earlier
		// reference.
		Assert.Equal("CURRENT QUALITY HIGH", gm.GetComponent<OptionsController>().qualityText.text);
	}

	[Fact]
	public void TheFpsTextRefreshesEveryHalfSecond()
	{
		Launch();
		Text fps = gm.GetComponent<OptionsController>().fpsText;
		// At 25 frames, under half a second at 60 frames a second, the text is still empty; by 35
		// frames the first refresh has written the 60 fps reading.
		Frames(25);
		Assert.Equal("", fps.text);
		Frames(10);
		Assert.Equal("FPS 60.00 FPS", fps.text);
	}

	[Fact]
	public void TogglesApplyAtOnceAndAreRestoredAtTheNextLaunch()
	{
		Launch();
		Run("tap OptionsButton");
		Frames(1);
		Assert.Equal(GManager.GameStatus.Options, gm.gameStatus);
		AudioSource music = gm.musicManager.GetComponent<AudioSource>();
		// Sounds off sets the listener volume to 0. Music off stops the music source, which
		// ignores the listener volume and so follows only its own toggle.
		Run("tap SoundsButton");
		Run("tap MusicButton");
		Run("tap VibrateButton");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(music.ignoreListenerVolume);
		Assert.False(music.isPlaying);
		Assert.False(gm.vibrateOn);

		Relaunch();
		Assert.False(gm.soundOn);
		Assert.Equal(0, AudioListener.volume);
		Assert.False(gm.musicManager.GetComponent<AudioSource>().isPlaying);
		Assert.False(gm.vibrateOn);

		Run("tap OptionsButton");
		Frames(1);
		// Second taps turn sounds and music back on; vibrate stays off.
		Run("tap SoundsButton");
		Run("tap MusicButton");
		Assert.Equal(1, AudioListener.volume);
		Assert.True(gm.musicManager.GetComponent<AudioSource>().isPlaying);
	}
}
