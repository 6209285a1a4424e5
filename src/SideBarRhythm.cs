/*
 * Makes a sprite pulse to the music. Each frame it reads one bin of the SoundAnalizer spectrum,
 * jumps its scale up on strong values and shrinks it back over time. Start looks up both helpers
 * on the object named GameManager, which must carry SoundAnalizer and GManager. With forceOnPlay
 * set, the pulse runs only while the game status is Play.
 */
using UnityEngine;

public class SideBarRhythm : MonoBehaviour {

	SoundAnalizer sa;
	GManager gm;

	public int freqSample;
	float sizex;
	public float maxSize = 1.2f;

    public bool colorChange;
    public bool sizeChange;
    public bool forceOnPlay;

    SpriteRenderer sr;
    Color c1;
    float tcolor;

	// Use this for initialization
	void Start () {

		sa = GameObject.Find("GameManager").GetComponent<SoundAnalizer>();
		gm = GameObject.Find("GameManager").GetComponent<GManager>();

        if (GetComponent<SpriteRenderer> () != null) {
            sr = GetComponent<SpriteRenderer> ();
        }
        if (sr != null) {
            sr.color = Color.white;
        }

	}
	
	// Update is called once per frame
	void Update () {

        if (forceOnPlay) {
            if (gm.gameStatus == GManager.GameStatus.Play) {
                DoRythm ();
            }
        } else {
            DoRythm ();
        }
			
	}

    void DoRythm(){
        // Adding 0.3 lifts quiet bins: a sample of 0.4 gives 0.7, which passes the 0.5 threshold
        // and becomes the new size.
        float value = sa.samples [freqSample] + 0.3f;
        if (value > 0.5f && value <= maxSize) {
            sizex = value;

            if (colorChange) {
                c1 = new Color (Random.value, Random.value, Random.value, 1.0f);
            }
            tcolor = 0.0f;
        }
        // Values above maxSize clamp to it, but they skip the branch above, so with maxSize 1.2 a
        // value of 2.0 sets size 1.2 without picking a new colour or resetting the fade.
        if (value > maxSize) {
            sizex = maxSize;
        }

        // The size shrinks one unit per second and is floored at 0.5, so a pulse from 1.2 settles
        // in 0.7 seconds.
        sizex -= Time.deltaTime;
        if (sizex <= 0.5f) {
            sizex = 0.5f;
        }
        if(sizeChange){
            transform.localScale = new Vector3 (sizex, sizex, sizex);
        }

        if (sr != null && colorChange) {
            tcolor += Time.deltaTime;
            // tcolor restarts at 0 on each pulse, so the lerp runs from the random colour back to
            // white over one second.
            sr.color = Color.Lerp (c1, Color.white, tcolor);
        }
    }

}
