using UnityEngine;

/// <summary>
/// The pooled "+100" that a supercoin leaves: after Reset it rises and fades out over its lifetime,
/// then goes back to its pool.
/// </summary>
public class FlyingGUIItem : MonoBehaviour {

	public float lifeTime = 1f;
	public float riseSpeed = 1.5f;

	float t;
	SpriteRenderer sr;
	Color defaultColor;

	GManager gm;
	public CoinGenerator coingen;
	public PoolObject poolobj;

	public void Init (GManager gamemanager, CoinGenerator cgen, int index) {
		gm = gamemanager;
		coingen = cgen;
		poolobj = GetComponent<PoolObject> ();
		poolobj.index = index;
		poolobj.avaiable = true;
		gameObject.SetActive (false);
		sr = GetComponent<SpriteRenderer> ();
		defaultColor = sr.color;
	}

	public void Reset () {
		t = 0;
		sr.color = defaultColor;
	}

	void Update () {
		t += Time.deltaTime;
		transform.Translate (0, riseSpeed * Time.deltaTime, 0, Space.World);

		Color c = defaultColor;
		c.a = defaultColor.a * (1f - t / lifeTime);
		sr.color = c;

		if (t >= lifeTime) {
			poolobj.avaiable = true;
			gameObject.SetActive (false);
		}
	}
}
