using UnityEngine;

/// <summary>
/// A pooled falling object (the way-arrow, and Coin builds on it): it falls with the field and goes
/// back to its pool below the screen.
/// </summary>
public class FallingObject : MonoBehaviour {

	protected GManager gm;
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

	protected virtual void Update () {
		transform.Translate (0, -gm.globalSpeed * Time.deltaTime * 2, 0, Space.World);

		if (transform.position.y < -10f) {
			poolobj.avaiable = true;
			gameObject.SetActive (false);
		}
	}
}
