// Stand-in for Google Mobile Ads (GoogleMobileAds.Api) rewarded video: a load always succeeds, and showing a loaded video reports it watched (opening, started, rewarded, closed).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		AdRequest() { }

		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	/// <summary>
	/// The SDK's Reward carries a reward type and amount; this one carries neither.
	/// </summary>
	public class Reward : EventArgs
	{
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class RewardBasedVideoAd
	{
		/// <summary>The calls made, in order ("LoadAd unitId", "Show"); tests read it.</summary>
		public static readonly List<string> Requests = new List<string>();

		static RewardBasedVideoAd sInstance = new RewardBasedVideoAd();

		static RewardBasedVideoAd()
		{
			Host.OnReset += () => { sInstance = new RewardBasedVideoAd(); Requests.Clear(); };
		}

		public static RewardBasedVideoAd Instance { get { return sInstance; } }

		bool mLoaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		/// <summary>
		/// Unlike the SDK, which loads over the network and reports later, this load always
		/// succeeds and raises OnAdLoaded before returning; OnAdFailedToLoad is never raised.
		/// </summary>
		public void LoadAd(AdRequest request, string adUnitId)
		{
			Debug.Log("RewardBasedVideoAd.LoadAd " + adUnitId);
			Requests.Add("LoadAd " + adUnitId);
			mLoaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return mLoaded; }

		public void Show()
		{
			Debug.Log("RewardBasedVideoAd.Show");
			Requests.Add("Show");
			if (!mLoaded) return;
			mLoaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward());
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
