/*
 * Grows a ring sprite from a tenth of finalSize to finalSize while fading its colour from start to
 * end over lifeTime seconds, then hides it and frees it in the pool. Unless fixedPosition is set,
 * it also drifts down with the game speed. Init records the default scale and colour, and Reset
 * restores them for the next use.
 */
using UnityEngine;



public class RingFX : MonoBehaviour {

	public float lifeTime;
	public float finalSize;
	
	float t;
	
	SpriteRenderer sr;
	
	public Color start;
	public Color end;
	
	public bool fixedPosition;
	
	public bool destroyOnwer;
	
	GManager gm;
	public CoinGenerator coingen;
	public PoolObject poolobj;
	
	Vector3 defaultSize;
	Color defaultColor;
	
	public void Init(GManager gamemanager,CoinGenerator cgen,int index) {
		
		sr = GetComponent<SpriteRenderer>();

		
		gm = gamemanager;
		coingen = cgen;
		
		poolobj = GetComponent<PoolObject>();
		poolobj.index = index;
		
		poolobj.avaiable = true;
		gameObject.SetActive(false);
		
		defaultSize = transform.localScale;
		defaultColor = sr.color;
	}
	
	public void Reset() {
		t = 0;
		transform.localScale = defaultSize;
		sr.color = defaultColor;
	}
	
	// Update is called once per frame
	void Update () {
	
		float newSize = finalSize * 0.1f;
		
		transform.localScale = Vector3.Lerp(new Vector3(newSize,newSize,newSize),new Vector3(finalSize,finalSize,finalSize), t/lifeTime);
		
		t+=Time.deltaTime;
		
		sr.color = Color.Lerp(start,end,t/lifeTime);
		
		if(t>lifeTime) {
			poolobj.avaiable = true;
			gameObject.SetActive(false);
			
			// destroyOnwer removes the whole parent object, not just this ring.
			if(destroyOnwer) {
				Destroy(transform.parent.gameObject);
			}
		}
		
		if(!fixedPosition) {
		
			
			float speed = gm.globalSpeed * Time.deltaTime * 2;
			
			//Mover el objeto hacia abajo
			transform.Translate(0,-speed,0);
			
			//Si se sale de la pantalla devolverlo al pool
			if(transform.position.y<-10) {
				poolobj.avaiable = true;
				gameObject.SetActive(false);
			}
			
		}
	}
}
