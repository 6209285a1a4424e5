/*
 * Bounces the object's scale: ChangeScale eases it toward the target over 0.1 s and back over
 * another 0.1 s, ending on the scale recorded in Start.
 */
using UnityEngine;

public class ScaleInpulse : MonoBehaviour {

	Vector3 normalScale;
	
	Vector3 targetScale;
	
	/// <summary>
	/// Because t starts at 2 and done starts true, nothing plays until ChangeScale is called.
	/// </summary>
	float t = 2f;
	
	bool done = true;
	
	// Use this for initialization
	void Start () {
	
		normalScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(done == false) {
			if(t<1) {
				transform.localScale = Vector3.Lerp(normalScale,targetScale,Mathf.SmoothStep(0,1,t));
			}
			
			if(t>=1 && t<2) {
				transform.localScale = Vector3.Lerp(targetScale,normalScale,Mathf.SmoothStep(0,1,t-1));
			}
			
			t+=Time.deltaTime * 10;
			
			if(t>2) {
				done = true;
				transform.localScale = Vector3.Lerp(targetScale,normalScale,1);
			}
		}
	}
	
	public void ChangeScale(float amount) {
		t = 0;
		targetScale = new Vector3(amount,amount,amount);
		done = false;
		
	}
}
