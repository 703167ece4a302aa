/*
 * Holds the ad settings shared by the Android and iOS settings assets: a group switch, then
 * per-network on/off flags and keys for offerwall, video and banner ads. Most string fields
 * default to Korean prompts asking for the real key or ID, so they must be filled in on the asset
 * before the values can be used.
 */
using UnityEngine;

public class BecomeDataSettings : ScriptableObject
{
    public static string DEFINE_TNK = "Tnk";
    public static string DEFINE_ADPOPCORN = "Adpopcorn";
    public static string DEFINE_NAS = "Nas";
    public static string DEFINE_TAPJOY = "Tapjoy";
    public static string DEFINE_UNITYADS = "UnityAds";
    public static string DEFINE_VUNGLE = "Vungle";

    /// <summary>
    /// Group switch for offerwalls; VideoAPI and BannerAPI play the same role for their groups.
    /// </summary>
    public bool OfferwallsAPI = true;

    public bool OfferwallTnkAPI = false;

    public string OfferwallTnkKey = "Tnk App ID를 입력하세요.";

    public bool OfferwallAdpopcornAPI = false;
    public bool OfferwallAdpopcornLiveOps = false;

    public string OfferwallAdpopcornAppKey = "Igaworks App Key를 입력하세요.";

    public string OfferwallAdpopcornHashKey = "Igaworks Hash Key를 입력하세요.";

    public bool OfferwallNasAPI = false;

    public string OfferwallNasAppKey = "Nas App Key를 입력하세요.";

    public string OfferwallNasItemId = "Nas ItemId를 입력하세요.";

    public bool OfferwallTapjoyAPI = false;

    /// <summary>
    /// Unlike the key fields, this defaults to a placement name rather than a prompt.
    /// </summary>
    public string OfferwallTapjoyPlacementName = "offerwall_unit";

    // -------------------------------------------------------------------------------

    public bool VideoAPI = true;

    public bool VideoUnityAdsAPI = false;

    /// <summary>
    /// BecomeVideoAds.Start passes this value to Advertisement.Initialize.
    /// </summary>
    public string VideoUnityAdsKey = "App Key를 입력하세요.";

    public bool VideoVungleAPI = false;

    public string VideoVungleAppID = "App ID를 입력하세요.";

    // -------------------------------------------------------------------------------

    public bool BannerAPI = true;

    public bool BannerAdmobAPI = false;

    public string BannerAdmobKey = "Banner Key를 입력하세요.";

    public bool BannerCaulyAPI = false;

    public string BannerCaulyKey = "Banner Key를 입력하세요.";
}
