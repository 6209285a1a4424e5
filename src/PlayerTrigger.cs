/*
 * Handles the player's trigger contacts by the other object's tag. Coins build a timed streak that
 * raises the pitch and the score multiplier, and super coins add 100 times the multiplier. Shield
 * and magnet pickups set power-up state on the game manager. Walls either end the run or, while
 * the player is protected, are smashed with effects. Init must be called with the manager and pool
 * first, because Update and every handler use them.
 */
using UnityEngine;

public class PlayerTrigger : MonoBehaviour {

	GManager gm;
	
	CoinGenerator pool;
	
	public AudioSource coinSound;
	public AudioSource supercoinSound;
	public AudioSource crashSound;
	public AudioSource breakingwallSound;
	public AudioSource specialzoneSound;

	public int coinSeries;
	
	public float coinSerierPitch;
	public float coinSerierTimeout;
	
	public int superCoinSeries;
	
	[HideInInspector]
	public Defender defender;
	
	BloomFX bloomScipt;

	public GameObject distortionFXPrefab;
	public GameObject particlesShield;
	public GameObject particlesMagnet;
	
	public void Init(GManager gameman,CoinGenerator cgen) {
		
		gm = gameman;
		pool = cgen;
		
		bloomScipt = Camera.main.GetComponent<BloomFX>();
		
		coinSeries = 0;
		
		coinSerierPitch = 1;

	}
	
