/*
 * Holds a pooled object's free-for-reuse flag and the index its Init assigns.
 */
using UnityEngine;

public class PoolObject : MonoBehaviour {

	public bool avaiable;
	public int index;

}
