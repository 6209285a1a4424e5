// Stand-in for the iTween animation library: ShakePosition moves the object to random offsets within
// the amount for the given time, then puts it back where it was.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 origin;
	Vector3 amount;
	float timeLeft;

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween shake = target.GetComponent<iTween>();
		if (shake == null)
		{
			shake = target.AddComponent<iTween>();
			shake.origin = target.transform.position;
		}
		shake.amount = amount;
		shake.timeLeft = time;
	}

	void Update()
	{
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0)
		{
			transform.position = origin;
			Destroy(this);
			return;
		}
		transform.position = origin + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
	}
}