	void Update() {
		
		// Until the tutorial is done the streak timer is frozen, so nothing is reset.
		if(gm.tutorial_done == false) {
			return;
		}

		// Each coin restarts this timeout. When it runs out, the streak, the pitch and the
		// multiplier fall back to their starting values.
		if(coinSerierTimeout>0) {
			coinSerierTimeout-=Time.deltaTime;
		} else {
			coinSerierPitch = 1;
			coinSeries = 0;

			gm.multiplier = 1;
		}
	}
	
	
	void OnTriggerEnter2D(Collider2D other) {

		if(other.tag=="Coin") {
			
			coinSeries++;
			
			// Pitch rises by 0.05 per coin from 1, so the fifth coin in a streak plays at 1.25.
			coinSerierPitch+=0.05f;
			
			coinSound.pitch = coinSerierPitch;
			
			//Sonido y VFX
			coinSerierTimeout = gm.coinSeriesTimout;
			GameObject g = pool.PoolExtraction_CoinRing(other.transform.position,Quaternion.identity);
			
			other.gameObject.GetComponent<PoolObject>().avaiable = true;
			
			if(other.gameObject.GetComponent<MagnetAttraction>()!=null) {
				other.gameObject.GetComponent<MagnetAttraction>().enabled = false;
			}
			
			other.gameObject.SetActive(false);
			
			// The ring effect may come back null, so its pitch is matched to the streak only when
			// one was taken.
			if(g!=null) {
				g.GetComponent<AudioSource>().pitch = coinSerierPitch;
			}
			
			//Aqui manejo los multiplicadores de escena
			
			if (coinSeries % gm.multiplierDivisor == 0) {
				// The multiplier goes up by one whenever the streak reaches a multiple of
				// multiplierDivisor; with a divisor of 10 that happens at coins 10, 20 and 30.
				gm.multiplier++;
			}
			
			// The coin that raises the multiplier already scores at the new value.
			gm.AddScore(gm.multiplier);
			
		}
		
		if(other.tag=="SuperCoin") {
			
			//Destruir
			
			pool.PoolExtraction_SuperCoinExplosionVFX(other.transform.position,Quaternion.identity);
			pool.PoolExtraction_SuperCoinRingVFX(other.transform.position,Quaternion.identity);
			pool.PoolExtraction_Plus100VFX(other.transform.position,Quaternion.identity);
			
			other.gameObject.GetComponent<PoolObject>().avaiable = true;
			
			if(other.gameObject.GetComponent<MagnetAttraction>()!=null) {
				other.gameObject.GetComponent<MagnetAttraction>().enabled = false;
			}
			
			other.gameObject.SetActive(false);
			
			//Sumar 100 al jugador
			gm.AddScore(100 * gm.multiplier);
			
			supercoinSound.Play();
			// The super coin count goes to the achievement check, and only an unprotected wall
			// crash clears it.
			superCoinSeries++;
			print(""+superCoinSeries);
			gm.gps.Coin_UnlockAchievement(superCoinSeries);
		}
		
		// A shield pickup is ignored while the player is already protected.
		if(other.tag=="Defender" && !gm.playerProtected) {
			
			if(defender!=null) {
				//Elimnar el anterior si existe
				Destroy(defender);
			}
			
			defender = other.gameObject.GetComponent<Defender>();
			
			defender.GetComponent<AudioSource>().Play();
			
			// Setting playerProtected makes the Wall branch below smash walls instead of crashing.
			defender.isAttached = true;
			gm.playerProtected = true;
			
			particlesShield.SetActive(true);
			
			FirebaseManager.PlayGetShield();
			
		}
		
		if(other.tag=="Magnet") {
			
			// A magnet pickup restarts its timer at the full duration rather than adding to the
			// time left.
			gm.magnetTimer = gm.magnetDuration;
			
			// Magnet and special zone pickups are hidden but left marked unavailable, unlike coins
			// and walls.
			other.gameObject.GetComponent<PoolObject>().avaiable = false;
			other.gameObject.SetActive(false);

			particlesMagnet.SetActive(true);
			
			FirebaseManager.PlayGetMagnet();
			
		}
		
		if(other.tag=="Special_zone") {
			gm.coinGenerator.GetComponent<CoinGenerator>().Enable_SpecialZone();
			
			other.gameObject.GetComponent<PoolObject>().avaiable = false;
			other.gameObject.SetActive(false);
			
			FirebaseManager.GetSpecialZone();
			
			specialzoneSound.Play();
		}
		
		if(other.tag=="Wall") {
			
			// On an unprotected hit the wall stops spinning and sliding, and the game status
			// switches to Crash.
			if(!gm.playerProtected) {

                //Disable if enabled
                other.gameObject.GetComponent<ObstacleBrick>().enableRotation = false;
                other.gameObject.GetComponent<ObstacleBrick>().pingpong = false;

				crashSound.Play();

				if(gm.vibrateOn == true) {
					Handheld.Vibrate();	
				}

				
				gm.gameStatus = GManager.GameStatus.Crash;
				
				pool.PoolExtraction_WallVFXCrash(other.transform.position,Quaternion.identity);

				// The distortion prefab spawns only on HIGH quality, while the pooled crash effect
				// and the camera shake run on either setting.
				if(gm.graphicQuality == GManager.GraphicQuality.HIGH) {
					GameObject.Instantiate(distortionFXPrefab,other.transform.position,Quaternion.identity);
				}
				iTween.ShakePosition(Camera.main.gameObject,new Vector3(0.5f,0.5f,0.5f),0.25f);

				gm.musicManager.PitchDown(-1);
				
				superCoinSeries = 0;
				
				FirebaseManager.PlayCrash();

				
			} else {
				
				// While protected the wall is smashed instead, and an attached defender is told of
				// the hit.
				if(defender != null) {
					defender.WallCollision();
				}
				
				pool.PoolExtraction_WallVFXDestroy(other.transform.position,Quaternion.identity);

				var pos =other.transform.position;
				// The distortion copy is placed at z = -2 rather than at the wall's own depth.
				pos.z = -2f;

				if(gm.graphicQuality == GManager.GraphicQuality.HIGH) {
					GameObject.Instantiate(distortionFXPrefab,pos,Quaternion.identity);
				}
				bloomScipt.DoLight();
				
				if(gm.vibrateOn == true) {
					Handheld.Vibrate();
				}
				//Sonido destruir el bloque y efecto ligero bloom
				
				breakingwallSound.Play();
				
				
				other.gameObject.GetComponent<PoolObject>().avaiable = true;
				other.gameObject.SetActive(false);
				
				iTween.ShakePosition(Camera.main.gameObject,new Vector3(0.4f,0.4f,0.4f),0.25f);
				
				// In reverse mode each smashed wall also changes the background colour.
				if(gm.reverse == true) {
					
					//Cambiar el color de fondo
					
					gm.background.GetComponent<BgColors>().ChangeOnWallCrashWhileReverse();
				}
				
			}
		}
	}
	
	
	void OnTriggerExit2D(Collider2D other) {

	}

}
