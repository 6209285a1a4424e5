using UnityEngine;

/// <summary>
/// A pooled coin: it falls with the field, is pulled to the player while the magnet runs, and goes
/// back to its pool below the screen.
/// </summary>
public class Coin : MonoBehaviour {

	GManager gm;
	public CoinGenerator coingen;
	public PoolObject poolobj;

	public void Init (GManager gamemanager, CoinGenerator cgen, int index) {
		gm = gamemanager;
		coingen = cgen;
		poolobj = GetComponent<PoolObject> ();
		poolobj.index = index;
		poolobj.avaiable = true;
		gameObject.SetActive (false);
	}

	void Update () {
		transform.Translate (0, -gm.globalSpeed * Time.deltaTime * 2, 0, Space.World);

		// Below y -2 the magnet pulls the coin in; PlayerTrigger turns the pull off when it is taken.
		if (gm.magnetTimer > 0 && transform.position.y < -2f) {
			MagnetAttraction ma = GetComponent<MagnetAttraction> ();
			if (ma == null) {
				ma = gameObject.AddComponent<MagnetAttraction> ();
				ma.target = gm.player;
			} else if (!ma.enabled) {
				ma.enabled = true;
				ma.target = gm.player;
				ma.ResetSpeedFactor ();
			}
		}

		if (transform.position.y < -10f) {
			poolobj.avaiable = true;
			if (GetComponent<MagnetAttraction> () != null) {
				GetComponent<MagnetAttraction> ().enabled = false;
			}
			gameObject.SetActive (false);
		}
	}
}
