// Stand-in for the ClockStone Audio Toolkit's AudioController: plays nothing, but keeps the category volumes, the music playing and what was played, for tests to read.
using System.Collections.Generic;

public static class AudioController
{
	static readonly Dictionary<string, float> sVolumes = new Dictionary<string, float>();
	static readonly List<string> sPlayed = new List<string>();

	static AudioController()
	{
		UnityEngine.Headless.Host.OnReset += () =>
		{
			sVolumes.Clear();
			sPlayed.Clear();
			CurrentMusic = null;
		};
	}

	/// <summary>Volume per category ("BGM", "SFX") as last set.</summary>
	public static IReadOnlyDictionary<string, float> CategoryVolumes { get { return sVolumes; } }

	/// <summary>The audio ID of the music playing, or null after StopAll (or before any music).</summary>
	public static string CurrentMusic { get; private set; }

	/// <summary>Every audio ID passed to Play or PlayMusic, in order.</summary>
	public static IReadOnlyList<string> Played { get { return sPlayed; } }

	public static void SetCategoryVolume(string category, float volume)
	{
		sVolumes[category] = volume;
	}

	public static void PlayMusic(string audioID, float volume = 1f, float delay = 0f, float startTime = 0f)
	{
		CurrentMusic = audioID;
		sPlayed.Add(audioID);
	}

	public static void Play(string audioID)
	{
		sPlayed.Add(audioID);
	}

	public static void StopAll()
	{
		CurrentMusic = null;
	}
}
