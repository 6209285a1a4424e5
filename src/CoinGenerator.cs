/*
 * Spawns the scrolling pickups, walls, guide arrows and visual effects from fixed-size object
 * pools that Init builds once for a GManager, and Update needs gm, so Init must run first. Each
 * frame Update calls one of two controllers. Each controller counts time_for_next down and, when
 * it reaches zero, lays out one block upward from this object's position: a coin column with
 * walls, a special coin pattern, or the green zone. Every block writes its height to
 * current_generated_len, and Calculate_TimeForNext turns that height into the delay before the
 * next block. All items come from FindAndBaseSettingOfFirstItem, and ResetAll returns every pooled
 * object at once; defenders alone are instantiated outside the pools.
 */
using UnityEngine;

public class CoinGenerator : MonoBehaviour
{

	public int minPerBlock = 5;
	public int maxPerBlock = 20;
	/// <summary>
	/// Vertical spacing unit: it separates column coins and sets the gaps between the wall, the
	/// pickups and the extra walls in Generate.
	/// </summary>
	public float distanceBetween = 0.5f;
	public GameObject coinPrefab;
	public GameObject supercoinPrefab;
	public GameObject wallPrefab;
	public GameObject wallSquarePrefab;
	public GameObject wallTrianglePrefab;
	public GameObject wallExagonPrefab;
	public GameObject wayarrowPrefab;
	public GameObject defenderPrefab;
	public GameObject magnetPrefab;
	public GameObject speciaZoneCoinPrefab;
	public GameObject coinsBlockPrefs;
	public GameObject superCoinsBlockPrefs;

	public GameObject wallParticleFXDestroy;
	public GameObject wallParticleFXCrash;
	public GameObject supercoinParticleFXExplosion;
	public GameObject coinRing;
	public GameObject supercoinRing;
	public GameObject plus100Prefab;
	public float obstacleOffset = 0.75f;
	/// <summary>
	/// Value the counter below is reset to after a defender spawns. Each supercoin group decrements
	/// that counter, and a power-up can only be rolled once the counter is at or below zero.
	/// </summary>
	public float defenderOffsetCreation = 6.0f;
	/// <summary>
	/// It starts at 3, so three supercoin groups must be generated before the first power-up roll.
	/// In reverse mode no defender spawns, so the counter is never reset there.
	/// </summary>
	public float defenderOffsetCreationCounter = 3.0f;
	/// <summary>
	/// Per-block chance of the power-up branch once the counter allows it.
	/// </summary>
	public float defenderFrequencyRandom = 0.15f;
	public float timeOffsetWayarrow = 0.2f;

	/// <summary>
	/// Set only by Init. It stays null until then, and Update reads it on every frame.
	/// </summary>
	GManager gm;

	//Pools
	GameObject[] pool_coins;
	GameObject[] pool_coinsBlock;
	GameObject[] pool_supercoins;
	GameObject[] pool_supercoinsBlock;
	GameObject[] pool_walls;
	GameObject[] pool_wallssquare;
	GameObject[] pool_wallstris;
	GameObject[] pool_wallexa;
	GameObject[] pool_arrow;
	GameObject[] pool_mangets;
	GameObject[] pool_greencoins;

	GameObject[] pool_VFXWallDestroy;
	GameObject[] pool_VFXWallCrash;
	GameObject[] pool_VFXSuperCoinGot;
	GameObject[] pool_VFXCoinsRings;
	GameObject[] pool_VFXSuperCoinsRings;
	GameObject[] pool_XPlus100;

	/// <summary>
	/// Fixed pool sizes. An exhausted pool makes extraction return null, and that item is simply
	/// not spawned; for example, one coin special block takes 80 of the 300 coins at once.
	/// </summary>
	int tcoins = 300;
	int tsupercoins = 200;
	int tcoinsBlock = 5;
	int tsupercoinsBlock = 5;
	int twall = 50;
	int twallsquare = 15;
	int twalltris = 15;
	int twallexa = 15;
	int tarrows = 30;
	int tmagnet = 4;
	int tgreencoins = 4;

