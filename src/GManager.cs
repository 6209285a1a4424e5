/*
 * Runs the game as a state machine on gameStatus. Buttons and other scripts write a new status;
 * the next Update sees it differ from shownStatus and calls ShowStatus, which switches panels,
 * tidies up after the old status and sets up the new one. Each frame, the current status then does
 * its own work: steering, level, speed and the magnet timer in Play; the same without levels in
 * BonusPlay; and the timed tutorial. Start links the generator and the player trigger and reads
 * the saved values from PlayerPrefs, and each later change to a saved value is written back and
 * saved at once.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's manager on the "GameManager" object: it starts the parts, shows the screen of the
/// current status, runs the run, the tutorial and the reverse bonus, and keeps the saved values.
/// </summary>
public class GManager : MonoBehaviour {

	public enum GameStatus { Home, Play, Crash, Market, Songs, Options, Tutorial, GameFinishedBonus, BonusPlay }

	public enum GraphicQuality { LOW, HIGH }

	public GameStatus gameStatus = GameStatus.Home;
	public GraphicQuality graphicQuality = GraphicQuality.HIGH;

	[Header("Scene")]
	public GameObject player;
	public GameObject coinGenerator;
	public GameObject background;
	public GameObject Market_IAP_FAILED_PANEL;
	public GameObject gameCompletePanel;
	// One per GameStatus, in the enum's order.
	public GameObject[] panels;
	public MusicManager musicManager;
	public GPS gps;
	public RingPulseEmitter ringPulseEmitter;
	public string playstorePage;

	[Header("Run")]
	public int score;
	public int level = 1;
	public int scorePerLevel = 1000;
	public float globalSpeed;
	public float startSpeed = 3f;
	public float speedPerLevel = 0.25f;
	public float maxSpeed = 8f;
	public bool reverse;
	public float reverse_max_speed = 6f;
	public float channelsOffset = 1.5f;
	public int multiplier = 1;
	public int multiplierDivisor = 10;
	public float coinSeriesTimout = 1f;
	public bool playerProtected;
	public float magnetTimer;
	public float magnetDuration = 5f;
	public float tutorialDuration = 10f;

	[Header("Saved")]
	public int lives;
	public int money;
	public bool noAds;
	public bool soundOn = true;
	public bool musicOn = true;
	public bool vibrateOn = true;
	public bool tutorial_done;

	CoinGenerator generator;
	PlayerTrigger playerTrigger;
	TouchSides touchSides;
	/// <summary>
	/// This is the status whose panel and setup were last applied. Update compares it with
	/// gameStatus each frame to catch changes made elsewhere.
	/// </summary>
	GameStatus shownStatus;
	bool started;
	/// <summary>
	/// Reborn sets this so that the next move to Play keeps the crashed run instead of starting a
	/// new one; ShowStatus clears it.
	/// </summary>
	bool continueRun;
	/// <summary>
	/// Keeps the 100000-point completion from firing more than once per run.
	/// </summary>
	bool gameCompleted;
	float tutorialTime;

	void Start () {
		touchSides = GetComponent<TouchSides> ();
		generator = coinGenerator.GetComponent<CoinGenerator> ();
		playerTrigger = player.GetComponent<PlayerTrigger> ();
		generator.Init (this);
		playerTrigger.Init (this, generator);
		// Play Games wants a sign-in at every launch.
		gps.Init ();

		// The defaults give a first launch no lives, no money, ads on, sound, music and vibration
		// on, and the tutorial not done.
		lives = PlayerPrefs.GetInt ("Lives", 0);
		money = PlayerPrefs.GetInt ("Money", 0);
		noAds = PlayerPrefs.GetInt ("NoAds", 0) == 1;
		soundOn = PlayerPrefs.GetInt ("Sound", 1) == 1;
		musicOn = PlayerPrefs.GetInt ("Music", 1) == 1;
		vibrateOn = PlayerPrefs.GetInt ("Vibrate", 1) == 1;
		tutorial_done = PlayerPrefs.GetInt ("TutorialDone", 0) == 1;
		AudioListener.volume = soundOn ? 1 : 0;

		// A first launch starts in the tutorial; later launches start at Home.
		gameStatus = tutorial_done ? GameStatus.Home : GameStatus.Tutorial;
	}

	void Update () {
		// Calls into the other parts wait for the first frame, when every Start has run.
		if (!started) {
			started = true;
			if (musicOn) {
				musicManager.Play (true, 0);
			}
			// Passing the current status as the previous one runs the leave steps for the starting
			// screen too: starting on Home stops the ring emitter just before playing it.
			ShowStatus (gameStatus);
		} else if (gameStatus != shownStatus) {
			// A status change made elsewhere takes effect here, one Update later.
			ShowStatus (shownStatus);
		}

		switch (gameStatus) {
		case GameStatus.Play:
			Steer ();
			// This is integer division: a score of 2500 gives level 3 and speed 3 + 2 × 0.25 =
			// 3.5. The cap of 8 is reached at level 21, at a score of 20000.
			level = 1 + score / scorePerLevel;
			globalSpeed = SpeedForLevel ();
			RunMagnet ();
			if (score >= 100000 && !gameCompleted) {
				gameCompleted = true;
				gps.GameCompleted ();
				gameCompletePanel.SetActive (true);
			}
			break;
		case GameStatus.BonusPlay:
			Steer ();
			RunMagnet ();
			// The bonus lasts as long as the reverse theme plays.
			if (!musicManager.GetComponent<AudioSource> ().isPlaying) {
				reverse = false;
				playerProtected = false;
				gameStatus = GameStatus.Home;
			}
			break;
		case GameStatus.Tutorial:
			// This is called on every tutorial frame, not once.
			generator.ForTutorial ();
			Steer ();
			tutorialTime += Time.deltaTime;
			if (tutorialTime >= tutorialDuration) {
				tutorial_done = true;
				SaveFlag ("TutorialDone", true);
				gameStatus = GameStatus.Home;
			}
			break;
		}
	}

	void ShowStatus (GameStatus from) {
		GameStatus to = gameStatus;
		shownStatus = to;
		for (int i = 0; i < panels.Length; i++) {
			// Exactly one panel is active afterwards, so every entry of panels must be set.
			panels [i].SetActive (i == (int)to);
		}
		if (from == GameStatus.Home) {
			ringPulseEmitter.Stop ();
		}
		if (from == GameStatus.Market) {
			Market_IAP_FAILED_PANEL.SetActive (false);
		}
		if (from == GameStatus.Play) {
			gameCompletePanel.SetActive (false);
		}

		switch (to) {
		case GameStatus.Home:
			generator.ResetAll ();
			reverse = false;
			ringPulseEmitter.Play ();
			break;
		case GameStatus.Play:
			// Retrying from the crash screen starts over, while Reborn sets continueRun and keeps
			// score and level. Moves to Play from any other screen leave the run as it is.
			if (!continueRun && (from == GameStatus.Home || from == GameStatus.Crash || from == GameStatus.Tutorial)) {
				NewRun ();
			}
			continueRun = false;
			break;
		case GameStatus.Crash:
			Crash ();
			break;
		case GameStatus.Tutorial:
			tutorialTime = 0;
			globalSpeed = startSpeed;
			break;
		case GameStatus.BonusPlay:
			generator.ResetAll ();
			reverse = true;
			// The bonus lays no shields; protected, each wall breaks and changes the background.
			playerProtected = true;
			// The bonus runs at a fixed speed, not at the level's speed.
			globalSpeed = reverse_max_speed;
			musicManager.PlayReverseTheme ();
			break;
		}
	}

	void NewRun () {
		generator.ResetAll ();
		score = 0;
		multiplier = 1;
		level = 1;
		globalSpeed = SpeedForLevel ();
		magnetTimer = 0;
		playerTrigger.particlesMagnet.SetActive (false);
		playerProtected = false;
		gameCompleted = false;
		Vector3 p = player.transform.position;
		p.x = 0;
		player.transform.position = p;
		player.GetComponent<PlayerInit> ().AssignRandomColor ();
		if (musicOn) {
			musicManager.Play (false, 1);
		}
	}

	void Crash () {
		// The field stops where it crashed.
		globalSpeed = 0;
		int deaths = PlayerPrefs.GetInt ("Deaths", 0) + 1;
		PlayerPrefs.SetInt ("Deaths", deaths);
		PlayerPrefs.Save ();
		// The death count persists across runs and sessions. It is reported on each crash, along
		// with the crashed run's score.
		gps.Death_UnlockAchievement (deaths);
		gps.Score_UpdateLeaderboard (score);
		if (!noAds) {
			Advertisement.Show ("video");
		}
	}

	float SpeedForLevel () {
		return Mathf.Min (startSpeed + (level - 1) * speedPerLevel, maxSpeed);
	}

	// Left alone goes to the left channel, right alone to the right one, neither or both to the centre.
	void Steer () {
		Vector3 p = player.transform.position;
		p.x = 0;
		if (touchSides.left && !touchSides.right) {
			p.x = -channelsOffset;
		}
		if (touchSides.right && !touchSides.left) {
			p.x = channelsOffset;
		}
		player.transform.position = p;
	}

	void RunMagnet () {
		if (magnetTimer > 0) {
			magnetTimer -= Time.deltaTime;
			// The timer is left at or below zero, which Host.Status clamps.
			if (magnetTimer <= 0) {
				playerTrigger.particlesMagnet.SetActive (false);
			}
		}
	}

	public int GetScore () {
		return score;
	}

	public void AddScore (int points) {
		score += points;
	}

	/// <summary>
	/// Continues a crashed run with its score. With useLife it spends a saved life, and with none
	/// left nothing happens.
	/// </summary>
	public void Reborn (bool useLife) {
		// Only a crashed run can continue.
		if (gameStatus != GameStatus.Crash) {
			return;
		}
		if (useLife) {
			if (lives <= 0) {
				return;
			}
			lives--;
			PlayerPrefs.SetInt ("Lives", lives);
			PlayerPrefs.Save ();
		}
		// The field is cleared, but score and level stay. The switch to Play is applied by the
		// next Update, where continueRun skips NewRun.
		generator.ResetAll ();
		globalSpeed = SpeedForLevel ();
		if (musicOn) {
			musicManager.Play (false, 1);
		}
		continueRun = true;
		gameStatus = GameStatus.Play;
	}

	public void ContinueGameByReqwardVideo () {
		ShowOptions options = new ShowOptions ();
		// Only a fully watched video revives the run; a skipped or failed one leaves the crash
		// screen as it is.
		options.resultCallback = result => {
			if (result == ShowResult.Finished) {
				Reborn (false);
			}
		};
		Advertisement.Show ("rewardedVideo", options);
	}

	public void ToggleSound () {
		soundOn = !soundOn;
		SaveFlag ("Sound", soundOn);
		AudioListener.volume = soundOn ? 1 : 0;
	}

	public void ToggleMusic () {
		musicOn = !musicOn;
		SaveFlag ("Music", musicOn);
		if (musicOn) {
			musicManager.Play (true, 0);
		} else {
			musicManager.Stop ();
		}
	}

	public void ToggleVibrate () {
		vibrateOn = !vibrateOn;
		SaveFlag ("Vibrate", vibrateOn);
	}

	void SaveFlag (string key, bool on) {
		PlayerPrefs.SetInt (key, on ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public void SetNoADS () {
		noAds = true;
		SaveFlag ("NoAds", true);
	}

	public void IAP_BoughtLives (int amount) {
		lives += amount;
		PlayerPrefs.SetInt ("Lives", lives);
		PlayerPrefs.Save ();
	}

	public void IAP_BoughtMoney (int amount) {
		money += amount;
		PlayerPrefs.SetInt ("Money", money);
		PlayerPrefs.Save ();
	}

	void OnApplicationPause (bool paused) {
		musicManager.Paused (paused);
	}
}
