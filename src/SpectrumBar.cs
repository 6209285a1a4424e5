/*
 * Displays one fading spectrum bar. Showbar places it at a random x and sets a random lifetime and
 * a width from the intensity. Update then fades its alpha and narrows it each frame until the
 * lifetime ends. A bar that is still active ignores further Showbar calls.
 */
using UnityEngine;

public class SpectrumBar : MonoBehaviour {

	public float lifetime;
	public float intensity;
	public float t;
	public bool active;

	SpriteRenderer sr;
	Color c;
	Vector3 s;

	// Use this for initialization
	void Start () {
		c = new Color (1f,1f,1f,1f);
		s = new Vector3 (1f,100f,1f);
		sr = GetComponent<SpriteRenderer> ();
		sr.enabled = false;
		active = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (active) {

			if (t < lifetime) {
				float nt = t / lifetime;

				// Alpha starts at 0.02 at most and falls linearly to 0 at the end of the lifetime.
				c.a = (1f - nt)*0.02f;
				sr.color = c;
				s.x *= 0.9f;
				transform.localScale = s;

			} else {
				active = false;
				sr.enabled = false;
			}

			t += Time.deltaTime;

		}

	}

	public void Showbar(float intens){

		if (!active) {
			transform.localPosition = new Vector3 (Random.Range(-2.5f,2.5f), transform.localPosition.y, transform.localPosition.z);
			lifetime = Random.Range (.5f, 1.75f);
			intensity = intens * 0.1f;
			// For an input of 3.3, the intensity is 0.33 and the starting width is 8.25.
			s.x = intensity * 25f;
			t = 0f;
			sr.enabled = true;
			active = true;
		}

	}

}
