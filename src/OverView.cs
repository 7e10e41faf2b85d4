/*
 * Shows the end-of-round screen. Awake hooks the play button and hides the panel until Show is
 * called. If the player was not killed, Show opens the win panel and fills each row view from the
 * matching OverArgs. Otherwise it opens the lose panel with the player's rank, killer name and
 * score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class OverView : MonoBehaviour
{
    public GameObject win;
    public GameObject lose;
    public Button btnPlay;
    public Transform pos;
    public GameObject overViewLife;
    public OverArgsView[] overArgsViews;
    public Text txtRank;
    public Text txtDes;
    public Text txtReward;
    private void Awake()
    {
        btnPlay.onClick.AddListener(OnBtnPlayclick);
        gameObject.SetActive(false);
    }

    private void OnBtnPlayclick()
    {
        // The Menu scene load is passed as a callback, so it happens only when AppManager.LoadGame
        // invokes it.
        AppManager.LoadGame(delegate ()
        {

            SceneManager.LoadScene("Menu");
        });

    }

    public void Show(OverArgs[] oas)
    {
         gameObject.SetActive(true);
        if (!GamePlay.Instance.Player.killed)
        {            
            win.gameObject.SetActive(true);
            lose.gameObject.SetActive(false);
            // Walks overArgsViews, so oas must hold at least as many entries as there are row
            // views.
            for (int i = 0; i < overArgsViews.Length; i++)
            {
                overArgsViews[i].Init(oas[i]);
            }
        }
        else
        {
            lose.gameObject.SetActive(true);
            win.gameObject.SetActive(false);
            OverArgs localplayer=null;
            // Expects an entry flagged isPlayer; if several are flagged, the last one is used.
            for (int i = 0; i < oas.Length; i++)
            {
                if(oas[i].isPlayer){
                    localplayer=oas[i];
                }
            }
            txtRank.text="#"+localplayer.rank;
            txtDes.text="You were knocked out by "+localplayer.killername;
            txtReward.text="+"+ localplayer.score;
        }

    }
}
