/*
 * AI sheep-gathering behaviour. It steers toward the nearest free sheep found by the controller's
 * sheep trigger; when none is found, it travels between random spawn points. A target is dropped
 * as soon as another leader claims it. Every 11 frames it also scans a 20-unit sphere of players
 * and hands over to fleeing or hunting through MoveController.
 */
using UnityEngine;

public class FindSheepState : State
{

    /// <summary>
    /// Frames until the next scan of nearby players, while timer paces sheep searches; both fire on
    /// the 11th frame.
    /// </summary>
    int timer2;

    int timer;

    AIMove targetSheep;

    bool setPoint;

    bool findSheep;

    SpawnSheep spawnSheepPoint;

    int wayTimer;

    public FindSheepState(MoveController moveController) : base(moveController)
    {

    }

    public override void OnEnterState()
    {
        timer = 0;
    }

    public override void OnUpdate()
    {
        //找就近的小羊
        if (targetSheep)
        {
            if (targetSheep.AiState == AIState.Free)
            {
                moveController.nacMeshAgent.SetDestination(targetSheep.transform.position);
            }
            else
            {
                // The sheep now follows a leader, so it is dropped and a new search starts on
                // later frames.
                targetSheep = null;
            }
        }
        else
        {
            timer++;

            if (timer > 10)
            {
                timer = 0;
                FindSheeps();
            }
        }

        timer2++;

        if (timer2 > 10)
        {
            timer2 = 0;
            CheckAround();
        }

    }

    public override void OnExitState()
    {

    }

    void FindSheeps()
    {
        // Reset on every call, so the branch below always runs when no sheep is returned.
        findSheep = false;
        AIMove ai = moveController.triggerFindSheep.GetMinDisSheep(30f);

        if (ai)
        {
            if (ai.AiState == AIState.Free)
            {
                // Clearing setPoint means the next miss heads for a fresh spawn point at once.
                setPoint = false;
                targetSheep = ai;
                findSheep = true;
            }
        }
        else
        {
            if (!findSheep)
            {
                if (!setPoint)
                {
                    setPoint = true;
                    // Passing the old point makes the new pick differ from it.
                    spawnSheepPoint = moveController.GetRandomSpawnPoint(spawnSheepPoint);
                    moveController.nacMeshAgent.SetDestination(spawnSheepPoint.transform.position);
                }
                else
                {
                    // Counts misses, each 11 frames apart, so the destination changes after about
                    // 11 more misses, roughly 121 frames.
                    wayTimer++;
                    if (wayTimer > 10)
                    {
                        wayTimer = 0;
                        //换到另外一个点
                        setPoint = true;
                        spawnSheepPoint = moveController.GetRandomSpawnPoint(spawnSheepPoint);
                        moveController.nacMeshAgent.SetDestination(spawnSheepPoint.transform.position);
                    }
                }
            }
        }

    }


    void CheckAround()
    {
        Collider[] col = Physics.OverlapSphere(moveController.transform.position, 20, moveController.playerMask);
        if (col.Length > 1)
        {
            MoveController mc;
            int num = 0;
            for (int i = 0; i < col.Length; i++)
            {
                mc = col[i].GetComponent<MoveController>();
                if (mc.Size > moveController.Size)
                {
                    num++;
                    moveController.EnterRunState();
                    return;
                }

                // Any neighbour more than 5 smaller starts a player hunt; the first match in
                // collider order decides.
                if (moveController.Size > mc.Size + 5)
                {
                    moveController.EnterFindPlayer();
                    return;
                }

            }
            // Example: a leader of size 31 next to one of size 28 matches neither check above, so
            // passing 30 alone starts the hunt.
            if (moveController.Size > 30 && num == 0)
            {
                moveController.EnterFindPlayer();
            }



        }
    }
}
