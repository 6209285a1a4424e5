using UnityEngine;

public class PlayerInit : MonoBehaviour {

	SpriteRenderer sr;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AssignRandomColor() {

		sr = GetComponent<SpriteRenderer>();

		// Each channel stays at 0.3 or above so the sprite is never close to black; alpha is fully
		// opaque.
		sr.color = new Color(Random.Range(0.3f,1),Random.Range(0.3f,1),Random.Range(0.3f,1),1);
	}

}
