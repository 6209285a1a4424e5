using UnityEngine;

/// <summary>
/// A pooled coin: it falls like a FallingObject and is pulled to the player while the magnet runs.
/// </summary>
public class Coin : FallingObject {

	protected override void Update () {
		base.Update ();

		MagnetAttraction ma = GetComponent<MagnetAttraction> ();
		// Back in the pool, a reused coin must not stay pulled toward the player.
		if (!gameObject.activeSelf) {
			if (ma != null) {
				ma.enabled = false;
			}
			return;
		}

		// Below y -2 the magnet pulls the coin in; PlayerTrigger turns the pull off when it is taken.
		if (gm.magnetTimer > 0 && transform.position.y < -2f) {
			if (ma == null) {
				ma = gameObject.AddComponent<MagnetAttraction> ();
				ma.target = gm.player;
			} else if (!ma.enabled) {
				ma.enabled = true;
				ma.target = gm.player;
				ma.ResetSpeedFactor ();
			}
		}
	}
}
