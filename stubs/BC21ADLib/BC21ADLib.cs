// Stand-in for the BC21ADLib ad library: front, icon, mid and end ads are only logged and recorded.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;

public static class BC21ADLib
{
	public enum Domain { _7DAY }

	public enum Orientation { portrait }

	public enum AniType { none }

	public delegate void Del();

	/// <summary>The calls made, in order, as "method argument..." (e.g. "ReqADFront", "ReqADIcon True", "HideADIcon"); tests read it.</summary>
	public static readonly List<string> Requests = new List<string>();

	static BC21ADLib()
	{
		Host.OnReset += () => Requests.Clear();
	}

	static void Record(string call)
	{
		Debug.Log("BC21ADLib." + call);
		Requests.Add(call);
	}

	public static void Init(Domain domain, Orientation orientation, Vector2 resolution, bool arg4, bool arg5)
	{
		Record("Init " + domain + " " + orientation);
	}

	// The front ad is never shown, so onClosed is not called.
	public static void ReqADFront(Del onClosed, bool arg2) { Record("ReqADFront"); }

	public static void ReqADIcon(bool arg1) { Record("ReqADIcon " + arg1); }

	public static void HideADIcon() { Record("HideADIcon"); }

	public static void ReqADEnd() { Record("ReqADEnd"); }

	public static void ReqADMid(AniType aniType) { Record("ReqADMid " + aniType); }
}
