using UnityEngine;

/// <summary>
/// The shield pickup. Loose, it falls with the field; once the player takes it, it follows the
/// player and each wall it stops spends strength. When it is spent the player is unprotected again.
/// </summary>
public class Defender : MonoBehaviour {

	public bool isAttached;
	public int maxStrength = 1;
	public int strength;

	GManager gm;

	public void Build () {
		gm = GameObject.Find ("GameManager").GetComponent<GManager> ();
		isAttached = false;
		strength = maxStrength;
	}

	public void WallCollision () {
		strength--;
		if (strength <= 0) {
			gm.playerProtected = false;
			gm.player.GetComponent<PlayerTrigger> ().particlesShield.SetActive (false);
			Destroy (gameObject);
		}
	}

	void Update () {
		if (isAttached) {
			transform.position = gm.player.transform.position;
			return;
		}

		transform.Translate (0, -gm.globalSpeed * Time.deltaTime * 2, 0, Space.World);

		if (transform.position.y < -10f) {
			Destroy (gameObject);
		}
	}
}
