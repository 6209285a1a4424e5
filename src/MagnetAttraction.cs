/*
 * Pulls this object toward target every frame with a Lerp whose fraction grows each frame until
 * the object reaches the target.
 */
using UnityEngine;

public class MagnetAttraction : MonoBehaviour
{
    public GameObject target;

    private float speedFactor = 3f;
    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, target.transform.position, Time.deltaTime * speedFactor);
        // Lerp clamps its fraction at 1, so at 60 frames per second the fraction 3·1.15ⁿ/60
        // reaches 1 after 22 frames and the object then sits on the target; ResetSpeedFactor
        // restarts the slow approach.
        speedFactor *= 1.15f;

    }

    public void ResetSpeedFactor()
    {
        speedFactor = 3f;
    }
}
