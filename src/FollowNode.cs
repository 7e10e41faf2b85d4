/*
 * Slot behind a leader for one sheep; isOccupy marks it claimed.
 */
using UnityEngine;

public class FollowNode : MonoBehaviour {

    public bool isOccupy;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(this.transform.position, 0.3f);
    }
}
