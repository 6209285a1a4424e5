/*
 * A pooled block of coins that registers its pool index on Init and returns itself to the pool,
 * inactive, once it has no child objects left.
 */
using UnityEngine;

public class SpecialCoinsBlock : MonoBehaviour {

    GManager gm;
    public CoinGenerator coingen;
    public PoolObject poolobj;

    /// <summary>
    /// Init leaves the object available and inactive, so it starts out in the pool.
    /// </summary>
    public void Init(GManager gamemanager, CoinGenerator cgen, int index){
        gm = gamemanager;
        coingen = cgen;
        poolobj = GetComponent<PoolObject> ();
        poolobj.index = index;
        poolobj.avaiable = true;
        gameObject.SetActive (false);
    }
        
    void Update () {
        //se hai preso tutte le coins di un blocco speciale, disattivalo
        if (transform.childCount <= 0) {
            poolobj.avaiable = true;
            gameObject.SetActive (false);
        }
    }
}
