using UnityEngine;

/// <summary>
/// One row of the end-of-match results.
/// </summary>
public class OverArgs
{
    /// <summary>
    /// 是否还在世
    /// </summary>
    public bool isLife;
    /// <summary>
    /// 大小
    /// </summary>
    public int size;
    /// <summary>
    /// 名称
    /// </summary>
    public string playerName;

    /// <summary>
    /// 排名
    /// </summary>
    public int rank;

    /// <summary>
    /// 分数
    /// </summary>
    public int score;

    /// <summary>
    /// 颜色
    /// </summary>
    public Color color;

    /// <summary>
    /// 杀死的人名
    /// </summary>
    public string killername;

    /// <summary>
    /// 是否为玩家
    /// </summary>
    public bool isPlayer;


    /// <summary>
    /// Note the order of the arguments, which differs from the order of the fields: rank comes
    /// before score, and the name comes before the colour.
    /// </summary>
    public OverArgs(bool isLife, int size, int rank, int score,string playerName, Color color, bool isPlayer,string killername)
    {
        this.isLife = isLife;
        this.size = size;
        this.rank = rank;
        this.score = score;
        this.playerName = playerName;
        this.color = color;
        this.isPlayer = isPlayer;
        this.killername = killername;
    }
}
