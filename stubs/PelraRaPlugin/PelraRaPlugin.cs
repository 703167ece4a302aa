// Stand-in for the PelraRaPlugin ad plugin: initAd succeeds on the next frame (raising InitAdComplete), and getAdFree reads the flag that BecomeAdPlugin.setAdFree keeps.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;

public class PelraRaPlugin : SA.Common.Pattern.Singleton<PelraRaPlugin>
{
	public const string DOMAIN_7DAY = "7DAY";

	/// <summary>The calls made, in order ("initAd domain language"); tests read it.</summary>
	public static readonly List<string> Requests = new List<string>();

	static PelraRaPlugin()
	{
		Host.OnReset += () => Requests.Clear();
	}

	public static event Action<bool> InitAdComplete;

	public bool isInitSuccess { get; private set; }

	public void initAd(string domain, SystemLanguage language)
	{
		Debug.Log("PelraRaPlugin.initAd " + domain + " " + language);
		Requests.Add("initAd " + domain + " " + language);
		Invoke("CompleteInitAd", 0f);
	}

	void CompleteInitAd()
	{
		isInitSuccess = true;
		InitAdComplete?.Invoke(true);
	}

	public bool getAdFree()
	{
		return PlayerPrefs.GetInt(BecomeAdPlugin.AdFreeKey, 0) == 1;
	}
}
