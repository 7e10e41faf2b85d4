/*
 * Trigger handler that lets a leader recruit AI it touches. Free AI always join, and AI owned by
 * another leader switch only when this leader's Size is larger and the old leader releases them.
 * Touching a Player passes this leader to that player's CheckKill.
 */
using UnityEngine;

public class Check : MonoBehaviour
{
    public MoveController leader;
    private void OnTriggerEnter(Collider col)
    {
        
        if (col.CompareTag("AI"))
        {
            AIMove ai = col.GetComponent<AIMove>();
            if (ai.AiState == AIState.Free)
                leader.AddFollower(ai, leader);
            else if ((ai.leader != leader) && (leader.Size > ai.leader.Size))
            {
                if (ai.leader.RemoveFollower(ai, leader))
                {
                    leader.AddFollower(ai, leader);
                }
            }
        }
        else if (col.CompareTag("Player"))
        {
            MoveController player = col.GetComponent<MoveController>();
            player.CheckKill(leader);
        }
    }
}
