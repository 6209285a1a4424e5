/*
 * Fades a UI Text in, holds it, then fades it out each time Show is called, counting t down from
 * the sum of the three phase times. Update rewrites the text every frame but changes alpha only
 * while t is positive, and scales it to at most 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

public class Thememusicfade : MonoBehaviour {

	public float timeIn = 1.0f;
	public float timeOut = 2.0f;
	public float timeShow = 6.0f;
	public float tot;
	public float t;
	public string showText;

	Text text;
	Color c;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text> ();
		tot = timeIn + timeShow + timeOut;
	}
	
	// Update is called once per frame
	void Update () {

		text.text = showText;

		float alpha = 0f;

		if (t > 0) {

			// x is the time elapsed since Show. With the defaults 1, 6 and 2, alpha ramps up until
			// x = 1, holds until 7 and falls to 0 by 9.
			float x = tot - t;

			if (x > 0) {
				if (x < timeIn) {
					alpha = x / timeIn;
				}
			}

			if (x >= timeIn) {
				if (x < timeIn + timeShow) {
					alpha = 1f;
				}
			}

			if (x > (timeIn + timeShow)) {
				if (x < tot){
					alpha = 1f - ((x - timeIn - timeShow) / timeOut);

				}

			}
			t -= Time.deltaTime;
			text.color = new Color (text.color.r, text.color.g, text.color.b, alpha * 0.25f);
		}

	}

	public void Show(){
		t = tot;
	}

}
