using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The round's HUD: an indicator for each leader and the player's kill count.
/// </summary>
public class GameView : MonoBehaviour
{
    public LocationIndicator indicatorPrefab;

    public Text txtKillNum;

    public Text txtKillName;

    public void CreateIndicator(MoveController mc)
    {
        LocationIndicator indicator = Instantiate(indicatorPrefab);
        indicator.Init(mc);
        mc.locationIndicator = indicator;
        mc.OnDie += () => indicator.gameObject.SetActive(false);
    }

    public void UpdateKillnum(int num, string name)
    {
        txtKillNum.text = num.ToString();
        txtKillName.text = name;
    }
}
