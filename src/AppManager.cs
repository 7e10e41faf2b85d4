using System;

/// <summary>
/// The app's calls into the ads: the package name, the interstitial before a scene loads, and the
/// reward video.
/// </summary>
public static class AppManager
{
    public static void SetPackage(string name)
    {
        MyApplication.packageName = name;
    }

    public static void LoadGame(Action action)
    {
        AdsManager.Instance.GameLoad(action);
    }

    public static void WatchVideo_Freecoins(Action action)
    {
        AdsManager.Instance.WatchVideo_Freecoins(action);
    }
}
