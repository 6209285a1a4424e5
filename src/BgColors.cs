using UnityEngine;

/// <summary>
/// The background's colour, which each wall broken in the reverse bonus changes.
/// </summary>
public class BgColors : MonoBehaviour {

	public void ChangeOnWallCrashWhileReverse () {
		GetComponent<SpriteRenderer> ().color = new Color (Random.value, Random.value, Random.value, 1f);
	}
}
