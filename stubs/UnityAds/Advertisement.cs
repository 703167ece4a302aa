// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialised, and a shown video reports Finished to its result callback.
using System;
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>The calls made, in order ("Initialize gameId", "Show placementId"); tests read it.</summary>
		public static readonly List<string> Requests = new List<string>();

		static Advertisement()
		{
			Host.OnReset += () => { isInitialized = false; Requests.Clear(); };
		}

		public static bool isSupported { get { return true; } }

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId)
		{
			Debug.Log("Advertisement.Initialize " + gameId);
			Requests.Add("Initialize " + gameId);
			isInitialized = true;
		}

		public static bool IsReady() { return isInitialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement.Show " + placementId);
			Requests.Add("Show " + placementId);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
