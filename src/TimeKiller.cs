/*
 * A pooled object with a lifetime: Update counts timeLife down and returns the object to the pool,
 * inactive, when it reaches zero. Init records the inspector lifetime as the default and Reset
 * restores it. A reused object that is not Reset has an expired timer and deactivates on its first
 * Update.
 */
using UnityEngine;

public class TimeKiller : MonoBehaviour {

	public float timeLife;
    float defaultTimeLife;
    GManager gm;
    public CoinGenerator coingen;
    public PoolObject poolobj;

    public void Init(GManager gamemanager, CoinGenerator cgen, int index){
        gm = gamemanager;
        coingen = cgen;
        poolobj = GetComponent<PoolObject> ();
        poolobj.index = index;
        poolobj.avaiable = true;
        gameObject.SetActive (false);
        defaultTimeLife = timeLife;
    }

    public void Reset(){
        timeLife = defaultTimeLife;
    }

    public void PlayParticles(){
        if (GetComponent<ParticleSystem> () != null) {
			GetComponent<ParticleSystem> ().Play ();
		}
    }

	void Update () {
		
		timeLife -= Time.deltaTime;
		if (timeLife <= 0) {
            poolobj.avaiable = true;
            gameObject.SetActive (false);
		}

	}
}
