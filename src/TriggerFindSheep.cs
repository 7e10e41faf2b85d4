/*
 * Picks, from GamePlay's list of free sheep, the one nearest this object within the given
 * distance.
 */
using UnityEngine;

public class TriggerFindSheep : MonoBehaviour
{
    /// <summary>
    /// The nearest free sheep within distance, or null.
    /// </summary>
    public AIMove GetMinDisSheep(float distance)
    {
        AIMove min = null;
        foreach (AIMove ai in GamePlay.Instance.triggerSheeps)
        {
            float dis = Vector3.Distance(ai.transform.position, transform.position);
            if (dis <= distance)
            {
                // Shrinking the limit to each hit keeps only closer sheep; with "<=", a tie goes
                // to the later sheep in the list.
                distance = dis;
                min = ai;
            }
        }
        return min;
    }
}
