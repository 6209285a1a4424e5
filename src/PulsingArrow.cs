/*
 * Pulses an arrow sprite to the music. A sound analyser sample at a random index starts a fade
 * from c2 back to c1, and the X scale widens while the fade lasts.
 */
using UnityEngine;

public class PulsingArrow : MonoBehaviour {

	SoundAnalizer  sa;
	GManager gm;
	
	public int freqSample;
	
	SpriteRenderer sr;
	
	public float speed;
	
	public Color c1;
	public Color c2;
	
	float tcolor;

	float startsize = 1;
	float endsize = 1.25f;
	
	// Use this for initialization
	void Start () {

		// Random.Range with ints excludes the upper bound, so the index runs from 0 to 62.
		freqSample = Random.Range(0,64-1);
		
		sa = GameObject.Find("GameManager").GetComponent<SoundAnalizer>();
		gm = GameObject.Find("GameManager").GetComponent<GManager>();
		
		sr = GetComponent<SpriteRenderer>();
		
		sr.color = Color.white;
	
	}
	
	// Update is called once per frame
	void Update () {

		DoRythm();
		
	}
	
	void DoRythm() {
		
		float ss = sa.samples[freqSample] + 0.3f;
		
		endsize = 1+((sa.samples[freqSample]) * 0.05f);
		
		// Because of the added 0.3, any sample above 0.2 and up to 4.7 restarts the pulse at full
		// strength.
		if(ss>0.5f && ss<=5) {
			tcolor = 1;
		} 

		if(tcolor>=0) {
			tcolor-=Time.deltaTime * speed;
			
			sr.color = Color.Lerp(c1,c2,tcolor);
	        transform.localScale = Vector3.Lerp( new Vector3((endsize * 1.2f), endsize,endsize), new Vector3(endsize,endsize,endsize), tcolor);
		
		}
		
		
		
	}
}
