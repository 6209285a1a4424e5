using UnityEngine;

public class RingPulseEmitter : MonoBehaviour {
	
	public GameObject ringPrefab;
	
	public float emitDelay;
	
	public float ringsLifeTime;
	public float ringsFinalSize;
	
	float t;
	
	public bool fixedPos;

	bool play;
	
	// Use this for initialization
	void Start () {
		t = 0;
		// Emission stays off until Play is called.
		Stop();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(play) {
			t-=Time.deltaTime;
			// The first ring appears on the first frame after Play, because Stop resets t to 0;
			// after that one ring is made every emitDelay seconds.
			if(t<=0) {
				// Each ring is a new instance, not taken from a pool, so it is initialised here and
				// shown again, as Init leaves it inactive.
				RingFX r = Instantiate(ringPrefab,transform.position,Quaternion.identity).GetComponent<RingFX>();
				r.Init(GameObject.Find("GameManager").GetComponent<GManager>(), null, 0);
				r.gameObject.SetActive(true);
                r.lifeTime = ringsLifeTime;
				r.finalSize = ringsFinalSize;
				r.fixedPosition = fixedPos;
				t = emitDelay;
				
			}
		}
	}
	
	public void Play() {
		play = true;
	}
	
	public void Stop() {
		play = false;
		t = 0;
	}
}
