// Stand-in for Stan's Assets' Twitter classes (AndroidTwitterManager, SPTwitter, TWResult): logging in and posting always succeed and are reported through the result events.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;

public class TWResult : SA.Common.Models.Result
{
	public TWResult(bool isSucceeded) : base(isSucceeded) { }
}

public class AndroidTwitterManager
{
	/// <summary>What was posted, in order (message and image); tests read it.</summary>
	public static readonly List<(string message, Texture2D image)> Posts = new List<(string message, Texture2D image)>();

	static AndroidTwitterManager sInstance = new AndroidTwitterManager();

	static AndroidTwitterManager()
	{
		Host.OnReset += () => { sInstance = new AndroidTwitterManager(); Posts.Clear(); };
	}

	public static AndroidTwitterManager Instance { get { return sInstance; } }

	public event Action<TWResult> OnPostingCompleteAction;
	public event Action<TWResult> OnAuthCompleteAction;

	public bool IsAuthed { get; private set; }

	public void Init(string consumerKey, string consumerSecret)
	{
		Debug.Log("AndroidTwitterManager.Init");
	}

	/// <summary>
	/// Unlike the plugin, which opens a login flow and reports later, this authenticates at once
	/// and raises a successful OnAuthCompleteAction before returning; Post likewise always succeeds
	/// at once.
	/// </summary>
	public void AuthenticateUser()
	{
		Debug.Log("AndroidTwitterManager.AuthenticateUser");
		IsAuthed = true;
		OnAuthCompleteAction?.Invoke(new TWResult(true));
	}

	public void LogOut()
	{
		Debug.Log("AndroidTwitterManager.LogOut");
		IsAuthed = false;
	}

	public void Post(string message, Texture2D image)
	{
		Debug.Log("AndroidTwitterManager.Post: " + message);
		Posts.Add((message, image));
		OnPostingCompleteAction?.Invoke(new TWResult(true));
	}
}

public class SPTwitter
{
	static SPTwitter sInstance = new SPTwitter();

	public static SPTwitter Instance { get { return sInstance; } }

	public void Init(string consumerKey, string consumerSecret)
	{
		Debug.Log("SPTwitter.Init");
	}
}
