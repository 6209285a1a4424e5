/*
 * Turns a tap on the menu and game screens into an action by finding the 2D collider under the
 * touch and matching the hit object's name. On Android and iOS the first touch counts when it
 * begins, and elsewhere only the Windows editor reacts, to the left mouse button. Most buttons
 * play a tap sound and either switch the game manager's status or call one of its methods. Others
 * open a store page or link, show achievements or leaderboards, or share a message.
 */
using UnityEngine;

using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public class ShapeHitManager : MonoBehaviour {

	public GameObject particlesPrefabs;
	
	GManager gm;
	
	RuntimePlatform platform;
	
	AudioSource asTap;
	
	// Use this for initialization
	void Start () {
		gm = GameObject.Find("GameManager").GetComponent<GManager>();
		
		platform = Application.platform;
		
		asTap = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
        // Platforms other than these and the Windows editor get no input from this component.
        if(platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer) {
            if(Input.touchCount>0) {
				// Only the start of a touch counts, so holding a finger on a button fires its
				// action once.
				if(Input.GetTouch(0).phase == TouchPhase.Began) {
					
					CheckTouch(Input.GetTouch(0).position);
					
				}
				
			}
		} else
        {
			//para windows editor
			
			if(platform == RuntimePlatform.WindowsEditor) {
				
				if(Input.GetMouseButtonDown(0)) {
					CheckTouch(Input.mousePosition);
				}
			}
		}
	}
	
	void CheckTouch(Vector3 pos) {

		// Screen coordinates are turned into world ones and z is dropped. OverlapPoint then
		// returns a collider at that point, or null when there is none.
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		
		Collider2D hit = Physics2D.OverlapPoint(touchPos); 
		
		
		if (hit) {

			// Names are checked in turn with no else, and the sound, music and vibrate toggles
			// play no tap sound here.
			if(hit.transform.gameObject.name == "SoundsButton") {
				gm.ToggleSound();
			}
			
			if(hit.transform.gameObject.name == "MusicButton") {
				gm.ToggleMusic();
			}

            if (hit.transform.gameObject.name == "VibrateButton") {
                gm.ToggleVibrate();
            }

            if (hit.transform.gameObject.name == "RateButton") {
                asTap.Play();

                FirebaseManager.PlayStore_Rate();
                Application.OpenURL(gm.playstorePage);
            }

			if(hit.transform.gameObject.name == "FBLikeButton") {
				asTap.Play();
				FirebaseManager.FB_Like();
				Application.OpenURL("https://social-page.example/game");
			}


			if(hit.transform.gameObject.name == "AchievementsButton") {
				asTap.Play();

				gm.gps.ShowAchievements();
			}
			
			if(hit.transform.gameObject.name == "LeaderboardButton") {
				asTap.Play();

				gm.gps.ShowLeaderboard();
			}
			
			
			// Play and Retry both lead to the same Play status.
			if(hit.transform.gameObject.name == "PlayButton") {
				asTap.Play();

				gm.gameStatus = GManager.GameStatus.Play;
			}
			
			if(hit.transform.gameObject.name == "RetryButton") {
				asTap.Play();

				gm.gameStatus = GManager.GameStatus.Play;
			}
			
			if(hit.transform.gameObject.name == "HomeButton") {
				asTap.Play();

				gm.gameStatus = GManager.GameStatus.Home;
			}
	
			if(hit.transform.gameObject.name == "MarketButton") {
				asTap.Play();

				gm.gameStatus = GManager.GameStatus.Market;
			}
			
			
			if(hit.transform.gameObject.name == "MusicThemesButton") {
				asTap.Play();

				gm.gameStatus = GManager.GameStatus.Songs;
			}
			
			if(hit.transform.gameObject.name == "OptionsButton") {
				asTap.Play();

				gm.gameStatus = GManager.GameStatus.Options;
			}
			
			
			if(hit.transform.gameObject.name == "Market_buttonGoHome") {
				asTap.Play();

				gm.gameStatus = GManager.GameStatus.Home;
			}
			
			
			if(hit.transform.gameObject.name == "Home_txt_HowToplay") {
				asTap.Play();

				gm.gameStatus = GManager.GameStatus.Tutorial;
			}


			if(hit.transform.gameObject.name == "Play_GameCompleteButtonHome") {
				asTap.Play();

				gm.gameStatus = GManager.GameStatus.GameFinishedBonus;
			}

			if(hit.transform.gameObject.name == "Play_StartPlayReverse") {
				asTap.Play();

				gm.gameStatus = GManager.GameStatus.BonusPlay;
			}

			if(hit.transform.gameObject.name == "heart_reborn") {
				asTap.Play();

				gm.Reborn(true);
			}
			
			if(hit.transform.gameObject.name == "ShareButton") {
				
				FirebaseManager.App_Share();
				
				asTap.Play();
				
				// The share button pulses toward a scale of 0.35 through ScaleInpulse as the text
				// is shared.
				ScaleInpulse si = hit.transform.gameObject.GetComponent<ScaleInpulse>();
				
				si.ChangeScale(0.35f);
				
				// A space keeps the link apart from the message's last word.
				string message = "Try it! It's free and awesome! Get high score and don't crash! " + gm.playstorePage;
				
				ShareBunch.GetInstance().ShareText(message);
				
			}


			if(hit.transform.gameObject.name == "RewardVideoReborn") {
				asTap.Play();

				gm.ContinueGameByReqwardVideo();
			}

		}
	
	}
	
	
}
