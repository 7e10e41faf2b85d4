using System.Collections.Generic;
using UnityEngine;

public class AIWaypointsContainer : MonoBehaviour {

    public List<FollowNode> followNodes = new List<FollowNode>();

    /// <summary>
    /// Returns the first free node. When all are taken, it returns a random node from the last 15,
    /// so the list must hold at least 15 nodes.
    /// </summary>
    public FollowNode GetNode()
    {
        for(int i = 0; i < followNodes.Count; i++)
        {
            if (!followNodes[i].isOccupy)
                    return followNodes[i];
        }

        return followNodes[Random.Range(followNodes.Count-15,followNodes.Count)];

    }
}
