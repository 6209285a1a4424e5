/*
 * Drives a pooled super coin. Each frame it falls at twice the global speed and may spin. While
 * the magnet timer runs, a MagnetAttraction pulls it toward the player, and it clears the player's
 * super coin series once it drops below the player. SetPlayerTriggerByGManager must run after Init
 * and before Update, because Update reads the player trigger. Below y = -10 it disables its magnet
 * and goes back to the pool.
 */
using UnityEngine;

public class Supercoin : MonoBehaviour {

    PlayerTrigger pt;
    public float rot;
    GManager gm;
    public CoinGenerator coingen;
    public PoolObject poolobj;
    float offset;

    public void Init(GManager gamemanager, CoinGenerator cgen, int index){
        gm = gamemanager;
        coingen = cgen;
        poolobj = GetComponent<PoolObject> ();
        poolobj.index = index;
        poolobj.avaiable = true;
        gameObject.SetActive (false);
        offset = 0.5f;
    }

    public void SetPlayerTriggerByGManager(){
        pt =  gm.player.GetComponent<PlayerTrigger> ();
    }

	void Update () {

		float gm_speed = gm.globalSpeed * Time.deltaTime *2;
		transform.Translate (0, -gm_speed, 0, Space.World);

		if (rot != 0) {
			transform.Rotate (0,0,rot*Time.deltaTime);
		}

		//if the magnet is in effect
		if (gm.magnetTimer > 0) {
			// Attraction only starts below y = -2. The component is added once, and later
			// attractions re-enable it with the target and speed factor reset instead of adding
			// another.
			if (transform.position.y < -2f) {

				if (gameObject.GetComponent<MagnetAttraction> () == null) {
					MagnetAttraction ma = gameObject.AddComponent<MagnetAttraction> ();
					ma.target = gm.player;
				} else {

					if (gameObject.GetComponent<MagnetAttraction> ().enabled == false) {
						MagnetAttraction ma = gameObject.GetComponent<MagnetAttraction> ();
						ma.enabled = true;
						ma.target = gm.player;
						ma.ResetSpeedFactor ();
					}
						
				}



			}
		}

		//se è del player (guarda le coordinate) ma il player non ha preso l'ultima coin
		if ((transform.position.y < gm.player.transform.position.y - offset) && pt.superCoinSeries != 0) {
			// With offset 0.5 and the player at y = -3, a coin below -3.5 clears a nonzero series,
			// and this check repeats every frame while the coin stays below.
			pt.superCoinSeries = 0;
		}

        //qundo raggiunge il fondo spegnilo
        if (transform.position.y < -10f) {
            poolobj.avaiable = true;
            // Disabling the magnet here lets the reuse branch above re-enable and reset it the
            // next time this pooled coin is attracted.
            if (gameObject.GetComponent<MagnetAttraction> () != null) {
                gameObject.GetComponent<MagnetAttraction> ().enabled = false;
            }
            gameObject.SetActive (false);
        }
	}

}
