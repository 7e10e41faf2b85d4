/*
 * AI flight behaviour. On entry it picks the largest player within 21 units as the threat, then
 * repeatedly sets a destination away from it. Every 41 frames it scans 20 units: three quiet scans
 * return it to gathering, and outgrowing the threat sends it to hunting or gathering.
 */
using UnityEngine;

public class RunState : State {

    public MoveController killerTarget;

    public Vector3 dir;

    public Vector3 runPos;

    int timer;

    int randomT;

    int runtimer;

    int safeNum;

    public RunState(MoveController moveController) : base(moveController)
    {

    }

    public override void OnEnterState()
    {
        randomT = 0;
        // One hit counts as no threat, so it goes straight back to gathering.
        Collider[] col = Physics.OverlapSphere(moveController.transform.position, 20 + 1, moveController.playerMask);
        if (col.Length > 1)
        {
            int select = 0;
            for (int i = 0; i < col.Length; i++)
            {
                // Only a strictly bigger size moves the pick, so ties keep the earliest collider.
                if (col[select].GetComponent<MoveController>().Size < col[i].GetComponent<MoveController>().Size)
                {
                    select = i;
                }
            }
            killerTarget = col[select].GetComponent<MoveController>();
        }
        else
        {
            moveController.EnterFindSheep();
        }
    }
    public override void OnUpdate()
    {
        timer++;
        // randomT starts at 0, so the first update plans a route at once. Each plan restarts the
        // timer, and the next plan comes after the new randomT.
        if (timer >= randomT)
        {
            // The threat's death is checked only when a new route is due.
            if (killerTarget.playerState == PlayerState.Die)
            {
                moveController.EnterFindSheep();
                return;
            }
            else
            {
                timer = 0;
                randomT = UnityEngine.Random.Range(200, 300);
                dir = moveController.transform.position - killerTarget.transform.position;
                Vector3 random = new Vector3(UnityEngine.Random.Range(-5f, 5f), 0, UnityEngine.Random.Range(-5f, 5f));
                // The distance grows with the wait. Example: randomT 250 gives 25 units directly
                // away from the threat, plus random jitter of up to 5 on each ground axis.
                runPos = moveController.transform.position + dir.normalized * randomT * 0.1f + random;
                moveController.nacMeshAgent.SetDestination(runPos);
            }
        }

        runtimer++;
        if(runtimer > 40)
        {
            runtimer =0;
            CheckAround();
        }

    }

    public override void OnExitState()
    {

    }

    void CheckAround()
    {
        Collider[] col = Physics.OverlapSphere(moveController.transform.position, 20, moveController.playerMask);
        // Three quiet scans end the flight; a scan that still finds the threat at least as large
        // resets the count.
        if (col.Length <= 1)
        {
            safeNum ++;
            if(safeNum > 2)
                moveController.EnterFindSheep();
        }
        else
        {
            if (moveController.Size > killerTarget.Size)
            {
                // Above 50 followers it turns to hunting players, otherwise back to sheep.
                if (moveController.Size > 50)
                {
                    moveController.EnterFindPlayer();
                }
                else
                {
                    moveController.EnterFindSheep();
                }
            }
            else
            {
                safeNum = 0;
            }
        }
    }

}
