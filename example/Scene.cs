/*
 * Builds the whole scene in code before the first frame: the manager object with its input, audio,
 * game and store components, then the camera, music, player, background, side bars, the field
 * spawner with its prefab templates, and one panel per screen. Load wires every reference that
 * GManager and the other scripts read in their Start, so it must finish before Host steps the
 * engine. Templates live under an inactive holder and are copied from there. Each private helper
 * makes one kind of object and returns it, so Load can go on configuring it.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// What Unity would load from the game's scene: the objects, their components and the inspector
/// values the scripts read. Art is a blank placeholder: sprites without images, silent clips.
/// </summary>
public static class Scene
{
	public const float FrameTime = 1f / 60f;

	static GameObject prefabs;

	public static GManager Load()
	{
		// The platform, identifier and screen are set first, because playstorePage is built from
		// the identifier and Host's touch positions from the screen size.
		Application.platform = RuntimePlatform.Android;
		Application.identifier = "com.example.game";
		Screen.width = 1080;
		Screen.height = 1920;

		GameObject manager = new GameObject("GameManager");
		// Input first, so GManager acts on this frame's touches and taps before the field moves.
		manager.AddComponent<TouchSides>();
		manager.AddComponent<AudioSource>().clip = Clip("tap", 0.2f);
		manager.AddComponent<ShapeHitManager>();
		GManager gm = manager.AddComponent<GManager>();
		manager.AddComponent<InputManager>();
		manager.AddComponent<IAPManager>();
		// GManager.Start reads gps, player and coinGenerator, so all three must be set before the
		// first frame.
		gm.gps = manager.AddComponent<GPS>();
		gm.playstorePage = "https://play.google.com/store/apps/details?id=" + Application.identifier;

		prefabs = new GameObject("Prefabs");
		// The holder is inactive, so the templates under it take no part in play. As in Unity,
		// GameObject.Find and FindGameObjectsWithTag pass over objects in an inactive hierarchy,
		// which keeps the templates out of Host's commands and tag counts.
		prefabs.SetActive(false);

		// It is tagged MainCamera so that Camera.main finds it for Host.Tap's screen positions. At
		// z -10 it sits in front of the field at z 0.
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<BloomFX>();
		cam.AddComponent<BloomOptimized>();

		// Music
		GameObject music = new GameObject("Music");
		AudioSource musicSource = music.AddComponent<AudioSource>();
		// Ignoring the listener volume keeps the music audible when ToggleSound sets
		// AudioListener.volume to 0; music is switched separately by ToggleMusic.
		musicSource.ignoreListenerVolume = true;
		// MusicManager shares this object with the source, so this is the AudioSource that
		// GManager's bonus check finds through musicManager.GetComponent.
		MusicManager mm = music.AddComponent<MusicManager>();
		mm.theme1 = Clip("theme1", 30); mm.theme1Description = "Theme 1"; mm.theme1URL = "https://music.example/theme1";
		mm.theme2 = Clip("theme2", 30); mm.theme2Description = "Theme 2"; mm.theme2URL = "https://music.example/theme2";
		mm.theme3 = Clip("theme3", 30); mm.theme3Description = "Theme 3"; mm.theme3URL = "https://music.example/theme3";
		mm.theme4 = Clip("theme4", 30); mm.theme4Description = "Theme 4"; mm.theme4URL = "https://music.example/theme4";
		mm.theme5 = Clip("theme5", 30); mm.theme5Description = "Theme 5"; mm.theme5URL = "https://music.example/theme5";
		mm.theme6 = Clip("theme6", 30); mm.theme6Description = "Theme 6"; mm.theme6URL = "https://music.example/theme6";
		mm.reverseTheme = Clip("reverse", 20); mm.reverseThemeDescription = "Reverse"; mm.reverseThemeURL = "https://music.example/reverse";
		mm.mixer = new AudioMixerGroup { name = "Paused" };
		GameObject title = new GameObject("ThemeTitle");
		title.AddComponent<Text>();
		mm.thememusicfade = title.AddComponent<Thememusicfade>();
		gm.musicManager = mm;

		SoundAnalizer sa = manager.AddComponent<SoundAnalizer>();
		sa.samples = new float[64];
		// The analyser listens to the music source, not to the tap sound on the manager.
		sa.aSource = musicSource;
		sa.spectrumBarOwner = new GameObject("SpectrumBars");
		sa.spectrumBarPrefab = Prefab("SpectrumBar", "Untagged", 0);
		sa.spectrumBarPrefab.AddComponent<SpectrumBar>();

		// Player
		GameObject player = new GameObject("Player");
		player.transform.position = new Vector3(0, -3.5f, 0);
		player.AddComponent<SpriteRenderer>();
		BoxCollider2D pc = player.AddComponent<BoxCollider2D>();
		pc.isTrigger = true;
		pc.size = new Vector2(0.5f, 0.5f);
		PlayerTrigger pt = player.AddComponent<PlayerTrigger>();
		pt.coinSound = Sound(player, "coin");
		pt.supercoinSound = Sound(player, "supercoin");
		pt.crashSound = Sound(player, "crash");
		pt.breakingwallSound = Sound(player, "breakingwall");
		pt.specialzoneSound = Sound(player, "specialzone");
		pt.particlesShield = Child(player, "ShieldParticles");
		pt.particlesShield.AddComponent<ParticleSystem>();
		// The shield and magnet particles start hidden; NewRun and RunMagnet switch the magnet's
		// off again.
		pt.particlesShield.SetActive(false);
		pt.particlesMagnet = Child(player, "MagnetParticles");
		pt.particlesMagnet.AddComponent<ParticleSystem>();
		pt.particlesMagnet.SetActive(false);
		player.AddComponent<PlayerInit>();
		gm.player = player;

		GameObject background = new GameObject("Background");
		background.transform.position = new Vector3(0, 0, 10);
		background.AddComponent<SpriteRenderer>();
		background.AddComponent<BgColors>();
		gm.background = background;

		// The bars at x -2.7 and 2.7 flank the three channels at -1.5, 0 and 1.5 (GManager's
		// channelsOffset), and each bar reads its own frequency bin.
		SideBar("SideBarLeft", -2.7f, 4);
		SideBar("SideBarRight", 2.7f, 8);

		// The field's spawner, above the screen, with every prefab it lays.
		GameObject field = new GameObject("CoinGenerator");
		field.transform.position = new Vector3(0, 7, 0);
		CoinGenerator cg = field.AddComponent<CoinGenerator>();
		gm.coinGenerator = field;
		cg.coinPrefab = Pooled<Coin>("Coin", "Coin", 0.3f);
		cg.supercoinPrefab = Pooled<Supercoin>("Supercoin", "SuperCoin", 0.4f);
		// The walls share the Wall tag and the ObstacleBrick behaviour and differ only in collider
		// shape: the long wall is 1.2 by 0.3, and the shaped ones are 0.8 square.
		cg.wallPrefab = Wall("Wall", new Vector2(1.2f, 0.3f));
		cg.wallSquarePrefab = Wall("WallSquare", new Vector2(0.8f, 0.8f));
		cg.wallTrianglePrefab = Wall("WallTriangle", new Vector2(0.8f, 0.8f));
		cg.wallExagonPrefab = Wall("WallExagon", new Vector2(0.8f, 0.8f));
		// The way arrow has size 0 and so no collider, which means the player's trigger never
		// meets it.
		cg.wayarrowPrefab = Pooled<FallingObject>("WayArrow", "WayArrow", 0);
		PulsingArrow arrow = cg.wayarrowPrefab.AddComponent<PulsingArrow>();
		arrow.speed = 2;
		arrow.c1 = new Color(1, 1, 1, 0.2f);
		arrow.c2 = new Color(1, 1, 1, 0.6f);
		cg.defenderPrefab = Prefab("Defender", "Defender", 0.5f);
		cg.defenderPrefab.AddComponent<Defender>();
		cg.defenderPrefab.AddComponent<AudioSource>().clip = Clip("shield", 0.5f);
		// Magnet and special-zone pickups reuse the Supercoin behaviour and differ only by tag,
		// Magnet and Special_zone.
		cg.magnetPrefab = Pooled<Supercoin>("Magnet", "Magnet", 0.5f);
		cg.speciaZoneCoinPrefab = Pooled<Supercoin>("SpecialZoneCoin", "Special_zone", 0.5f);
		// The coin blocks have no collider and are Untagged, so the player's trigger never meets
		// them and Host.Status does not count them.
		cg.coinsBlockPrefs = Pooled<SpecialCoinsBlock>("CoinsBlock", "Untagged", 0);
		cg.superCoinsBlockPrefs = Pooled<SpecialCoinsBlock>("SuperCoinsBlock", "Untagged", 0);
		cg.wallParticleFXDestroy = Ring("WallDestroyRing", 0.5f, 3, false);
		cg.wallParticleFXCrash = Pooled<TimeKiller>("WallCrashFX", "Untagged", 0);
		cg.wallParticleFXCrash.AddComponent<ParticleSystem>();
		cg.wallParticleFXCrash.GetComponent<TimeKiller>().timeLife = 1;
		cg.supercoinParticleFXExplosion = Pooled<FX_Shape_Explosion>("SupercoinExplosion", "Untagged", 0);
		cg.supercoinParticleFXExplosion.AddComponent<ParticleSystem>();
		cg.supercoinParticleFXExplosion.GetComponent<FX_Shape_Explosion>().timeLife = 0.5f;
		cg.coinRing = Ring("CoinRing", 0.3f, 1, false);
		cg.coinRing.AddComponent<AudioSource>();
		cg.supercoinRing = Ring("SupercoinRing", 0.5f, 2, false);
		cg.plus100Prefab = Pooled<FlyingGUIItem>("Plus100", "Untagged", 0);

		// A crash or a broken wall on HIGH leaves a distortion whose ring destroys its owner.
		GameObject distortion = Prefab("DistortionFX", "Untagged", 0);
		GameObject distortionRing = Ring("DistortionRing", 0.4f, 4, true);
		distortionRing.transform.SetParent(distortion.transform);
		distortionRing.GetComponent<RingFX>().destroyOnwer = true;
		// Nothing initialises the distortion's ring when it is made, so its RingFX is made ready on
		// the prefab itself and its clones carry their own sprite and PoolObject.
		distortionRing.GetComponent<RingFX>().Init(gm, cg, 0);
		distortionRing.SetActive(true);
		pt.distortionFXPrefab = distortion;

		// Screens, one per GameStatus, with the buttons ShapeHitManager knows by name.
		gm.panels = new GameObject[9];
		GameObject home = gm.panels[(int)GManager.GameStatus.Home] = Panel("HomePanel", "PlayButton", "MarketButton", "MusicThemesButton", "OptionsButton", "Home_txt_HowToplay", "AchievementsButton", "LeaderboardButton", "RateButton", "FBLikeButton", "ShareButton");
		// GetChild(9) is the tenth button, ShareButton. The RingEmitter child is added after it,
		// so the index holds.
		home.transform.GetChild(9).gameObject.AddComponent<ScaleInpulse>();
		GameObject emitter = Child(home, "RingEmitter");
		RingPulseEmitter rpe = emitter.AddComponent<RingPulseEmitter>();
		rpe.ringPrefab = Ring("EmitterRing", 2, 4, true);
		rpe.emitDelay = 1;
		rpe.ringsLifeTime = 2;
		rpe.ringsFinalSize = 4;
		rpe.fixedPos = true;
		// ShowStatus plays this emitter on entering Home and stops it on leaving Home.
		gm.ringPulseEmitter = rpe;
		GameObject play = gm.panels[(int)GManager.GameStatus.Play] = Panel("PlayPanel");
		// On the play screen, falling obstacles in the three lanes, which come faster as the field
		// speeds up.
		GameObject obstacles = Child(play, "ObstacleGenerator");
		obstacles.transform.position = new Vector3(0, 7, 0);
		// As a child of the play panel, the generator is active only while the Play screen shows,
		// since ShowStatus deactivates every other panel.
		ObstacleGenerator og = obstacles.AddComponent<ObstacleGenerator>();
		og.coinPrefab = Prefab("Obstacle", "Obstacle", 0);
		// Obstacles get no collider. The brick's poolobj is the PoolObject added to the same
		// template.
		og.coinPrefab.AddComponent<ObstacleBrick>().poolobj = og.coinPrefab.AddComponent<PoolObject>();
		og.objectsIntensity = 1;
		og.maxIntensity = 10;
		og.delayTime = 4;
		og.decreaseFactor = 1;

		// The game-complete notice sits under the play panel and stays hidden until the score
		// reaches 100000; ShowStatus hides it again on leaving Play.
		gm.gameCompletePanel = Panel("GameCompletePanel", "Play_GameCompleteButtonHome");
		gm.gameCompletePanel.transform.SetParent(play.transform);
		gm.gameCompletePanel.SetActive(false);
		GameObject crash = gm.panels[(int)GManager.GameStatus.Crash] = Panel("CrashPanel", "RetryButton", "HomeButton", "heart_reborn", "RewardVideoReborn", "ShareButton");
		// GetChild(4) is the fifth button, ShareButton.
		crash.transform.GetChild(4).gameObject.AddComponent<ScaleInpulse>();
		GameObject market = gm.panels[(int)GManager.GameStatus.Market] = Panel("MarketPanel", "Market_buttonGoHome");
		// It starts hidden, and ShowStatus hides it again on leaving Market.
		gm.Market_IAP_FAILED_PANEL = Child(market, "Market_IAP_FAILED_PANEL");
		gm.Market_IAP_FAILED_PANEL.SetActive(false);
		gm.panels[(int)GManager.GameStatus.Songs] = Panel("SongsPanel", "HomeButton");
		GameObject options = gm.panels[(int)GManager.GameStatus.Options] = Panel("OptionsPanel", "SoundsButton", "MusicButton", "VibrateButton", "HomeButton");
		gm.panels[(int)GManager.GameStatus.Tutorial] = Panel("TutorialPanel");
		gm.panels[(int)GManager.GameStatus.GameFinishedBonus] = Panel("GameFinishedBonusPanel", "Play_StartPlayReverse");
		gm.panels[(int)GManager.GameStatus.BonusPlay] = Panel("BonusPlayPanel");

		// The OptionsController is added last because its quality label is a child of the options
		// panel, which must already exist. The FPS label belongs to no panel, so it stays active
		// on every screen.
		OptionsController oc = manager.AddComponent<OptionsController>();
		oc.fpsText = new GameObject("FPSText").AddComponent<Text>();
		oc.qualityText = Child(options, "QualityText").AddComponent<Text>();
		return gm;
	}

	static AudioClip Clip(string name, float seconds)
	{
		// Clips are 8000 samples a second, mono and not streamed: a 0.3 second sound holds 2400
		// samples and a 30 second theme holds 240000.
		return AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform);
		return g;
	}

	static AudioSource Sound(GameObject owner, string name)
	{
		AudioSource s = owner.AddComponent<AudioSource>();
		s.clip = Clip(name, 0.3f);
		return s;
	}

	static void SideBar(string name, float x, int bin)
	{
		GameObject bar = new GameObject(name);
		// At z 1 the bars lie between the field at 0 and the background at 10.
		bar.transform.position = new Vector3(x, 0, 1);
		bar.AddComponent<SpriteRenderer>();
		SideBarRhythm sbr = bar.AddComponent<SideBarRhythm>();
		sbr.freqSample = bin;
		sbr.colorChange = true;
		sbr.sizeChange = true;
		sbr.forceOnPlay = true;
	}

	/// <summary>A prefab waiting under the inactive holder; size 0 means it has no collider.</summary>
	static GameObject Prefab(string name, string tag, float size)
	{
		GameObject g = Child(prefabs, name);
		// Host.Status counts objects by tags such as these, and Untagged objects are left out of
		// its counts.
		g.tag = tag;
		g.AddComponent<SpriteRenderer>();
		// A size of 0 or less gives no collider, so such objects never meet the player's trigger.
		if (size > 0) {
			BoxCollider2D c = g.AddComponent<BoxCollider2D>();
			c.isTrigger = true;
			c.size = new Vector2(size, size);
		}
		return g;
	}

	static GameObject Pooled<T>(string name, string tag, float size) where T : Component
	{
		GameObject g = Prefab(name, tag, size);
		g.AddComponent<PoolObject>();
		g.AddComponent<T>();
		return g;
	}

	static GameObject Wall(string name, Vector2 size)
	{
		// The wall is made with a square side of 1 and then resized to its own shape.
		GameObject g = Pooled<ObstacleBrick>(name, "Wall", 1);
		g.GetComponent<BoxCollider2D>().size = size;
		return g;
	}

	/// <summary>A ring effect, which the pool or the emitter initialises when it makes one.</summary>
	static GameObject Ring(string name, float lifeTime, float finalSize, bool fixedPosition)
	{
		GameObject g = Pooled<RingFX>(name, "Untagged", 0);
		RingFX ring = g.GetComponent<RingFX>();
		ring.lifeTime = lifeTime;
		ring.finalSize = finalSize;
		ring.fixedPosition = fixedPosition;
		ring.start = Color.white;
		ring.end = new Color(1, 1, 1, 0);
		return g;
	}

	/// <summary>A screen with its named buttons laid out in a grid in front of the field.</summary>
	static GameObject Panel(string name, params string[] buttons)
	{
		GameObject panel = new GameObject(name);
		for (int i = 0; i < buttons.Length; i++) {
			GameObject b = Child(panel, buttons[i]);
			// Buttons go three to a row: columns at x -1.8, 0 and 1.8, and rows from y 3 down one
			// unit each. The tenth button (i 9) lands at (-1.8, 0). At z -5 the buttons sit in
			// front of the field.
			b.transform.position = new Vector3(-1.8f + (i % 3) * 1.8f, 3 - (i / 3), -5);
			b.AddComponent<SpriteRenderer>();
			b.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.6f);
		}
		return panel;
	}
}
