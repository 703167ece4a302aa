// Stand-in for Stan's Assets' Instagram sharing (SPInstagram, InstagramPostResult): a share always succeeds and is reported through OnPostingCompleteAction.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;

public enum InstagramPostResult
{
	OK,
	INSTA_STORY_SUCCESS
}

public class SPInstagram
{
	/// <summary>What was shared, in order (message and image); tests read it.</summary>
	public static readonly List<(string message, Texture2D image)> Posts = new List<(string message, Texture2D image)>();

	static SPInstagram sInstance = new SPInstagram();

	static SPInstagram()
	{
		Host.OnReset += () => Posts.Clear();
	}

	public static SPInstagram Instance { get { return sInstance; } }

	public static event Action<InstagramPostResult> OnPostingCompleteAction;

	public void Share(Texture2D image, string message)
	{
		Debug.Log("SPInstagram.Share: " + message);
		Posts.Add((message, image));
		OnPostingCompleteAction?.Invoke(InstagramPostResult.OK);
	}
}
