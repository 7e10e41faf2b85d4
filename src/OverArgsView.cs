/*
 * Fills one result row from an OverArgs: size, name and score text in the entrant's colour, a rank
 * label, and a background sprite chosen by whether the entry is the player.
 */
using UnityEngine;
using UnityEngine.UI;
public class OverArgsView : MonoBehaviour
{
    public Text txtSize;
    public Text txtName;
    public Text txtRank;
    public Text txtScore;
    public Image imgDie;
    public Sprite ai;
    public Sprite player;
    public void Init(OverArgs oa)
    {
        txtSize.text = "X" + oa.size;
        txtName.text = oa.playerName;
        txtScore.text = oa.score.ToString();
        // Ranks 1 to 3 get their own suffix and the entrant's colour; any other rank gets "th" in
        // white, so rank 4 shows as 4th.
        switch (oa.rank)
        {
            case 1:
                txtRank.text = "1st";
                txtRank.color = oa.color;
                break;
            case 2:
                txtRank.text = "2nd";
                txtRank.color = oa.color;
                break;
            case 3:
                txtRank.text = "3rd";
                txtRank.color = oa.color;
                break;
            default: 
                txtRank.text = oa.rank + "th";
                txtRank.color = Color.white;
                break;
        }

        txtSize.color = oa.color;
        txtName.color = oa.color;
        // Survivors keep the rank text and hide the death image; eliminated entrants keep the
        // death image and hide the rank.
        if (oa.isLife)
        {
            imgDie.gameObject.SetActive(false);
        }
        else
        {
            txtRank.gameObject.SetActive(false);
        }


        GetComponent<Image>().sprite = oa.isPlayer ? player : ai;
    }
}
