/*
 * Shows video ads through Unity Ads and announces a fully watched ad with the static
 * BecomeVideoAdsFinished event. Start initializes the ad service with the key from the current
 * platform's settings. ShowVideo tries the Unity ad first and falls back to ShowVungle only when
 * no Unity ad is ready.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class BecomeVideoAds : MonoBehaviour
{
	private static BecomeVideoAds _instance;

	public static BecomeVideoAds Instance
	{
        get
        {
            if (_instance == null)
            {
                // Finds the first BecomeVideoAds in the loaded scenes and caches it; returns null
                // while none exists.
                _instance = (BecomeVideoAds)FindObjectOfType(typeof(BecomeVideoAds));
            }

            return _instance;
        }
	}

	public static event Action BecomeVideoAdsFinished;

    void Start()
    {
        // Initialization is skipped on unsupported platforms and when it has already run, so
        // several instances do not initialize twice.
        if (Advertisement.isSupported && !Advertisement.isInitialized) 
        {
            Advertisement.Initialize (BecomeSettings.Instance.VideoUnityAdsKey);
        }
    }

	/// <summary>
	/// 광고 재생
	/// </summary>
    public void ShowVideo()
	{
        // 유니티광고 존재시 먼저 출력
        if (ShowUnityAd())
        {

		}
        else if(ShowVungle())
        {
        }
    }

    /// <summary>
    /// 광고 재생 유무 반환
    /// </summary>
    public bool ShowVideo_()
    {
        // 유니티광고 존재시 먼저 출력
        if (ShowUnityAd())
        {
            return true;
        }
        else if (ShowVungle())
        {
            return true;
        }

        return false;
    }

    public bool ShowUnityAdReturnFlag()
    {
        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = result =>
            {

            };

            Advertisement.Show(null, options);

            return true;
        }

        return false;
    }

    public bool ShowVungleReturnFlag()
    {

        return false;
    }

    /// <summary>
    /// 유니티광고 재생
    /// </summary>
    public bool ShowUnityAd()
	{
        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = result =>
            {
                // Only a Finished result raises the event; skipped or failed views give no reward
                // signal.
                if (result == ShowResult.Finished && BecomeVideoAds.BecomeVideoAdsFinished != null)
                {
                    BecomeVideoAds.BecomeVideoAdsFinished();
                }
            };

            // A null placement shows the default placement, the same one IsReady checked.
            Advertisement.Show(null, options);

            return true;
        }

        return false;
	}

    /// <summary>
    /// 벙글광고 재생
    /// </summary>
    public bool ShowVungle()
	{

        return false;
    }
}
