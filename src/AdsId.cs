/*
 * Static ad unit ids for banner, full-screen and rewarded ads plus a privacy policy address; only
 * the developer entry is a constant, the others can be reassigned.
 */
using UnityEngine;

public static class AdsId
{
    /// <summary>
    /// 开发者banner
    /// </summary>
    public const string developer = "";
    public static string bannerid = "YOUR_BANNER_AD_UNIT_ID";
    public static string enter_fullid = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public static string freecoins_rewardid = "YOUR_REWARDED_AD_UNIT_ID";
    public static string privacyPolicyUrl = "https://studio.example/privacy-policy/";
}
