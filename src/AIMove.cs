/*
 * Drives one sheep. While free it wanders to random nearby points, and once claimed it trails a
 * slot behind its leader. Its trigger contacts let its leader take free sheep, take followers from
 * smaller leaders, or test an enemy leader for a kill. GamePlay counts and registers each sheep in
 * Start, and leaders claim it through SetLeader.
 */
using UnityEngine;
using UnityEngine.AI;

public class AIMove : MonoBehaviour
{

    public MoveController leader;

    public Rigidbody rig;

    public SkinnedMeshRenderer meshRenderer;

    public Animation ani;

    public NavMeshAgent navMeshAgent;

    public Transform target;

    /// <summary>
    /// When false, Start skips all setup, including the agent, the walk animation and registration
    /// with GamePlay.
    /// </summary>
    [HideInInspector]
    public bool init = true;

    /// <summary>
    /// Frame counter for wandering; a new point is chosen once it passes rangeTime, which is drawn
    /// from 20 to 119 frames.
    /// </summary>
    int timer;

    int rangeTime;

    //AI的状态 跟随跟在最后一个人 或者随机游走
    [SerializeField]
    AIState aiState;

    public AIState AiState
    {
        get { return this.aiState; }
    }

    public FollowNode followNode;

    Vector3 targetPos;

    // Use this for initialization
    void Start()
    {
        if (!this.init)
            return;

        navMeshAgent.speed = 3;
       

        rangeTime = Random.Range(20, 120);
        // Starting one past rangeTime makes the first free Update pick a point at once.
        timer = rangeTime + 1;

        if (!ani.IsPlaying("walk"))
            ani.Play("walk");
        this.navMeshAgent.enabled = true;
        if (GamePlay.Instance)
        {
            GamePlay.Instance.sheepNum += 1;
            GamePlay.Instance.AddTriggerSheep(this);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (aiState == AIState.Follow)
        {
            navMeshAgent.SetDestination(followNode.transform.position);
        }
        else if (aiState == AIState.Free)
        {
            timer ++;
            if (timer > rangeTime)
            {
                timer = 0;
                rangeTime = Random.Range(20, 120);
                GetFreePoint();
                navMeshAgent.SetDestination(targetPos);
            }
        }

    }

    public void SetLeader(MoveController leader, FollowNode followNode, Material mat)
    {
        this.navMeshAgent.enabled = true;
        this.leader = leader;

        // Frees the slot held under the previous leader before claiming the new one.
        if (this.followNode)
        {
            this.followNode.isOccupy = false;
        }
        this.followNode = followNode;
        this.followNode.isOccupy = true;

        meshRenderer.material = mat;
        aiState = AIState.Follow;
        timer = 15;
        // Followers move at 13 against 3 while free, so they can keep up with their slot.
        navMeshAgent.speed = 13f;

        if (!ani.IsPlaying("walk"))
            ani.Play("walk");
    }

    public void GetFreePoint()
    {
        // Each axis offset is drawn from -10 to 10, so a free sheep wanders within a 20 by 20
        // square around where it stands.
        targetPos = this.transform.position + new Vector3(UnityEngine.Random.Range(-10f, 10f), 0, UnityEngine.Random.Range(-10f, 10f));
    }

    void OnTriggerEnter(Collider other)
    {


        // Only a sheep that is already following acts on contact, and it acts on its leader's
        // behalf.
        if (AiState == AIState.Follow)
        {
            if (other.gameObject.CompareTag("AI"))
            {
                AIMove aiMove = other.gameObject.GetComponent<AIMove>();
                if (aiMove.AiState == AIState.Free)
                {
                    //抢走
                    leader.AddFollower(aiMove, leader);
                }
                else
                {
                    // A sheep is taken from another leader only if that leader is smaller and
                    // RemoveFollower agrees, which it does at most once per 0.1 seconds.
                    if (aiMove.leader != leader && aiMove.leader.Size < leader.Size && aiMove.leader.RemoveFollower(aiMove, leader))
                    {
                        leader.AddFollower(aiMove, leader);
                    }
                }
            }
            else if (other.CompareTag("Player"))
            {
                MoveController moveController = other.GetComponent<MoveController>();
                if (moveController != leader)
                {
                    // CheckKill kills the other player only if it has no followers left.
                    moveController.CheckKill(leader);
                }
            }
        }
    }
}
