/*
 * Moves a pooled wall obstacle down the screen at the game speed, optionally spinning it and
 * sliding it back and forth between two X positions. It returns the obstacle to the pool once it
 * falls below y = -10. Init must run first to set up the manager and pool entry and leave the
 * object inactive. EnablePingPong then starts the sideways motion from the current X.
 */
using UnityEngine;

public class ObstacleBrick : MonoBehaviour {

	public bool enableRotation;
	public bool pingpong;
	float pingPongStartX;
	float pingPongTargetX;
	float A;
	float B;
	float time;
	
	int direction;
	float randomRot;
	
	public GManager gm;
	public CoinGenerator coingen;
	public PoolObject poolobj;
	
	public void Init(GManager gamemanager,CoinGenerator cgen,int index) {
		
		gm = gamemanager;
		coingen = cgen;
		
		poolobj = GetComponent<PoolObject>();
		poolobj.index = index;
		
		poolobj.avaiable = true;
		gameObject.SetActive(false);
		
		// Each instance draws its own spin rate once, in degrees per second, from -90 up to but
		// not including 90.
		randomRot = Random.Range(-90,90);
		
		
	}
	
	public void EnablePingPong(float targetX) {
		
		pingpong=true;
		pingPongStartX = transform.position.x;
		pingPongTargetX = targetX;
		
		time = 0;
		
		A = pingPongStartX;
		B = pingPongTargetX;
		
		direction = 1 ;
		time = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(gm == null) {
			gm = GameObject.Find("GameManager").GetComponent<GManager>();
		}
		
		// For example, globalSpeed 3 at 60 fps gives 3 × (1/60) × 2 = 0.1 units a frame.
		float speed = gm.globalSpeed * Time.deltaTime * 2;
		
		//Mover el objeto hacia abajo
		transform.Translate(0,-speed,0,Space.World);
		
		if(enableRotation) {
			//Rotar el objeto en su eje Z.
			transform.Rotate(0,0,randomRot * Time.deltaTime);
		}
		
		if(pingpong) {
			
			float newX = Mathf.Lerp(A,B,time);
			
			transform.position = new Vector3(newX,transform.position.y,transform.position.z);
			
			time+=Time.deltaTime;
			
			// After each second the endpoints swap, so the brick glides from start to target and
			// back again.
			if(time>1) {
				if(direction == 1) {
					B = pingPongStartX;
                    A = pingPongTargetX;
					direction = -1;
				}
				else {
                    A = pingPongStartX;
					B = pingPongTargetX;
					direction = 1;
				}
				
				time = 0;
			}
			
		}
		
		//Si se sale de la pantalla devolverlo al pool
		if(transform.position.y<-10) {
			poolobj.avaiable = true;
			gameObject.SetActive(false);
		}
		
	}
}