	int tVFXwallparticledestroy = 10;
	int tVFXwallparticlecrash = 3;
	int tVFXsupercoinexplosion = 100;
	int tVFXcoinsring = 300;
	int tVFXsupercoinsring = 200;
	int tVFXplus100 = 200;

	public float lastBlockLen = 0;
	public float currYInBlock;

	float timeWayarrow = 0;
	float timeOffsetSpecialBlock = 0;
	/// <summary>
	/// Set by Enable_SpecialZone. While it is true, the next block is the green zone instead of a
	/// normal one, and it is cleared afterwards.
	/// </summary>
	bool special_zone = false;
	int special_zone_gen_numbers = 50;
	/// <summary>
	/// Seconds left until the next block; each controller decrements it and each generator sets it
	/// again through Calculate_TimeForNext.
	/// </summary>
	public float time_for_next = 0;
	/// <summary>
	/// World-unit height, above this object's y, of the last generated block.
	/// </summary>
	public float current_generated_len = 0;
	public float time_for_next_arrow = 0;
	/// <summary>
	/// Divided by the current speed in GenArrow to give seconds, so arrows come about this many
	/// units apart at that speed.
	/// </summary>
	public float distance_between_arrows = 6;

	/// <summary>
	/// Steps the arrow timer once outside Update, so arrows can appear while no blocks are
	/// generated; each call either spawns an arrow or only subtracts deltaTime.
	/// </summary>
	public void ForTutorial(){
		GenArrow ();
	}

	/// <summary>
	/// Linear scan for the first item whose PoolObject is available; it claims, activates and
	/// places that item. It returns null when every item is in use, which is why the wrappers
	/// null-check before further setup. Every pooled object must carry a PoolObject component.
	/// Within this class only ResetAll makes items available again.
	/// </summary>
	GameObject FindAndBaseSettingOfFirstItem(GameObject[] pooltarget,Vector3 pos,Quaternion rot){
		for (int i = 0; i < pooltarget.Length; i++) {
			if (pooltarget[i].GetComponent<PoolObject> ().avaiable) {
				pooltarget [i].GetComponent<PoolObject> ().avaiable = false;
				pooltarget [i].SetActive (true);
				pooltarget [i].transform.position = pos;
				pooltarget [i].transform.rotation = rot;
				return pooltarget [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Magnets and green coins also use the Supercoin component and get the same trigger setup; it
	/// runs only when a free item was found.
	/// </summary>
	public GameObject PoolExtraction_SuperCoinPrefab(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_supercoins, pos, rot);
		if (t != null) {
			t.GetComponent<Supercoin>().SetPlayerTriggerByGManager();
		}
		return t;
	}

	/// <summary>
	/// Pooled effects are reused, so every effect extraction calls its component's reset after
	/// placement and before returning it.
	/// </summary>
	public GameObject PoolExtraction_CoinRing(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_VFXCoinsRings, pos, rot);
		if (t != null) {
			t.GetComponent<RingFX> ().Reset ();
		}
		return t;
	}

	public GameObject PoolExtraction_Plus100VFX(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_XPlus100, pos, rot);
		if (t != null) {
			t.GetComponent<FlyingGUIItem> ().Reset ();
		}
		return t;
	}
	public GameObject PoolExtraction_SuperCoinRingVFX(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_VFXSuperCoinsRings, pos, rot);
		if (t != null) {
			t.GetComponent<RingFX> ().Reset ();
		}
		return t;
	}

