/*
 * Pushes every direct child branch's rigidbody along +z with an impulse of 300/dist, so dist 2
 * gives 150; ticking debugImpulse fires it once.
 */
using UnityEngine;

public class Plant : MonoBehaviour {

    public bool debugImpulse;
    public float impulseSize;

    private const float MAX_INFLUENCE = 300.0f;

    void Update () {
        if (debugImpulse) {
            debugImpulse = false;
            doImpulse(impulseSize);
        }
    }
    
    public void doImpulse (float dist) {
        foreach (Transform branch in transform) {
            branch.rigidbody.AddForce(0, 0, MAX_INFLUENCE / dist, ForceMode.Impulse);
        }
    }
}
