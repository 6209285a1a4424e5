using UnityEngine;

/// <summary>
/// The camera's bloom intensity: DoLight flashes it and Update brings it back to normal over
/// flashTime. The drawing is the renderer's.
/// </summary>
public class BloomFX : MonoBehaviour {

	public float normalIntensity = 1f;
	public float flashIntensity = 3f;
	public float flashTime = 0.3f;
	public float intensity = 1f;

	float t;

	public void DoLight () {
		intensity = flashIntensity;
		t = 0;
	}

	void Update () {
		if (intensity != normalIntensity) {
			t += Time.deltaTime;
			intensity = Mathf.Lerp (flashIntensity, normalIntensity, t / flashTime);
		}
	}
}