	public GameObject PoolExtraction_SuperCoinExplosionVFX(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_VFXSuperCoinGot, pos, rot);
		if (t != null) {
			t.GetComponent<FX_Shape_Explosion>().ResetAndPlay ();
		}
		return t;
	}

	/// <summary>
	/// Plain extractions with no extra setup: callers get the placed object, or null when its pool
	/// is exhausted.
	/// </summary>
	public GameObject PoolExtraction_Arrow(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_arrow, pos, rot);
		return t;
	}
	public GameObject PoolExtraction_CoinPrefab(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_coins, pos, rot);
		return t;
	}
	public GameObject PoolExtraction_CoinsBlockPrefab(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_coinsBlock, pos, rot);
		return t;
	}
	public GameObject PoolExtraction_SuperCoindsBlockPrefab(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_supercoinsBlock, pos, rot);
		return t;
	}

	public GameObject PoolExtraction_WallPrefab(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_walls, pos, rot);
		return t;
	}
	public GameObject PoolExtraction_WallExagonPrefab(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_wallexa, pos, rot);
		return t;
	}
	public GameObject PoolExtraction_WallTrianglePrefab(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_wallstris, pos, rot);
		return t;
	}
	public GameObject PoolExtraction_WallSquarePrefab(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_wallssquare, pos, rot);
		return t;
	}
	public GameObject PoolExtraction_SpecialZoneCoinPrefab(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_greencoins, pos, rot);
		if (t != null) {
			t.GetComponent<Supercoin>().SetPlayerTriggerByGManager();
		}
		return t;
	}
	public GameObject PoolExtraction_MagnetPrefab(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_mangets, pos, rot);
		if (t != null) {
			t.GetComponent<Supercoin>().SetPlayerTriggerByGManager();
		}
		return t;
	}


	/// <summary>
	/// The crash effect is reset and then told to play its particles, in that order, on each reuse.
	/// </summary>
	public GameObject PoolExtraction_WallVFXCrash(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_VFXWallCrash, pos, rot);
		if (t != null) {
			t.GetComponent<TimeKiller> ().Reset ();
			t.GetComponent<TimeKiller> ().PlayParticles ();
		}
		return t;
	}

	/// <summary>
	/// The wall-destroy effect is driven by RingFX, the same component Init initialises on it.
	/// </summary>
	public GameObject PoolExtraction_WallVFXDestroy(Vector3 pos,Quaternion rot){
		GameObject t = FindAndBaseSettingOfFirstItem (pool_VFXWallDestroy, pos, rot);
		if (t != null) {
			t.GetComponent<RingFX> ().Reset ();
		}
		return t;
	}



	/// <summary>
	/// Call once. Each call allocates new arrays and instantiates a full new set of objects, 1456
	/// with the sizes above. Each pooled component's Init receives gm, this generator and the
	/// object's index within its own pool.
	/// </summary>
	public void Init(GManager gamaman){
		gm = gamaman;

		lastBlockLen = 0;

		pool_coins = new GameObject[tcoins];
		pool_coinsBlock = new GameObject[tcoinsBlock];
		pool_supercoins = new GameObject[tsupercoins];
		pool_supercoinsBlock = new GameObject[tsupercoinsBlock];
		pool_walls = new GameObject[twall];
		pool_wallssquare = new GameObject[twallsquare];
		pool_wallstris = new GameObject[twalltris];
		pool_wallexa = new GameObject[twallexa];
		pool_arrow = new GameObject[tarrows];
		pool_mangets = new GameObject[tmagnet];
		pool_greencoins = new GameObject[tgreencoins];

		pool_VFXWallDestroy = new GameObject[tVFXwallparticledestroy];
		pool_VFXWallCrash = new GameObject[tVFXwallparticlecrash];
		pool_VFXSuperCoinGot = new GameObject[tVFXsupercoinexplosion];
		pool_VFXCoinsRings = new GameObject[tVFXcoinsring];
		pool_VFXSuperCoinsRings = new GameObject[tVFXsupercoinsring];
		pool_XPlus100 = new GameObject[tVFXplus100];

		//INSTANTIATE ALL THE POOLS!
		GameObject[] aux = null;


		aux = pool_coins;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (coinPrefab);
			aux [i].GetComponent<Coin> ().Init (gm, this, i);
		}

		// Both block pools use SpecialCoinsBlock, matching how GenerateSpecialBlock uses them.
		aux = pool_coinsBlock;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (coinsBlockPrefs);
			aux [i].GetComponent<SpecialCoinsBlock> ().Init (gm, this, i);
		}

		aux = pool_supercoins;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (supercoinPrefab);
			aux [i].GetComponent<Supercoin> ().Init (gm, this, i);
		}

		aux = pool_supercoinsBlock;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (superCoinsBlockPrefs);
			aux [i].GetComponent<SpecialCoinsBlock> ().Init (gm, this, i);
		}

		aux = pool_walls;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (wallPrefab);
			aux [i].GetComponent<ObstacleBrick> ().Init (gm, this, i);
		}
		aux = pool_wallssquare;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (wallSquarePrefab);
			aux [i].GetComponent<ObstacleBrick> ().Init (gm, this, i);
		}
		aux = pool_wallstris;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (wallTrianglePrefab);
			aux [i].GetComponent<ObstacleBrick> ().Init (gm, this, i);
		}
		aux = pool_wallexa;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (wallExagonPrefab);
			aux [i].GetComponent<ObstacleBrick> ().Init (gm, this, i);
		}
		aux = pool_arrow;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (wayarrowPrefab);
			aux [i].GetComponent<FallingObject> ().Init (gm, this, i);
		}
		// Magnets and green coins are set up as Supercoin, which is why their extractions call
		// SetPlayerTriggerByGManager.
		aux = pool_mangets;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (magnetPrefab);
			aux [i].GetComponent<Supercoin> ().Init (gm, this, i);
		}
		aux = pool_greencoins;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (speciaZoneCoinPrefab);
			aux [i].GetComponent<Supercoin> ().Init (gm, this, i);
		}

		aux = pool_VFXWallDestroy;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (wallParticleFXDestroy);
			aux [i].GetComponent<RingFX> ().Init (gm, this, i);
		}

		aux = pool_VFXWallCrash;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (wallParticleFXCrash);
			aux [i].GetComponent<TimeKiller> ().Init (gm, this, i);
		}

		aux = pool_VFXSuperCoinGot;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (supercoinParticleFXExplosion);
			aux [i].GetComponent<FX_Shape_Explosion> ().Init (gm, this, i);
		}

		aux = pool_VFXCoinsRings;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (coinRing );
			aux [i].GetComponent<RingFX> ().Init (gm, this, i);
		}

		aux = pool_VFXSuperCoinsRings;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (supercoinRing );
			aux [i].GetComponent<RingFX> ().Init (gm, this, i);
		}
		aux = pool_XPlus100;
		for (int i = 0; i < aux.Length; i++) {
			aux [i] = Instantiate (plus100Prefab);
			aux [i].GetComponent<FlyingGUIItem> ().Init (gm, this, i);
		}
	}

	/// <summary>
	/// Marks every pooled object available and inactive; the pools must already exist through Init.
	/// Timers, special_zone and the defender counter are left unchanged.
	/// </summary>
	public void ResetAll(){

		GameObject[] auxa = pool_coins;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}
		auxa = pool_coinsBlock;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}
		auxa = pool_supercoins;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}
		auxa = pool_supercoinsBlock;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}
		auxa = pool_walls;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}
		auxa = pool_wallssquare;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}
		auxa = pool_wallstris;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}
		auxa = pool_wallexa;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}
		auxa = pool_arrow;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}
		auxa = pool_mangets;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}
		auxa = pool_greencoins;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}

		auxa = pool_VFXWallDestroy;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}

		auxa = pool_VFXWallCrash;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}

		auxa = pool_VFXSuperCoinGot;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}

		auxa = pool_VFXCoinsRings;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}

		auxa = pool_VFXSuperCoinsRings;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}
		auxa = pool_XPlus100;
		for (int i = 0; i < auxa.Length; i++) {
			auxa [i].GetComponent<PoolObject> ().avaiable = true;
			auxa [i].SetActive (false);
		}
		
		lastBlockLen = 0;
	}

	/// <summary>
	/// Normal-mode tick. From level 3 up, an int roll of 0..99 chooses a special block when it is
	/// at most level * 1.2. At level 3 the threshold is 3.6, so values 0 to 3 give a 4% chance; at
	/// level 10 it is 12, a 13% chance. From level 83 every roll chooses a special block. The arrow
	/// timer advances every frame, whether or not a block is made.
	/// </summary>
	public void GenController(){
		if (time_for_next <= 0) {
			if (special_zone) {
				GenerateGreenSpecialZone ();
			} else {
				if (gm.level >= 3) {
					if (Random.Range (0, 100) > gm.level * 1.2f) {
						Generate ();
					} else {
						GenerateSpecialBlock ();
					}
				} else {
					Generate ();
				}
			}
		} else {
			time_for_next -= Time.deltaTime;
		}
		GenArrow ();
	}
	/// <summary>
	/// Reverse-mode tick: the odds do not depend on level, and rolls 0 to 25 give a special block
	/// 26% of the time. The block timer runs three times faster than deltaTime.
	/// </summary>
	public void GenReverseController(){
		if (time_for_next <= 0) {
			if (special_zone) {
				GenerateGreenSpecialZone ();
			} else {
				if (Random.Range (0, 100) > 25) {
					Generate ();
				} else {
					GenerateSpecialBlock ();
				}
			}
		} else {
			time_for_next -= Time.deltaTime * 3;
		}
		GenArrow ();
	}

	/// <summary>
	/// On expiry the timer is first set from the active speed and then an arrow is placed at this
	/// object's position. For example, distance 6 at speed 3 gives 2 s. A speed of 0 makes the
	/// float division infinite, and no later arrow spawns.
	/// </summary>
	void GenArrow(){
		if (time_for_next_arrow <= 0) {
			if (!gm.reverse) {
				time_for_next_arrow = distance_between_arrows / gm.globalSpeed;
			} else {
				time_for_next_arrow = distance_between_arrows / gm.reverse_max_speed;
			}
			PoolExtraction_Arrow (transform.position, Quaternion.identity);
		} else {
			time_for_next_arrow -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Turns block height into delay. In normal mode, a 10-unit block at speed 5 gives 0.8 s. In
	/// reverse the factor is 0.8, but GenReverseController counts down at three times the rate, so
	/// the real wait is about length / speed * 0.27.
	/// </summary>
	void Calculate_TimeForNext(){
		if (!gm.reverse) {
			time_for_next = current_generated_len / gm.globalSpeed * 0.4f;
		} else {
			time_for_next = current_generated_len / gm.reverse_max_speed * 0.8f;
		}
	}

	/// <summary>
	/// Normal mode generates only while playing and below 100000 score; reverse mode generates
	/// every frame, whatever the status or score.
	/// </summary>
	void Update () {	
		if(!gm.reverse){
			if (gm.score < 100000 && gm.gameStatus == GManager.GameStatus.Play) {
				GenController ();
			}
		}else{
			GenReverseController ();
		}
	}
	/// <summary>
	/// Only arms the zone; it is built on the next block tick, with the row count restored to 50.
	/// </summary>
	public void Enable_SpecialZone(){
		special_zone = true;
		special_zone_gen_numbers = 50;
	}
	/// <summary>
	/// Keeps the caller's lane x but takes y and z from this object. It returns the point one
	/// spacing above the last coin: 5 coins at 0.5 occupy y0 to y0+2.0, and the result is y0+2.5.
	/// </summary>
	Vector3 GenerateCoins(Vector3 tmpPos,int amount){
		tmpPos.y = transform.position.y	;
		tmpPos.z = transform.position.z	;
		for(int i = 0; i < amount;i++){
			PoolExtraction_CoinPrefab (tmpPos,Quaternion.identity);
			tmpPos.y += distanceBetween;
		}
		return tmpPos;
	}
	/// <summary>
	/// An even roll chooses between an 8x10 coin grid and a supercoin pattern; both end 3.2 units
	/// above this object.
	/// </summary>
	void GenerateSpecialBlock(){
		if (Random.Range (0, 100) < 50) {
			PoolExtraction_CoinsBlockPrefab (transform.position, Quaternion.identity);
			float dist = 0.4f;
			Vector3 p = new Vector3 ();
			p.y = transform.position.y;
			p.z = transform.position.z;
			for (int y = 0; y < 8; y++) {
				// Grid columns use absolute x from -2 to 1.6 in 0.4 steps, so 80 coins are placed
				// regardless of this object's x.
				p.x = -2;
				for (int x = 0; x < 10; x++) {
					PoolExtraction_CoinPrefab (p, Quaternion.identity);
					p.x += dist;
				}
				p.y += dist;
			}
			// p.y was advanced after every row, including the last, so the height is 8 * 0.4 =
			// 3.2.
			current_generated_len = p.y - transform.position.y;

		} else {
			PoolExtraction_SuperCoindsBlockPrefab (transform.position, Quaternion.identity);
			float dist = 0.8f;
			Vector3 p = new Vector3 ();

			p.x = transform.position.x;
			p.y = transform.position.y;
			p.z = transform.position.z;

			// Five rows 0.8 apart alternate one centred supercoin with a pair at absolute x of
			// plus and minus 0.8, for seven supercoins; the last row adds no step, so the height
			// is 4 * 0.8.
			p.x = transform.position.x;
			PoolExtraction_SuperCoinPrefab (p, Quaternion.identity);
			p.y += dist;

			p.x = -dist;
			PoolExtraction_SuperCoinPrefab (p, Quaternion.identity);
			p.x = dist;
			PoolExtraction_SuperCoinPrefab (p, Quaternion.identity);
			p.y += dist;

			p.x = transform.position.x;
			PoolExtraction_SuperCoinPrefab (p, Quaternion.identity);
			p.y += dist;

			p.x = -dist;
			PoolExtraction_SuperCoinPrefab (p, Quaternion.identity);
			p.x = dist;
			PoolExtraction_SuperCoinPrefab (p, Quaternion.identity);
			p.y += dist;

			p.x = transform.position.x;
			PoolExtraction_SuperCoinPrefab (p, Quaternion.identity);

			current_generated_len = p.y - transform.position.y;
		}
		Calculate_TimeForNext ();
	}

	/// <summary>
	/// Main block. Integer Random.Range(-1, 2) picks lane -1, 0 or 1 for the coin column. The first
	/// wall goes in that lane three spacings above the last coin, and its height is kept in ylimit
	/// for the side wall.
	/// </summary>
	void Generate(){
		int coinPos = Random.Range (-1, 2);
		// Integer Random.Range excludes its upper bound, so a row holds minPerBlock to maxPerBlock - 1
		// coins.
		int coinsxBlock = Random.Range (minPerBlock, maxPerBlock);
		Vector3 tmpPos = new Vector3 (0, 0, 0);

		if (coinPos == -1) {
			tmpPos.x = -gm.channelsOffset;
		} else if (coinPos == 1) {
			tmpPos.x = gm.channelsOffset;
		}

		tmpPos = GenerateCoins(tmpPos,coinsxBlock);


		tmpPos.y += distanceBetween*2;
		PoolExtraction_WallPrefab (tmpPos,Quaternion.identity);

		float ylimit = tmpPos.y;

		// A 75% pickup section, offered only after score 50, placed above the wall.
		if (Random.Range (0f, 1f) < 0.75f && gm.GetScore() > 50) {
			
			tmpPos.y += distanceBetween * 2;
			if (!gm.reverse) {
				// The power-up roll also needs the counter at or below zero and an unprotected
				// player. Rolls below 0.4 instantiate a defender and restart the counter, rolls
				// below 0.75 give a magnet, and the rest give a green coin unless a zone is
				// already active.
				if (Random.Range (0f, 1f) < defenderFrequencyRandom && !gm.playerProtected && defenderOffsetCreationCounter <= 0) {
					tmpPos.y += distanceBetween;
					//CreateScudo
					float rantemp = Random.Range (0f, 1f);
					if (rantemp < 0.4f) {
						//Generate Defender
						Defender def = Instantiate (defenderPrefab, tmpPos, Quaternion.identity).GetComponent<Defender> ();
						def.Build ();
						defenderOffsetCreationCounter = defenderOffsetCreation;
						FirebaseManager.PlayGenerateShield ();
					} else if (rantemp >= 0.4f && rantemp < 0.75f) {
						//Generate Magnet
						PoolExtraction_MagnetPrefab (tmpPos,Quaternion.identity);
						FirebaseManager.PlayGenerateMagnet ();
					} else {
						//Generate Special Green Coin
						if (!special_zone) {
							PoolExtraction_SpecialZoneCoinPrefab (tmpPos,Quaternion.identity);
							FirebaseManager.PlayGenerateSpecialZone ();
						}

					}
				} else {
					//SUPER
					int maxtemp = Random.Range (1, 3);
					// Places one or two supercoins three spacings apart. The offset becomes
					// negative below speed 4: at speed 2 it is 0.5*2-2 = -1, which moves the first
					// supercoin down.
					tmpPos.y += distanceBetween * gm.globalSpeed - 2 ;
					for (int i = 0; i < maxtemp; i++) {
						PoolExtraction_SuperCoinPrefab (tmpPos,Quaternion.identity);
						tmpPos.y += distanceBetween * 3;
					}
					defenderOffsetCreationCounter--;
				}
			}else{
				//Reverse
				if (Random.Range (0f, 1f) < defenderFrequencyRandom && defenderOffsetCreationCounter <= 0) {
					tmpPos.y += distanceBetween;
					//CreateScudo
					float rantemp = Random.Range (0f, 1f);
					if (rantemp >= 0.4f && rantemp < 0.85f) {
						//Generate Magnet
						PoolExtraction_MagnetPrefab (tmpPos,Quaternion.identity);
						FirebaseManager.PlayGenerateMagnet ();
					} else {
						//Generate Special Green Coin
						if (!special_zone) {
							PoolExtraction_SpecialZoneCoinPrefab (tmpPos,Quaternion.identity);
							FirebaseManager.PlayGenerateSpecialZone ();
						}
					}
				} else {
					//SUPER
					int maxtemp = Random.Range (1, 3);
					tmpPos.y += distanceBetween * gm.globalSpeed - 2 ;
					for (int i = 0; i < maxtemp; i++) {
						PoolExtraction_SuperCoinPrefab(tmpPos,Quaternion.identity);
						tmpPos.y += distanceBetween * 3;
					}
					defenderOffsetCreationCounter--;
				}
			}
		}
		// A vertical wall, rotated 90 degrees about z, goes at a random x across the lanes three
		// spacings above tmpPos. Its height is not added to tmpPos, so it sits above the height
		// used for current_generated_len.
		if (!gm.reverse) {
			if (gm.level > 3) {
				//Generate WALL
				if (Random.Range (0f, 1f) < 0.55f) {
					Vector3 wallvert = new Vector3 (Random.Range (-gm.channelsOffset, gm.channelsOffset), tmpPos.y + distanceBetween * 3, transform.position.z);
					GameObject pawall = PoolExtraction_WallPrefab (wallvert, Quaternion.identity);
					if (pawall != null) {
						pawall.transform.Rotate (0, 0, 90);
					}
				}
			}
		} else {
			if (Random.Range (0f, 1f) < 0.80f) {
				Vector3 wallvert = new Vector3 (Random.Range (-gm.channelsOffset, gm.channelsOffset), tmpPos.y + distanceBetween * 3, transform.position.z);
				GameObject pawall = PoolExtraction_WallPrefab (wallvert, Quaternion.identity);
				if (pawall != null) {
					pawall.transform.Rotate (0, 0, 90);
				}
			}
		}

		// A 65% side wall at the first wall's height, always outside the coin lane: coins on the
		// right with a roll of 0.7 put it at x 0.
		if (Random.Range (0f, 1f) < 0.65f) {
			//GenerateOtherWalls
			bool left = false;
			bool center = false;
			bool right = false;
			if (coinPos == -1) {
				left = true;
			} else if (coinPos == 1) {
				right = true;
			} else {
				center = true;
			}
			float tempran = Random.Range(0f,1f);
			if (tempran < 0.5f) {
				if (left) {
					tmpPos.x = 0;	
				} 
				if (center || right) {
					tmpPos.x = -gm.channelsOffset;
				}
			} else {
				if (left || center) {
					tmpPos.x = gm.channelsOffset;
				}
				if (right) {
					tmpPos.x = 0;
				}
			}
			// The section's top is saved so that the side wall's height can be undone after
			// placement.
			float ylimitt = tmpPos.y;
			tmpPos.y = ylimit;
			GameObject auxwall = null;
			if (!gm.reverse) {

				// In normal mode, shapes appear only above level 15, half the time, split 30/30/40
				// among square, triangle and hexagon. In reverse mode, shapes take 15% of side
				// walls with the same split.
				if (gm.level > 15) {
					if (Random.Range (0f, 1f) > 0.5f) {
						float tempvar = Random.Range (0f, 1f);
						if (tempvar < 0.3f) {
							auxwall = PoolExtraction_WallSquarePrefab (tmpPos, Quaternion.identity);
						}
						if (tempvar >= 0.3f && tempvar < 0.6f) {
							auxwall = PoolExtraction_WallTrianglePrefab (tmpPos, Quaternion.identity);
						}
						if (tempvar >= 0.6f) {
							auxwall = PoolExtraction_WallExagonPrefab (tmpPos, Quaternion.identity);
						}
					} else {
						auxwall = PoolExtraction_WallPrefab (tmpPos, Quaternion.identity);
					}
				} else {
					auxwall = PoolExtraction_WallPrefab (tmpPos, Quaternion.identity);
				}
			} else {
				//Reverse
				if (Random.Range (0f, 1f) < 0.15f) {
					float tempvar = Random.Range (0f, 1f);
					if (tempvar < 0.3f) {
						auxwall = PoolExtraction_WallSquarePrefab (tmpPos, Quaternion.identity);
					}
					if (tempvar >= 0.3f && tempvar < 0.6f) {
						auxwall = PoolExtraction_WallTrianglePrefab (tmpPos, Quaternion.identity);
					}
					if (tempvar >= 0.6f) {
						auxwall = PoolExtraction_WallExagonPrefab (tmpPos, Quaternion.identity);
					}
				} else {
					auxwall = PoolExtraction_WallPrefab (tmpPos, Quaternion.identity);
				}
			}
			// If the pool is exhausted, tmpPos.y stays at ylimit, and the block height is then
			// measured to the walls.
			if (auxwall != null) {
				tmpPos.y = ylimitt;
				ObstacleBrick abWall = auxwall.GetComponent<ObstacleBrick> ();
				// Rotation is enabled for level in (1, 2] or above 4.
				if( (gm.level > 1 && gm.level <= 2) || (gm.level > 4)){
					abWall.enableRotation = true;
				}
				// Exactly one lane flag is set, so ping-pong always receives the coin lane's x,
				// not the side wall's own lane.
				if (gm.level > 3) {
					float auxRanpos = 0;
					if (left && !center && !right) {
						auxRanpos = -gm.channelsOffset;
					}
					if (!left && center && !right) {
						auxRanpos = 0;
					}
					if (!left && !center && right) {
						auxRanpos = gm.channelsOffset;
					}
					abWall.EnablePingPong (auxRanpos);
				}
			}
		}
		// Height from this object's y to the highest point tracked in tmpPos, which sets the delay
		// before the next block.
		current_generated_len = tmpPos.y - transform.position.y;
		Calculate_TimeForNext ();
	}

	/// <summary>
	/// Fills rows 1.5 apart with three supercoins across the lanes, 50 rows and 150 coins at the
	/// default count, out of a supercoin pool of 200. Any coin beyond the free items is skipped.
	/// The height is 75 units, and the flag is cleared so that each Enable_SpecialZone call yields
	/// one zone.
	/// </summary>
	void GenerateGreenSpecialZone(){

		
		float ypos = 1.5f;
		float posy = transform.position.y;

		for (int j = 0; j < special_zone_gen_numbers; j++) {
			if (special_zone_gen_numbers <= 0) {
				special_zone = false;
			}
			posy += ypos;
			Vector3 left = new Vector3 (-gm.channelsOffset, posy, 0);
			Vector3 middle = new Vector3 ( 0, posy, 0);
			Vector3 right = new Vector3 (gm.channelsOffset, posy, 0);

			PoolExtraction_SuperCoinPrefab (left, Quaternion.identity);
			PoolExtraction_SuperCoinPrefab (middle, Quaternion.identity);
			PoolExtraction_SuperCoinPrefab (right, Quaternion.identity);

			timeOffsetSpecialBlock += 0.25f;
		}
		current_generated_len = posy - transform.position.y;
		special_zone = false;
		Calculate_TimeForNext ();
	}
}
