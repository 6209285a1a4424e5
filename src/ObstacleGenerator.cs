using UnityEngine;

public class ObstacleGenerator : MonoBehaviour {

	public GameObject coinPrefab;
	
	public int objectsIntensity;

	public int maxIntensity; 
	
	public float delayTime;
	public float decreaseFactor; //Que tan rapido ira acortandose el delayTime

	private float t;

	private GManager gm;
	
	void Start () {
		t = delayTime;
		gm = GameObject.Find("GameManager").GetComponent<GManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// A spawn needs both the countdown to be finished and a roll under objectsIntensity, so a
		// value of maxIntensity or more always passes the roll.
		if(objectsIntensity>Random.Range(0,maxIntensity) && t <=0) {
			
			// Random.Range with ints excludes the upper bound, so g is -1, 0 or 1.
			int g = Random.Range(-1,2);
			
			Instantiate(coinPrefab, new Vector3(g,transform.position.y,transform.position.z),Quaternion.identity);

			t = Random.Range(delayTime/4,delayTime);

		} else {
			// The countdown runs faster as globalSpeed grows, so spawns get closer together.
			t-= decreaseFactor * Time.deltaTime * gm.globalSpeed;
		}

	}
	

}
