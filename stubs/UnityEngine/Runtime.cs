// Stand-in for the static parts of the Unity engine that the scripts call: Debug (to standard
// output), Time (game time), Application, Screen, QualitySettings, Input (fed by the host), PlayerPrefs
// (a file under Host.SaveFolder), Resources (the Resources folder copied next to the build), the attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Headless;

namespace UnityEngine
{
	public static class Debug
	{
		internal static void Write(string line)
		{
			Host.Log.Add(line);
			Console.WriteLine(line);
		}
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Unity logs this at error level with the message unchanged; here it is plain output with
		/// an "Error: " prefix, which is what a search of Host.Log sees.
		/// </summary>
		public static void LogError(object message) { Write("Error: " + message); }
	}

	public static class Time
	{
		public static float time { get { return Host.time; } }
		public static float deltaTime { get { return Host.FrameTime; } }
	}

	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Korean, English, Unknown }

	public static class Application
	{
		/// <summary>The URLs that OpenURL was given, in order (a page opened outside the game).</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		static Application() { Host.OnReset += () => OpenedURLs.Clear(); }
		/// <summary>
		/// Settable here, unlike Unity's read-only property, so a test can switch the game offline.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath { get { return Host.SaveFolder; } }
		/// <summary>
		/// Fixed values here, where Unity reports the real player platform and the device's
		/// language.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Korean; } }
		public static int targetFrameRate { get; set; }
		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Always 720 by 1280, where Unity gives the current window size.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; }
	}

	public static class QualitySettings { public static int vSyncCount { get; set; } }

	public enum KeyCode { None, Escape, Return, Space, K }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
		/// <summary>
		/// An unknown key name gives false here, where Unity throws ArgumentException.
		/// </summary>
		public static bool GetKeyDown(string key) { return Enum.TryParse(key, true, out KeyCode k) && Host.keysDown.Contains(k); }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> sValues;
		static string sFile;

		static Dictionary<string, string> Values
		{
			get
			{
				string file = Path.Combine(Host.SaveFolder, "playerprefs.json");
				if (sValues == null || sFile != file)
				{
					sFile = file;
					sValues = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				}
				return sValues;
			}
		}

		internal static void Reload() { sValues = null; }

		/// <summary>
		/// Every set writes the whole file at once, while Unity keeps changes in memory until Save
		/// or quit.
		/// </summary>
		static void Set(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Host.SaveFolder);
			File.WriteAllText(Path.Combine(Host.SaveFolder, "playerprefs.json"), JsonSerializer.Serialize(Values));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture == null ? "" : texture.name }; }
		internal static Sprite Blank(string path) { return new Sprite { name = path, texture = new Texture2D(1, 1) { name = path } }; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}

	public static class Resources
	{
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly string[] sTextExtensions = { ".xml", ".txt", ".json", ".csv", ".bytes" };

		static TextAsset LoadText(string path)
		{
			foreach (string ext in sTextExtensions)
			{
				string file = Path.Combine(Folder, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}

		public static Object Load(string path) { return LoadText(path); }

		public static T Load<T>(string path) where T : Object
		{
			Type t = typeof(T);
			if (t == typeof(TextAsset)) return (T)(Object)LoadText(path);
			// Always a blank one-pixel sprite, even when no such file exists, where Unity would
			// return null.
			if (t == typeof(Sprite)) return (T)(Object)Sprite.Blank(path);
			if (t == typeof(GameObject)) return (T)(Object)Placeholders.Prefab(path, null);
			if (typeof(Component).IsAssignableFrom(t)) return (T)(Object)Placeholders.Prefab(path, t).GetComponent(t);
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.UI
{
	/// <summary>Only named in `using` lines.</summary>
	public static class UINamespace { }
}

namespace UnityEngine.Networking
{
	/// <summary>Only named in `using` lines.</summary>
	public static class NetworkingNamespace { }
}
