/*
 * Component that takes a GManager from its own GameObject and exposes a world input position
 * field.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    GManager gm;

    RuntimePlatform platform;

    public Vector3 worldInputPos;    

    void Start ()
    {
        gm = GetComponent<GManager>();      
    }

    private void Update()
    {       

            
    }
}
