// Stand-in for the Become SDK's BecomeOfferwallAds: offerwalls, the notice popup and the retention analytics are logged and recorded; offerwalls pay only through GivePointForUser or a test's RaiseOfferwallSuccess.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;

public class BecomeOfferwallAds
{
	/// <summary>The calls made, in order, as "method argument..." (e.g. "ShowOfferwall1", "SendRetention comment"); tests read it.</summary>
	public static readonly List<string> Requests = new List<string>();

	static BecomeOfferwallAds sInstance = new BecomeOfferwallAds();

	static BecomeOfferwallAds()
	{
		Host.OnReset += () => Requests.Clear();
	}

	public static BecomeOfferwallAds Instance { get { return sInstance; } }

	public static event Action<int> Event_OfferwallSuccess;

	static void Record(string call)
	{
		Debug.Log("BecomeOfferwallAds." + call);
		Requests.Add(call);
	}

	/// <summary>Test hook: reports points earned on an offerwall, as the SDK would.</summary>
	public static void RaiseOfferwallSuccess(int points)
	{
		Debug.Log("BecomeOfferwallAds.Event_OfferwallSuccess " + points);
		Event_OfferwallSuccess?.Invoke(points);
	}

	// Hands points that another offerwall (Tnk) reported on to the game, through Event_OfferwallSuccess.
	public bool GivePointForUser(int point)
	{
		Record("GivePointForUser " + point);
		Event_OfferwallSuccess?.Invoke(point);
		return true;
	}

	public void SendRetention(string name) { Record("SendRetention " + name); }

	public void SendFirstTimeExperience(string name) { Record("SendFirstTimeExperience " + name); }

	public void ShowOfferwall1() { Record("ShowOfferwall1"); }

	public void ShowOfferwall2() { Record("ShowOfferwall2"); }

	public void ShowOfferwall3() { Record("ShowOfferwall3"); }

	public void ShowOfferwall4() { Record("ShowOfferwall4"); }

	public void ShowPopup(string name) { Record("ShowPopup " + name); }
}
