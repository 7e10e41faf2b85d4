/*
 * Drives the main menu. On Start it fits the canvas to the screen aspect, fills the best score,
 * level progress and saved player name from Game, and wires every button. The colour buttons cycle
 * an index through eight materials, repaint the preview models and save the choice. The video
 * button raises Game.InitNum to 5, which ShowStartAiNum adds to the current level to decide how
 * many preview models are visible. Play hides the menu, activates the loading view and stores the
 * typed name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MenuView : MonoBehaviour
{

    public InputField PlayernameInputField;
    public Button btnPlay;
    public Button btnMusic;
    public Button btnPreColor;
    public Button btnNextColor;
    public Button btnVideo;
    public MenuMeshRenderObj[] menuMeshRenderObjs;
    public Material[] materials;
    public Text txtBestScore;
    public Text txtScore;
    public Text txtLevel;
    public Image imgLevel;
    public Sprite musicon;
    public Sprite musicoff;
    public LoadImg load;
    /// <summary>
    /// Index into materials, kept in 0..7 by the colour buttons and saved through Game.SetColorId
    /// on each change.
    /// </summary>
    private int currentColorId;
    private void Start()
    {
        //用来适配屏幕长宽比 
        float designWidth = 480f;
        float designHeight = 854f;
        float deviceWidth = 0f;
        float deviceHeight = 0f;
        float ScaleValue = 0;
        deviceWidth = Screen.width;
        deviceHeight = Screen.height;
        // The design ratio is about 0.562. A 1080x2400 screen gives 0.45, which is narrower, so
        // ScaleValue becomes non-zero and the scaler matches width. A 1080x1920 screen gives
        // 0.5625, so ScaleValue stays 0 and the scaler matches height. ScaleValue serves only as
        // that flag.
        float designScale = designWidth / designHeight;
        float deviceScale = deviceWidth / deviceHeight;

        if (deviceScale < designScale)
        {
            ScaleValue = designScale / deviceScale;
        }
        CanvasScaler canvasScaler = transform.parent.GetComponent<CanvasScaler>();
        if (ScaleValue == 0)
        {
            canvasScaler.matchWidthOrHeight = 1;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 0;                         
        }  

        // Runs the menu at normal speed whatever Time.timeScale held before, and clears the bonus
        // AI count so a video reward lasts only until the menu is loaded again.
        Time.timeScale = 1;
        Game.InitNum = 0;
        SoundManager.Instance.PlayBGM("bgm");
        txtBestScore.text = "BEST : " + Game.GetBestNum();
        string playername = Game.GetPlayerName();
        PlayernameInputField.text = playername;
        // Replaces the field's change event with a fresh one that holds only the length limiter,
        // so any listeners set on it earlier are dropped.
        InputField.OnChangeEvent inputFieldEvent = new InputField.OnChangeEvent();
        inputFieldEvent.AddListener(OnPlayerNameInputField);
        PlayernameInputField.onValueChanged = inputFieldEvent;
        btnPlay.onClick.AddListener(OnBtnPlayClick);
        btnMusic.onClick.AddListener(OnBtnMusicClick);
        if(SoundManager.Instance.MusicMute){
            btnMusic.image.sprite = musicoff;
        }else{
             btnMusic.image.sprite = musicon;
        }
        btnPreColor.onClick.AddListener(OnBtnPreColorClick);
        btnNextColor.onClick.AddListener(OnBtnNextColorClick);
        btnVideo.onClick.AddListener(OnBtnVideoClick);
        currentColorId = Game.GetColorId();
        // Model 0 has a second renderer that is coloured too; the other models use one renderer
        // each.
        menuMeshRenderObjs[0].SkinnedMeshRenderer.material = materials[currentColorId];
        menuMeshRenderObjs[0].SkinnedMeshRenderer2.material = materials[currentColorId];
        for (int i = 1; i < menuMeshRenderObjs.Length; i++)
        {
            menuMeshRenderObjs[i].SkinnedMeshRenderer.material = materials[currentColorId];
        }
        txtScore.text = Game.GetScore() + "/" + Game.GetNextLevelScore(Game.GetCurrentLevel() + 1);
        // Progress is the score over the threshold for level + 1. The float cast avoids integer
        // division, so 30 of 120 fills the bar to 0.25.
        imgLevel.fillAmount = (float)Game.GetScore() / Game.GetNextLevelScore(Game.GetCurrentLevel() + 1);
        txtLevel.text = "Lv." + Game.GetCurrentLevel();
        ShowStartAiNum();
    }
    private void OnPlayerNameInputField(string str)
    {
        // Writing the cut text back raises the change event again, but on that second pass the
        // text is at most 14 characters, so it stops there.
        if (str.Length > 14)
        {
            str = str.Substring(0, 14);
        }
        PlayernameInputField.text = str;
    }
    private void OnBtnPlayClick()
    {
        gameObject.SetActive(false);
        load.gameObject.SetActive(true);
        Game.SetPlayerName(PlayernameInputField.text);
    }
    private void OnBtnMusicClick()
    {
        SoundManager.Instance.MusicMute = !SoundManager.Instance.MusicMute;
        if(SoundManager.Instance.MusicMute){
            btnMusic.image.sprite = musicoff;
        }else{
             btnMusic.image.sprite = musicon;
        }
    }
    private void OnBtnPreColorClick()
    {
        currentColorId -= 1;
        // Wraps below 0 to 7, and the next button wraps above 7 to 0, so materials needs at least
        // eight entries.
        if (currentColorId < 0)
        {
            currentColorId = 7;
        }
        menuMeshRenderObjs[0].SkinnedMeshRenderer.material = materials[currentColorId];
        menuMeshRenderObjs[0].SkinnedMeshRenderer2.material = materials[currentColorId];
        for (int i = 1; i < menuMeshRenderObjs.Length; i++)
        {
            menuMeshRenderObjs[i].SkinnedMeshRenderer.material = materials[currentColorId];
        }
        Game.SetColorId(currentColorId);
    }
    private void OnBtnNextColorClick()
    {
        currentColorId += 1;
        if (currentColorId >= 8)
        {
            currentColorId = 0;
        }
        menuMeshRenderObjs[0].SkinnedMeshRenderer.material = materials[currentColorId];
        menuMeshRenderObjs[0].SkinnedMeshRenderer2.material = materials[currentColorId];
        for (int i = 1; i < menuMeshRenderObjs.Length; i++)
        {
            menuMeshRenderObjs[i].SkinnedMeshRenderer.material = materials[currentColorId];
        }
        Game.SetColorId(currentColorId);
    }
    private void OnBtnVideoClick()
    {
        // The callback runs only when AppManager reports the reward; it sets the bonus to 5 and
        // refreshes the visible models.
        AppManager.WatchVideo_Freecoins(delegate ()
        {
            Game.InitNum = 5;
            ShowStartAiNum();
        });
    }
    private void ShowStartAiNum()
    {
        // Indices 0 through aiNum stay active, so aiNum + 1 models show. Level 2 with no bonus
        // shows 3, and with the video bonus shows 8. If aiNum reaches the array length, every
        // model is shown.
        int aiNum = Game.InitNum + Game.GetCurrentLevel();
        for (int i = 0; i < menuMeshRenderObjs.Length; i++)
        {
            menuMeshRenderObjs[i].gameObject.SetActive(false);
            if (i <= aiNum)
            {
                menuMeshRenderObjs[i].gameObject.SetActive(true);
            }
        }
    }
}
