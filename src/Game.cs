/*
 * Saves the player's name, best score, color, score and level under fixed preference keys, and
 * picks random AI names. Score carries over toward levels whose cost rises about 10% per level.
 */
using System;
using PreviewLabs;

public class Game
{
    public static int InitNum = 0;

    // 存档字段
    const string STR_PLAYER_NAME = "STR_PLAYER_NAME";
    const string STR_BEST_NUM = "STR_BEST_NUM";
    const string STR_COLOR_ID = "STR_COLOR_ID";
    const string STR_SCORE = "STR_SCORE";
    const string STR_LEVEL = "STR_LEVEL";

    public static string GetPlayerName()
    {
        // The default name is generated once and saved at once, so later calls return the same
        // name. Range excludes 10000, so names run from Player0200 to Player9999.
        string playerName = PlayerPrefs.GetString(STR_PLAYER_NAME, "Player"+UnityEngine.Random.Range(200,10000).ToString("0000"));
        PlayerPrefs.SetString(STR_PLAYER_NAME, playerName);
        return playerName;
    }

    public static void SetPlayerName(string str)
    {
        PlayerPrefs.SetString(STR_PLAYER_NAME, str);
    }

    public static int GetBestNum()
    {
        return PlayerPrefs.GetInt(STR_BEST_NUM, 0);
    }

    public static void SetBestNum(int score)
    {
        // Only a higher score is stored, so the best value never goes down.
        if (score > GetBestNum())
            PlayerPrefs.SetInt(STR_BEST_NUM, score);
    }

    public static int GetColorId()
    {
        return PlayerPrefs.GetInt(STR_COLOR_ID, 0);
    }

    public static void SetColorId(int id)
    {
        PlayerPrefs.SetInt(STR_COLOR_ID, id);
    }

    public static int GetScore()
    {
        return PlayerPrefs.GetInt(STR_SCORE, 0);
    }

    /// <summary>
    /// Example: at level 0 with 40 stored, adding 20 gives 60. Level 1 costs 55, so the level
    /// becomes 1 and 5 carries over. At most one level is gained per call.
    /// </summary>
    public static void SetScore(int addScore)
    {
        int score = Game.GetScore()+ addScore;
        int level = GetCurrentLevel() + 1;
        int needScore = GetNextLevelScore(level);
        if (score >= needScore)
        {
            SetCurrentLevel(level);
            score = score - needScore;
        }
        PlayerPrefs.SetInt(STR_SCORE, score);
    }

    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt(STR_LEVEL, 0);
    }

    public static void SetCurrentLevel(int i)
    {
        PlayerPrefs.SetInt(STR_LEVEL, i);
    }

    public static int GetNextLevelScore(int nextlevel)
    {
        // Truncates 50 × 1.1^level, so level 1 needs 55 and level 2 needs 60.
        return (int)(50 * Math.Pow(1.1, nextlevel));
    }

    private static string[] ainame = new string[] { "SuperHero", "GoodGuy", "King", "Strong", "Phil", "AgentZ", "Clever", "Sword", "SuperMan", "Candy", "CrushBoy",  
        "RunRunRun", "Bang", "BigBang", "Stark", "Lannister", "Baratheon", "Targaryen", "Joffrey", "Arryn",  "Tully", "Tyrell", "Highgarden", "Greyjoy",  "Martell", "Kingsguard",
        "Freedom", "Dominic", "Brian", "Deckard", "Luke", "Letty",  "Sean", "Mia", "Roman", "Neela", "Sheppard", "Tej", "Jimmy", "Jasmine", "Tony",
        "Passion", "Furious", "Fast", "Vin", "Dwayne", "Eva", "Cole" };

    public static string GetRangeName()
    {
        // The upper bound is exclusive, so the index always stays inside the array.
        return ainame[UnityEngine.Random.Range(0, ainame.Length)];
    }
}
