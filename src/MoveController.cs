/*
 * Controls one flock leader, human or AI, whose size is the number of sheep following it. The
 * human player turns toward the direction set by Move and always walks forward. An AI instead runs
 * a State object, which the Enter methods replace by exiting the old state before entering the new
 * one. AddFollower and RemoveFollower are called from sheep trigger contacts and keep the follower
 * list, rank, indicator and effects in step. CheckKill ends a leader whose list is empty,
 * deactivating it and possibly ending the game.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class MoveController : MonoBehaviour
{

    Rigidbody rigidBody;
    public float walkingSpeed = 5;
    public float rotateSpeed = 270;

    /// <summary>
    /// Sheep following this leader; their count is Size.
    /// </summary>
    public List<AIMove> ais = new List<AIMove>();

    State currentState;
    /// <summary>
    /// Invoked by EnterDieState just before the object is deactivated.
    /// </summary>
    public Action OnDie;

    /// <summary>
    /// Selects AI states over direct steering in Update, and AI setup in Start.
    /// </summary>
    public bool AI;

    public SkinnedMeshRenderer skinnedMeshRenderer;
    public SkinnedMeshRenderer skinnedMeshRenderer2;
    /// <summary>
    /// Its radius is set per state: 0.3 while gathering sheep or fleeing, 0.2 while hunting.
    /// </summary>
    public SphereCollider checkCollider;
    public NavMeshAgent nacMeshAgent;

    [HideInInspector]
    public string killedName = string.Empty;

    public AIWaypointsContainer followNodes;

    public TriggerFindSheep triggerFindSheep;

    public LayerMask layerMask;

    public LayerMask playerMask;

    [HideInInspector]
    public LocationIndicator locationIndicator;

    Material mat;

    [HideInInspector]
    public Color color;

    [HideInInspector]
    public bool killed;

    [HideInInspector]
    public int killNum;

    SpawnSheep[] SpawnSheeps;

    Vector3 targetDir;

    /// <summary>
    /// Seconds since the last follower was given up; RemoveFollower allows at most one loss per 0.1
    /// seconds.
    /// </summary>
    float loseSheepTimer;

    public PlayerState playerState;

    public int rank;
    /// <summary>
    /// Whether this AI is on camera, set by OnVisible and OnInvisible; it gates the level-up effect
    /// for AI gains.
    /// </summary>
    bool Showing;
    private void Awake()
    {
        rigidBody = GetComponent<Rigidbody>();
        rigidBody.drag = 5;
    }
    // Use this for initialization
    void Start()
    {
        if (AI)
        {
            SpawnSheeps = GamePlay.Instance.SpawnSheeps;
            // The spawn points are cached first because the sheep state reads them.
            EnterFindSheep();
            gameObject.name = Game.GetRangeName();
            
            nacMeshAgent.enabled = true;
            // The offset is -3 to 3. Example: level 2 with -3 gives -1, which is clamped to 1
            // sheep.
            int num = GamePlay.Instance.playerCurrentLevel + UnityEngine.Random.Range(-3, 4);
            if (num <= 0)
                num = 1;
            for (int i = 0; i < num; i++)
            {
                // Each starting sheep spawns on a follow node by index, so the container needs at
                // least that many nodes.
                GamePlay.Instance.CreateSheep(this.followNodes.followNodes[i].transform.position, this);
            }
        }
        else
        {
            gameObject.name = Game.GetPlayerName();

            for (int j = 0, length = GamePlay.Instance.playerCurrentLevel + Game.InitNum; j < length; j++)
                GamePlay.Instance.CreateSheep(this.followNodes.followNodes[j].transform.position, this);
        }
        GamePlay.Instance.gameView.CreateIndicator(this);
    }

    public void SetMat(Material m)
    {
        mat = m;
        skinnedMeshRenderer.material = this.mat;
        skinnedMeshRenderer2.material = this.mat;
        // Sets the UI colour for the material name, and other names keep the previous colour.
        // Channels are written as 0 to 255 values divided by 255.
        switch (m.name)
        {
            case "Red":
                color = new Color(255 / 255f, 76 / 255f, 184 / 255f, 255 / 255f);
                break;
            case "Qing":
                color = new Color(109 / 255f, 255 / 255f, 255 / 255f);
                break;
            case "Perple":
                color = new Color(109 / 255f, 111 / 255f, 255 / 255f);
                break;
            case "Orange":
                color = new Color(255 / 255f, 125 / 255f, 109 / 255f);
                break;
            case "Green":
                color = new Color(197 / 255f, 125 / 255f, 110 / 255f);
                break;
            case "Blue":
                color = new Color(90 / 255f, 90 / 255f, 255 / 255f);
                break;
            case "Yellow":
                color = new Color(255 / 255f, 243 / 255f, 109 / 255f);
                break;
            case "Yanghong":
                color = new Color(196 / 255f, 90 / 255f, 110 / 255f);
                break;
        }
    }

    public void Move(Vector3 dir)
    {
        // A zero input stays zero.
        targetDir = dir.normalized;
    }

    void Update()
    {
        if (!AI)
        {
            // A positive y means the target lies to the left. Example: forward (0,0,1) and target
            // (1,0,0) give y = -1, so it turns by positive yaw, clockwise seen from above.
            bool targetCrossRight = Vector3.Cross(targetDir, transform.forward).y > 0;
            // Turning stops within 10 degrees. At 270 degrees per second and 60 frames per second,
            // each frame turns 4.5 degrees.
            if (Vector3.Angle(targetDir, transform.forward) > 10)
            {
                if (!targetCrossRight)
                {
                    transform.Rotate(Vector3.up * rotateSpeed * Time.deltaTime);
                }
                else
                {
                    transform.Rotate(Vector3.up * -rotateSpeed * Time.deltaTime);
                }
            }
            // Movement never stops; only the heading follows the input.
            transform.Translate(Vector3.forward * walkingSpeed * Time.deltaTime);
        }
        else
        {
            currentState.OnUpdate();
        }
        // Runs for both human and AI leaders.
        loseSheepTimer += Time.deltaTime;

    }

    /// <summary>
    /// 地图上的数量
    /// </summary>
    public int Size
    {
        get { return ais.Count; }
    }
    /// <summary>
    /// 后面跟一只羊
    /// </summary>
    /// <param name="aimove"></param>
    public void AddFollower(AIMove aimove, MoveController leader)
    {
        // Duplicates are ignored, so repeated contacts add a sheep only once.
        if (ais.Contains(aimove))
            return;

        // This check must come before SetLeader switches the sheep to following; free sheep leave
        // GamePlay's free registry here.
        if (aimove.AiState == AIState.Free)
            GamePlay.Instance.RemoveTriggerSheep(aimove);
        ais.Add(aimove);
        // The sheep gets a node from this leader's container and takes this leader's material.
        aimove.SetLeader(leader, followNodes.GetNode(), mat);
        GamePlay.Instance.UpdateRankInfo();
        if (!AI)
        {
            GamePlay.Instance.UpdateCameraConfig(Size);
            if (locationIndicator)
            {
                locationIndicator.UpdatePlayerOffset(Size);
            }
            SoundManager.Instance.PlayAudio("grab");
            GameObject obj = PoolManager.Instance.GetObject("LevelUp");
            obj.transform.position = aimove.transform.position;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.SetActive(true);
        }
        else
        {
            // AI gains show the pooled effect only while on screen.
            if (locationIndicator && Showing)
            {
                GameObject obj = PoolManager.Instance.GetObject("LevelUp");
                obj.transform.position = aimove.transform.position;
                obj.transform.localEulerAngles = Vector3.zero;
                obj.SetActive(true);
            }
        }
        if (locationIndicator)
        {
            locationIndicator.UpdateNum(Size);
        }
    }
    /// <summary>
    /// 移除一只羊
    /// </summary>
    /// <param name="aimove"></param>
    public bool RemoveFollower(AIMove aimove, MoveController byMoveController)
    {
        if (!ais.Contains(aimove))
            return false;
        // Example: if two thieves touch within the same 0.1 seconds, the first resets the timer
        // and wins. The second gets false, and its leader adds nothing.
        if (loseSheepTimer > 0.1f)
        {
            loseSheepTimer = 0;
            // The sheep's node stays marked until the next leader's SetLeader releases it.
            aimove.leader = null;
            ais.Remove(aimove);
            locationIndicator.UpdateNum(Size);
            GamePlay.Instance.UpdateRankInfo();
            return true;
        }
        return false;
    }
    /// <summary>
    /// 检查是否死掉
    /// </summary>
    /// <param name="byMoveController"></param>
    public void CheckKill(MoveController byMoveController)
    {
        // A leader dies only when touched with no followers, so any sheep shields it.
        if (ais.Count == 0)
        {
            killed = true;
            killedName = byMoveController.name;
            // The killer gains one new sheep, spawned where this leader stood.
            GamePlay.Instance.CreateSheep(this.transform.position, byMoveController); 
            //死了
            EnterDieState();
            if (!AI)
            {
                GamePlay.Instance.cameraMove.target = byMoveController.transform;
                GamePlay.Instance.GameOver();
            }
            else
            {
                if (byMoveController == GamePlay.Instance.Player)
                {
                    GamePlay.Instance.Player.killNum += 1;
                    GamePlay.Instance.gameView.UpdateKillnum(GamePlay.Instance.Player.killNum, gameObject.name);
                }
                // After an AI falls, the game ends if PlayerLastActive reports true.
                if (GamePlay.Instance.PlayerLastActive())
                {
                    GamePlay.Instance.GameOver();
                }
            }
        }
    }

    public SpawnSheep GetRandomSpawnPoint(SpawnSheep ss)
    {
        // Retries by recursion until the pick differs from ss; a null ss accepts the first pick.
        SpawnSheep s = SpawnSheeps[UnityEngine.Random.Range(0, SpawnSheeps.Length)];
        if (ss == null)
            return s;
        if (ss != s)
            return s;
        else
            return GetRandomSpawnPoint(ss);
    }

    public void OnVisible()
    {
        if (AI)
        {
            Showing = true;
            locationIndicator.Showing = Showing;
        }
    }

    public void OnInvisible()
    {
        if (AI)
        {
            Showing = false;
            locationIndicator.Showing = Showing;
        }
    }

    public void EnterFindSheep()
    {
        // Re-entering the current state is ignored, so that state keeps its timers and targets.
        if (playerState == PlayerState.FindSheep)
            return;
        checkCollider.radius = 0.3f;
        playerState = PlayerState.FindSheep;
        if (currentState != null)
        {
            currentState.OnExitState();
        }
        // currentState is assigned before OnEnterState, so an Enter call made inside OnEnterState
        // replaces this new state.
        currentState = new FindSheepState(this);
        currentState.OnEnterState();
    }

    public void EnterFindPlayer()
    {
        if (playerState == PlayerState.FindPlayer)
            return;
        checkCollider.radius = 0.2f;
        playerState = PlayerState.FindPlayer;
        if (currentState != null)
        {
            currentState.OnExitState();
        }
        currentState = new FindPlayerState(this);
        currentState.OnEnterState();
    }

    public void EnterRunState()
    {
        if (playerState == PlayerState.RunState)
            return;
        this.checkCollider.radius = 0.3f;
        playerState = PlayerState.RunState;
        if (currentState != null)
        {
            currentState.OnExitState();
        }
        currentState = new RunState(this);
        currentState.OnEnterState();
    }

    /// <summary>
    /// Unlike the other Enter methods this has no guard. Deactivating the object stops Update, and
    /// with it the AI state.
    /// </summary>
    public void EnterDieState()
    {
        GamePlay.Instance.UpdatePlayers(this);
        this.playerState = PlayerState.Die;
        if (OnDie != null)
            OnDie();
        this.gameObject.SetActive(false);
    }
}
