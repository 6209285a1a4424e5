/*
 * Reports each frame whether the left or right half of the screen is pressed. On Android it uses
 * the first two touches, and in the Windows editor it uses the arrow keys. Both flags clear at the
 * start of each Update.
 */
using UnityEngine;

public class TouchSides : MonoBehaviour {

	public bool left;
	public bool right;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		left = right = false;

		if (Application.platform == RuntimePlatform.Android) {

			if (Input.touchCount > 0) {
				if (Input.touchCount == 1) {

					if (Input.GetTouch (0).position.x < Screen.width / 2) {
						left = true;
					} else {
						right = true;
					}

				} else {

					// With two or more touches, only touches 0 and 1 are read, so both flags can
					// be true at once.
					if (Input.GetTouch (0).position.x < Screen.width / 2) {
						left = true;
					} else {
						right = true;
					}

					if (Input.GetTouch (1).position.x < Screen.width / 2) {
						left = true;
					} else {
						right = true;
					}

				}
			}

		}

		if (Application.platform == RuntimePlatform.WindowsEditor) {
			if (Input.GetKey (KeyCode.LeftArrow)) {
				left = true;
			}
			if (Input.GetKey (KeyCode.RightArrow)) {
				right = true;
			}
		}

	}
}
