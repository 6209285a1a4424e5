/*
 * Drives the music manager through its AudioSource: the theme rotation when a clip ends and the
 * fading theme title, the pitch fade around a crash and a retry, and the mixer routing on pause.
 * It also checks the song page links, the visuals driven by the spectrum, the ring emitter on home
 * and the pulse of the share button. Each test calls Launch and then steps frames, checking state
 * between steps. Source is looked up again on every access, so it always reads the manager's
 * current clip and settings.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MusicTests : GameTest
{
	AudioSource Source { get { return gm.musicManager.GetComponent<AudioSource>(); } }

	void EndClip()
	{
		// Seeks to 0.01 s before the end of the clip, then steps two frames so the clip runs out
		// and the manager can react.
		Source.time = Source.clip.length - 0.01f;
		Frames(2);
	}

	[Fact]
	public void ThemesRotateWhenAClipEndsAndTheirTitlesFade()
	{
		Launch();
		Text title = gm.musicManager.thememusicfade.GetComponent<Text>();
		// The first clip end moves the rotation from theme 1 to theme 2.
		EndClip();
		Assert.Equal(2, gm.musicManager.currTheme);
		Assert.Same(gm.musicManager.theme2, Source.clip);
		Assert.True(Source.isPlaying);
		Assert.Equal("Theme 2", title.text);
		// At 60 frames a second, the title's alpha is 0.25 after five seconds and below 0.01 after
		// nine, so the fade spans those seconds.
		Frames(60 * 5);
		Assert.Equal(0.25f, title.color.a, 3);
		Frames(60 * 4);
		Assert.True(title.color.a < 0.01f);

		// Four more ends take the rotation from theme 2 to theme 6, and the next one wraps it back
		// to theme 1 and its clip.
		for (int i = 0; i < 4; i++) EndClip();
		Assert.Equal(6, gm.musicManager.currTheme);
		EndClip();
		Assert.Equal(1, gm.musicManager.currTheme);
		Assert.Same(gm.musicManager.theme1, Source.clip);
	}

	[Fact]
	public void ACrashFadesThePitchOutAndTheNextRunFadesItIn()
	{
		Launch();
		StartRun();
		Crash();
		// Two seconds after the crash the pitch has reached 0, and with pitch 0 the playback time
		// stays frozen over ten more frames.
		Frames(120);
		Assert.Equal(0, Source.pitch);
		float time = Source.time;
		Frames(10);
		Assert.Equal(time, Source.time);
		Run("tap RetryButton");
		// Half a second after the retry the pitch is still between 0 and 1, and a second later it
		// is exactly 1.
		Frames(30);
		Assert.True(Source.pitch > 0 && Source.pitch < 1);
		Frames(60);
		Assert.Equal(1, Source.pitch);
	}

	[Fact]
	public void APauseRoutesTheMusicThroughTheMixerGroup()
	{
		Launch();
		// The source goes through the mixer group only while paused; unpausing sets the group back
		// to null.
		Run("call GameManager GManager.OnApplicationPause true");
		Assert.Same(gm.musicManager.mixer, Source.outputAudioMixerGroup);
		Run("call GameManager GManager.OnApplicationPause false");
		Assert.Null(Source.outputAudioMixerGroup);
	}

	[Fact]
	public void EachSongButtonOpensItsThemesPage()
	{
		Launch();
		Run("tap MusicThemesButton");
		Frames(1);
		Assert.Equal(GManager.GameStatus.Songs, gm.gameStatus);
		Run("call Music MusicManager.GoToSongPage 3");
		Run("call Music MusicManager.GoToSongPage 7");
		// Pages 3 and 7 each log their own opened address, so each button is checked through the
		// log.
		Assert.Contains("[open url] https://music.example/theme3", Log);
		Assert.Contains("[open url] https://music.example/reverse", Log);
		Run("tap HomeButton");
		Frames(1);
		Assert.Equal(GManager.GameStatus.Home, gm.gameStatus);
	}

	[Fact]
	public void TheSpectrumDrivesBarsSideBarsAndArrows()
	{
		Launch();
		SoundAnalizer sa = gm.GetComponent<SoundAnalizer>();
		Frames(5);
		// Before any run, five frames of analysis leave every sample at zero.
		Assert.All(sa.samples, s => Assert.Equal(0, s));

		// Loud noise in the playing clip.
		var noise = new System.Random(1);
		AudioClip clip = Source.clip;
		// Fills the clip with uniform noise in [-10, 10) from the fixed seed 1, so runs repeat,
		// and the values lie far outside the usual ±1 sample range.
		clip.SetData(Enumerable.Range(0, clip.samples).Select(i => (float)(noise.NextDouble() * 20 - 10)).ToArray(), 0);
		StartRun();
		Transform side = GameObject.Find("SideBarLeft").transform;
		bool barShown = false, sidePulsed = false, arrowPulsed = false;
		// The flags are ORed over 60 frames because bars, side bars and arrows pulse and may be at
		// rest on any single frame.
		for (int i = 0; i < 60; i++) {
			Frames(1);
			barShown |= Object.FindObjectsOfType<SpectrumBar>().Any(b => b.active);
			sidePulsed |= side.localScale.x > 0.5f;
			arrowPulsed |= Object.FindObjectsOfType<PulsingArrow>().Any(a => a.transform.localScale.x > 1);
		}
		Assert.Contains(sa.samples, s => s > 0);
		Assert.True(barShown);
		Assert.True(sidePulsed);
		Assert.True(arrowPulsed);
	}

	[Fact]
	public void TheRingEmitterPulsesOnHomeOnly()
	{
		Launch();
		Frames(60);
		// Counts only instantiated rings, by the "(Clone)" name Unity gives copies.
		int rings = Object.FindObjectsOfType<RingFX>().Count(r => r.name == "EmitterRing(Clone)");
		Assert.True(rings > 0);
		StartRun();
		// After 200 frames of play no emitted ring is left, so rings expire and none are emitted
		// outside home.
		Frames(200);
		Assert.Equal(0, Object.FindObjectsOfType<RingFX>().Count(r => r.name == "EmitterRing(Clone)"));
	}

	[Fact]
	public void ShareButtonPulsesItsScale()
	{
		Launch();
		Transform share = GameObject.Find("ShareButton").transform;
		Run("tap ShareButton");
		Frames(2);
		// The scale differs from 1 two frames after the tap and is back to exactly 1 twenty frames
		// later.
		Assert.NotEqual(1, share.localScale.x);
		Frames(20);
		Assert.Equal(1, share.localScale.x);
	}
}
