// Stand-in for the Day7FacebookAPI Facebook reward helper: OnReward is raised only by a test's RaiseReward.
using System;
using UnityEngine;
using UnityEngine.Headless;

public class Day7FacebookAPI
{
	static Day7FacebookAPI sInstance = new Day7FacebookAPI();

	static Day7FacebookAPI()
	{
		Host.OnReset += () => sInstance = new Day7FacebookAPI();
	}

	public static Day7FacebookAPI Instance { get { return sInstance; } }

	public event Action OnReward;

	/// <summary>Test hook: reports a Facebook reward, as the helper would.</summary>
	public static void RaiseReward()
	{
		Debug.Log("Day7FacebookAPI.OnReward");
		sInstance.OnReward?.Invoke();
	}
}
