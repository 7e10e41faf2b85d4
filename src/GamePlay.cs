using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one round: the leaders still in play, the free sheep on the map, the ranks, the camera's
/// distance and the end of the round.
/// </summary>
public class GamePlay : MonoBehaviour
{
    public static GamePlay Instance;

    public MoveController Player;

    public MoveController[] AIPlayers;

    public SpawnSheep[] SpawnSheeps;

    public AIMove sheepPrefab;

    /// <summary>
    /// The eight skins, in the menu's order.
    /// </summary>
    public Material[] materials;

    public GameView gameView;

    public CameraMove cameraMove;

    public OverView overView;

    /// <summary>
    /// The spawn points stop adding free sheep once this many are on the map.
    /// </summary>
    public int maxSheepNum = 30;

    [HideInInspector]
    public int sheepNum;

    [HideInInspector]
    public int playerCurrentLevel;

    [HideInInspector]
    public List<AIMove> triggerSheeps = new List<AIMove>();

    List<MoveController> players = new List<MoveController>();

    bool over;

    void Awake()
    {
        Instance = this;
        playerCurrentLevel = Game.GetCurrentLevel();
        // The player wears the chosen skin and the AIs the other seven in turn.
        int colorId = Game.GetColorId();
        Player.SetMat(materials[colorId]);
        players.Add(Player);
        for (int i = 0, m = 0; i < AIPlayers.Length; i++, m++)
        {
            if (m == colorId)
                m++;
            AIPlayers[i].SetMat(materials[m]);
            players.Add(AIPlayers[i]);
        }
    }

    void Start()
    {
        cameraMove.Init();
    }

    public void AddTriggerSheep(AIMove ai)
    {
        triggerSheeps.Add(ai);
    }

    public void RemoveTriggerSheep(AIMove ai)
    {
        if (triggerSheeps.Remove(ai))
            sheepNum -= 1;
    }

    /// <summary>
    /// A new sheep that goes straight to the leader, without being counted as free.
    /// </summary>
    public void CreateSheep(Vector3 position, MoveController leader)
    {
        AIMove sheep = Instantiate(sheepPrefab);
        sheep.transform.position = position;
        sheep.init = false;
        leader.AddFollower(sheep, leader);
    }

    public bool GetSizeMinPlayer(MoveController mc)
    {
        return GetMinDisPlayer(mc) != null;
    }

    /// <summary>
    /// The nearest leader still in play that is smaller than mc, or null.
    /// </summary>
    public MoveController GetMinDisPlayer(MoveController mc)
    {
        MoveController min = null;
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].Size < mc.Size && (min == null || Vector3.Distance(players[i].transform.position, mc.transform.position) < Vector3.Distance(min.transform.position, mc.transform.position)))
                min = players[i];
        }
        return min;
    }

    public void UpdateRankInfo()
    {
        players.Sort((a, b) => b.Size.CompareTo(a.Size));
        for (int i = 0; i < players.Count; i++)
        {
            players[i].rank = i + 1;
        }
    }

    /// <summary>
    /// Takes a knocked-out leader out of play; its finishing place comes after everyone still in it.
    /// </summary>
    public void UpdatePlayers(MoveController mc)
    {
        players.Remove(mc);
        mc.rank = players.Count + 1;
        UpdateRankInfo();
    }

    public bool PlayerLastActive()
    {
        return players.Count == 1 && players[0] == Player;
    }

    public void UpdateCameraConfig(int size)
    {
        // The camera moves back by offset for each follower.
        cameraMove.f = cameraMove.offest + cameraMove.offset * size;
    }

    public void GameOver()
    {
        if (over)
            return;
        over = true;
        TouchMove.Instance.Close();
        Time.timeScale = 0;
        List<MoveController> all = new List<MoveController>(AIPlayers);
        all.Add(Player);
        all.Sort((a, b) => a.rank.CompareTo(b.rank));
        OverArgs[] oas = new OverArgs[all.Count];
        for (int i = 0; i < all.Count; i++)
        {
            MoveController mc = all[i];
            oas[i] = new OverArgs(players.Contains(mc), mc.Size, mc.rank, mc.Size + mc.killNum, mc.name, mc.color, !mc.AI, mc.killedName);
        }
        int score = Player.Size + Player.killNum;
        Game.SetScore(score);
        Game.SetBestNum(score);
        AdsManager.Instance.GameOver(() => overView.Show(oas));
    }
}
