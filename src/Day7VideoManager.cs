/*
 * Loads and shows a rewarded video ad through the Google Mobile Ads RewardBasedVideoAd instance,
 * and raises OnVideoReward after a rewarded ad is closed. OnEnable subscribes the ad callbacks and
 * requests the first ad. ShowVideoAd polls for up to five seconds for a loaded ad, then either
 * shows it or requests a new load. The reward callback only sets a flag, and the close callback
 * turns that flag into another flag. Update then starts a coroutine that invokes the event half a
 * second later. Each close also requests the next ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class Day7VideoManager : Ray_Singleton<Day7VideoManager>
{
    private string AOSVideoId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";


    private string mVideoAdUnitId { get { return AOSVideoId; } }


    /// <summary>
    /// Every access returns the SDK's shared instance, so subscriptions, loads and shows all act on
    /// one ad object.
    /// </summary>
    private RewardBasedVideoAd mRewardBasedVideo { get { return RewardBasedVideoAd.Instance; } }


    /// <summary>
    /// Set by the rewarded callback and consumed by the close handler.
    /// </summary>
    private bool mVideoAdRewardFlag;
    /// <summary>
    /// Set on close only if a reward was earned first; Update clears it and schedules the reward
    /// event.
    /// </summary>
    private bool mVideoAdCloseFlag;

    /// <summary>
    /// Set on every close and cleared by the next Update with no other effect.
    /// </summary>
    private bool misVideoClose;
    
    public event Action OnVideoReward;
    

    void Update()
    {
        if (mVideoAdCloseFlag)
        {
            mVideoAdCloseFlag = false;
            // Because the delay is started from Update, the reward coroutine runs in this
            // component's frame loop rather than inside the SDK callback.
            StartCoroutine(DelayVideoAdReward());
        }

        if(misVideoClose)
        {
            misVideoClose = false;
        }



    }

    /// <summary>
    /// Handlers are attached before the first load so its result reaches them.
    /// </summary>
    void OnEnable()
    {
        mRewardBasedVideo.OnAdLoaded += OnRewardBasedVideoLoaded;
        mRewardBasedVideo.OnAdFailedToLoad += OnRewardBasedVideoFailedToLoad;
        mRewardBasedVideo.OnAdOpening += OnRewardBasedVideoOpened;
        mRewardBasedVideo.OnAdStarted += OnRewardBasedVideoStarted;
        mRewardBasedVideo.OnAdRewarded += OnRewardBasedVideoRewarded;
        mRewardBasedVideo.OnAdClosed += OnRewardBasedVideoClosed;
        mRewardBasedVideo.OnAdLeavingApplication += OnRewardBasedVideoLeftApplication;

        LoadRewardBasedVideo();
    }

    /// <summary>
    /// Detaches the same handlers so a disabled component gets no callbacks from the shared ad.
    /// </summary>
    void OnDisable()
    {
        mRewardBasedVideo.OnAdLoaded -= OnRewardBasedVideoLoaded;
        mRewardBasedVideo.OnAdFailedToLoad -= OnRewardBasedVideoFailedToLoad;
        mRewardBasedVideo.OnAdOpening -= OnRewardBasedVideoOpened;
        mRewardBasedVideo.OnAdStarted -= OnRewardBasedVideoStarted;
        mRewardBasedVideo.OnAdRewarded -= OnRewardBasedVideoRewarded;
        mRewardBasedVideo.OnAdClosed -= OnRewardBasedVideoClosed;
        mRewardBasedVideo.OnAdLeavingApplication -= OnRewardBasedVideoLeftApplication;



    }

    private void LoadRewardBasedVideo()
    {
        AdRequest mAdRequest = new AdRequest.Builder().Build();

        mRewardBasedVideo.LoadAd(mAdRequest, mVideoAdUnitId);
    }

    public void ShowVideoAd()
    {
      
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;

        // Stopping by name before starting keeps a single polling coroutine, and a repeated call
        // restarts the five-second window.
        StopCoroutine("CheckVideoAd");
        StartCoroutine("CheckVideoAd");
    }

    IEnumerator CheckVideoAd()
    {
        var _time = Time.time;
        var _intervalTime = 5f;
        while (true)
        {
            if (mRewardBasedVideo.IsLoaded())
            {
                mRewardBasedVideo.Show();
                break;
            }
            else
            {
                // Example: started at time 10.0 with no ad loaded by 15.0, it requests a fresh
                // load and stops, so the caller has to call ShowVideoAd again.
                if (Time.time >= _time + _intervalTime)
                {
                    LoadRewardBasedVideo();
                    break;
                }
            }

            yield return new WaitForEndOfFrame();
        }
    }


    public void OnRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // A close without an earlier reward callback grants nothing.
        if (mVideoAdRewardFlag)
        {
            mVideoAdCloseFlag = true;
            mVideoAdRewardFlag = false;
        }


        misVideoClose = true;
        LoadRewardBasedVideo();
    }

    IEnumerator DelayVideoAdReward()
    {
        yield return new WaitForSeconds(0.5f);

        // If there are no subscribers, nothing is invoked.
        OnVideoReward?.Invoke();
    }


    public void OnRewardBasedVideoRewarded(object sender, Reward reward)
    {
        mVideoAdRewardFlag = true;
    }

    public void OnRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.LogError("OnRewardBasedVideoLoaded");



    }

    public void OnRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.LogError("OnRewardBasedVideoFailedToLoad: " + args.Message);



    }

    public void OnRewardBasedVideoOpened(object sender, EventArgs args)
    {
        Debug.LogError("OnrewardBasedVideoOpened");


    }

    public void OnRewardBasedVideoStarted(object sender, EventArgs args)
    {
        Debug.LogError("OnRewardBasedVideoStarted");
    }

    public void OnRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        Debug.LogError("OnRewardBasedVideoLeftApplication");
    }





}
