// Stand-in for the Become SDK's BecomeAdPlugin: the permission and ad-free flags are kept in PlayerPrefs (so they last across launches), and native calls are logged and recorded.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;

public class BecomeAdPlugin : SA.Common.Pattern.Singleton<BecomeAdPlugin>
{
	/// <summary>PlayerPrefs key of the permission flag (1 once requestPermission was called).</summary>
	public const string PermissionKey = "stub_permission";
	/// <summary>PlayerPrefs key of the ad-free flag (1 once setAdFree was called); PelraRaPlugin reads it too.</summary>
	public const string AdFreeKey = "stub_ad_free";

	/// <summary>The native calls made, in order, as "method argument..."; tests read it (e.g. "showToast message").</summary>
	public static readonly List<string> Requests = new List<string>();

	static readonly NativeObject sAndroid = new NativeObject();

	static BecomeAdPlugin()
	{
		Host.OnReset += () => Requests.Clear();
	}

	public static NativeObject Android { get { return sAndroid; } }

	// The stand-in needs no set-up.
	public bool isInitSuccess { get { return true; } }

	public bool checkPermission()
	{
		return PlayerPrefs.GetInt(PermissionKey, 0) == 1;
	}

	public void requestPermission()
	{
		Debug.Log("BecomeAdPlugin.requestPermission");
		PlayerPrefs.SetInt(PermissionKey, 1);
	}

	public void setAdFree()
	{
		Debug.Log("BecomeAdPlugin.setAdFree");
		PlayerPrefs.SetInt(AdFreeKey, 1);
	}

	public bool getAdFree()
	{
		return PlayerPrefs.GetInt(AdFreeKey, 0) == 1;
	}

	/// <summary>The plugin's Android object; calls on it are logged and recorded in Requests.</summary>
	public class NativeObject
	{
		public void Call(string methodName, params object[] args)
		{
			string call = methodName;
			foreach (object arg in args) call += " " + arg;
			Debug.Log("BecomeAdPlugin.Android.Call " + call);
			Requests.Add(call);
		}
	}
}
