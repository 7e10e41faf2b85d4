/*
 * AI chase behaviour. On entry it picks a player to hunt: either the human player, when clearly
 * smaller, or the player GamePlay returns. Each frame it then steers the agent toward that target.
 * Every 61 frames it scans a 20-unit sphere and reacts in one of three ways: it flees from bigger
 * players, switches to a bigger and closer prey, or gives up after three empty scans. Each of
 * these hands control to another state through MoveController's Enter methods.
 */
using UnityEngine;

public class FindPlayerState : State
{
    public MoveController followTarget;

    /// <summary>
    /// Frames since the last scan; findtimer counts empty scans and is never reset.
    /// </summary>
    int timer;

    int findtimer;


    bool changeTarget;

    public FindPlayerState(MoveController moveController) : base(moveController)
    {

    }

    public override void OnEnterState()
    {
        // Only rolls 7 to 9 of 0 to 9 pass, so about 3 in 10 hunters may switch targets.
        changeTarget = UnityEngine.Random.Range(0, 10) > 6;

        //是否追最大 
        if (UnityEngine.Random.Range(0, 100) > 60)
        {
            // Reached for rolls 61 to 99, about 39 in 100. The human is chosen only when this AI
            // has more than 5 extra followers and the player is active.
            if (moveController.Size > GamePlay.Instance.Player.Size + 5 && GamePlay.Instance.Player.gameObject.activeSelf)
            {
                followTarget = GamePlay.Instance.Player;
            }
            else
            {
                if (GamePlay.Instance.GetSizeMinPlayer(moveController))
                {
                    followTarget = GamePlay.Instance.GetMinDisPlayer(moveController);
                }
                else
                {
                    // MoveController already holds this state as current, so this call replaces it
                    // before it runs any update.
                    moveController.EnterFindSheep();
                }
            }
        }
        else
        {
            if (GamePlay.Instance.GetSizeMinPlayer(moveController))
            {
                followTarget = GamePlay.Instance.GetMinDisPlayer(moveController);
            }
            else
            {
                moveController.EnterFindSheep();
            }
        }
    }

    public override void OnUpdate()
    {
        if (followTarget.gameObject.activeSelf)
        {
            moveController.nacMeshAgent.SetDestination(followTarget.transform.position);
            timer++;
            if (timer > 60)
            {
                timer = 0;
                CheckAround();
            }
        }
        else
        {
            // Once the target is inactive, rolls 5 to 9 return to sheep hunting and rolls 0 to 4
            // look for another player.
            if (UnityEngine.Random.Range(0, 10) > 4)
            {
                moveController.EnterFindSheep();
            }
            else
            {
                if (GamePlay.Instance.GetSizeMinPlayer(moveController))
                {
                    followTarget = GamePlay.Instance.GetMinDisPlayer(moveController);
                }
                else
                {
                    moveController.EnterFindSheep();
                }
            }
        }
    }


    public override void OnExitState()
    {

    }

    void CheckAround()
    {
        Collider[] col = Physics.OverlapSphere(moveController.transform.position, 20, moveController.playerMask);
        // A single hit is treated as an empty area and counts toward the three empty scans that
        // end the chase.
        if (col.Length > 1)
        {
            for (int i = 0; i < col.Length; i++)
            {
                // Every collider on playerMask needs a MoveController on the same object for this
                // lookup.
                MoveController mc = col[i].GetComponent<MoveController>();
                // A bigger player anywhere in range ends the scan with flight, ahead of any target
                // switch.
                if (mc.Size > moveController.Size)
                {
                    moveController.EnterRunState();
                    return;
                }
                // Example: with a target of size 8, a closer neighbour of size 19 passes, since 19
                // - 10 > 8, and becomes the target if changeTarget was rolled.
                if (mc.Size - 10 > followTarget.Size)
                {
                    if ((mc.transform.position - moveController.transform.position).magnitude < (followTarget.transform.position - moveController.transform.position).magnitude)
                    {
                        if (changeTarget)
                        {
                            //切换目标
                            followTarget = mc;
                            return;
                        }

                    }
                }
            }
        }
        else
        {
            findtimer++;
            if (findtimer > 2)
                moveController.EnterFindSheep();
        }
    }
}
