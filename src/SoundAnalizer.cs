/*
 * Reads the audio spectrum into samples every frame and spawns 16 SpectrumBar children under
 * spectrumBarOwner at start. It triggers the bar for each fourth bin when a randomly picked,
 * boosted sample goes above 2.
 */
using UnityEngine;

public class SoundAnalizer : MonoBehaviour {

	public GameObject spectrumBarPrefab;
	public GameObject spectrumBarOwner;
	public float YscaleFactor;
	public AudioSource aSource;
	public float[] samples;

	private void Awake() {
				
	}

	private void Start() {

		for (int i = 0; i < 16; i++)
		{
			GameObject go = Instantiate(spectrumBarPrefab,new Vector3(0f,0f,0f),Quaternion.identity);
			go.transform.SetParent(spectrumBarOwner.transform);
		}

	}

	private void Update(){

		// samples must have a length that GetSpectrumData accepts, a power of two from 64 to 8192,
		// and the loop below reads indices 0 through 60.
		aSource.GetSpectrumData(samples, 0, FFTWindow.BlackmanHarris);
        for (int i = 0; i < 64; i += 4){
            if (UnityEngine.Random.Range (0f, 1f) > 0.8f) {
                // Each bin is checked with a 20% chance per frame, boosted by 50 + i*i and capped
                // at 50. Bin 4 is multiplied by 66, so 0.05 becomes 3.3 and shows bar 1. The
                // boosted value is written back into samples, which other components read.
                samples [i] = Mathf.Clamp (samples [i] * (50 + i * i), 0, 50);
                if (samples [i] > 2.0f) {
                    spectrumBarOwner.transform.GetChild (i / 4).GetComponent<SpectrumBar> ().Showbar (samples [i]);
                }
            }
		}

	}

}
