/*
 * Connects the game to an Android ad plugin through one persistent object. Start creates the Java
 * bridge, and the show methods ask it to display splash, welcome, banner, native, rewarded or
 * button ads, passing this object's name so the plugin can address it. The string-taking OnAD
 * methods log or ignore the plugin's results. The reward and button Closed handlers run a one-shot
 * callback stored by WatchVideo_Freecoins, GameLoad or GameOver, then clear it. If the bridge
 * could not be created, every show call is skipped.
 */
using UnityEngine;
using System;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Holds the first AdsManager to wake; any later copy destroys itself in Awake.
    /// </summary>
    public static AdsManager Instance;

    /// <summary>
    /// Stays null when construction in Start throws, and every show method checks for that.
    /// </summary>
    private AndroidJavaObject objU2A;

    /// <summary>
    /// One-shot callback for the rewarded ad, run and cleared by HandRewardAdsCompleteAction; a
    /// newer request replaces one that has not run yet.
    /// </summary>
    private Action OnRewardAdsCompleteAction;

    /// <summary>
    /// One-shot callback queued by GameLoad or GameOver, run and cleared by HandInterstitialAds.
    /// </summary>
    private Action OnInterstitialAdsCompleteAction;

    void Awake()
    {
        if (Instance==null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
            // Returning here keeps a duplicate from reaching DontDestroyOnLoad and the package
            // setup below.
            return;
        }

        DontDestroyOnLoad(gameObject);

        AppManager.SetPackage("com.crowded.city.slink");
        Debug.Log("tag_AdsManager_Awake");
    }    

    void Start()
    {     
        //初始化插件
        try
        {
            // Any exception from creating or initializing the bridge is swallowed, so objU2A may
            // stay null and all ad calls become no-ops.
            objU2A = new AndroidJavaObject("com.cj5260.unitysdk.Unity2Android");
            if (!objU2A.Call<bool>("initAD", new object[] { "YOUR_AD_APP_ID" }))
            {
            }
        }
        catch { }
    }
    #region 开屏广告


    public void OnADOutsideClick(GameObject sender)

    {

        //显示开屏

        if (objU2A != null && !objU2A.Call<bool>("showADOutside", new object[] { gameObject.name }))

        {

        }

    }

    public void OnADOutsideShow(string message)

    {
    }

    public void OnADOutsideFailedToLoad(string message)

    {
    }

    public void OnADOutsideLoaded(string message)

    {
    }

    public void OnADOutsideClosed(string message)

    {

    }

    public void OnADOutsideClick(string message)

    {
    }
    #endregion

  
    #region 欢迎页
    public void OnADWelcomeClick(GameObject sender)
    {
        //显示欢迎页
        if (objU2A != null && !objU2A.Call<bool>("showADWelcome", new object[] { gameObject.name }))
        {

        }
    }

    

   

    #endregion

    #region 横幅广告
    public void OnADBannerClick(GameObject sender)
    {
        //显示banner

        if (objU2A != null && !objU2A.Call<bool>("showADBanner", new object[] { gameObject.name })) {

        }
    }
    #endregion

    #region 原生插屏广告
    public void OnADNativeClick(GameObject sender)

    {

        if (objU2A != null && !objU2A.Call<bool>("showADNative", new object[] { gameObject.name }))

        {

        }

    }
    #endregion

    #region 激励视频广告
    public void OnADRewardClick(GameObject sender) {

        if (objU2A != null && !objU2A.Call<bool>("showADReward", new object[] { gameObject.name }))

        {

        }
    }

    public void OnADRewardShow(string message)
    {
        Debug.Log(message);

    }

    public void OnADRewardFailedToLoad(string message)
    {
        Debug.Log(message);
    }

    public void OnADRewardLoaded(string message)
    {
        Debug.Log(message);
    }

    public void OnADRewardClosed(string message)
    {
        Debug.Log(message);
        // The reward callback runs on every close message; nothing here checks that the video was
        // watched to the end.
        HandRewardAdsCompleteAction();

    }

    public void OnADRewardClick(string message)
    {
        Debug.Log(message);

    }



    public void OnADWelcomeClick()
    {

        //显示欢迎页

        if (objU2A != null && objU2A.Call<bool>("showADWelcome", new object[] { gameObject.name }))

        {

        }

    }

    public void OnADWelcomeShow(string message)
    {

    }

    public void OnADWelcomeFailedToLoad(string message)
    {
    }

    public void OnADWelcomeLoaded(string message)
    {
    }

    public void OnADWelcomeClosed(string message)
    {
    }

    public void OnADWelcomeClick(string message)
    {
    }
    #endregion


    #region 原生插屏广
    public void OnADButtonShow(string message)
    {
        Debug.Log(message);

    }

    public void OnADButtonFailedToLoad(string message)
    {
        Debug.Log(message);
    }

    public void OnADButtonLoaded(string message)
    {
        Debug.Log(message);
    }

    public void OnADButtonClosed(string message)
    {
        Debug.Log(message);

        // Closing the button ad resumes whatever GameLoad or GameOver queued.
        HandInterstitialAds();

    }

    public void OnADButtonClick(string message)
    {
        Debug.Log(message);

    }
    #endregion


    /// <summary>
    /// 观看视频获得金币 并且获得之后执行action
    /// </summary>
    /// <param name="action">获得之后执行方法</param>
    public void WatchVideo_Freecoins(Action action)
    {
        if(action!=null)
        {
            // A null action keeps any reward callback already pending.
            this.OnRewardAdsCompleteAction = action;
        }

        if(objU2A != null && objU2A.Call<bool>("showADReward", new object[] { gameObject.name }))
        {
            if(action!=null)
            this.OnRewardAdsCompleteAction = action;
        }
    }

    /// <summary>
    /// 开始游戏 之前 看广告然后 执行加载完成
    /// </summary>
    /// <param name="action"></param>
    public void GameLoad(Action action)
    {
        // Only when the plugin reports the ad as shown is the action deferred until
        // OnADButtonClosed; otherwise it runs at once, so loading never waits on an ad that did
        // not appear. A null action is dropped in both branches.
        if (objU2A != null && objU2A.Call<bool>("showADButton", new object[] { gameObject.name }))
        {            
            if (action == null ) 
            {
                return;
            }
            OnInterstitialAdsCompleteAction = action;
        }
        else
        {
            if (action == null)
            {
                return;
            }
            action();
        }
    }

    public void GameOver(Action action)
    {
        if (action != null)
        {
            // A null action leaves any pending callback in place, and that one then runs below.
            this.OnInterstitialAdsCompleteAction = action;
        }

        // No ad is requested here, so the callback runs immediately.
        this.HandInterstitialAds();
    }




    private void HandInterstitialAds()
    {
        if (this.OnInterstitialAdsCompleteAction == null)
        {
            return;
        }
        else
        {
            // The callback is invoked before it is cleared, so if it throws it stays pending;
            // after a normal run it is cleared and later close messages do nothing.
            this.OnInterstitialAdsCompleteAction();
            this.OnInterstitialAdsCompleteAction = null;
        }
    }

    public void HandRewardAdsCompleteAction()
    {
        if (this.OnRewardAdsCompleteAction == null)
        {
            return;
        }
        else
        {
            // Same one-shot order as the interstitial handler: invoke first, then clear.
            this.OnRewardAdsCompleteAction();
            this.OnRewardAdsCompleteAction = null;
        }
    }


}
