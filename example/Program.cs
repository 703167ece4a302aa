// The start: loads Scene_Base, runs frames, and reads the player's input from standard input (DESIGN.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.SceneManagement;

public static class Program
{
	/// <summary>
	/// Game time run after every command, and once after loading so the base scene's first frames
	/// have passed before the first line is read.
	/// </summary>
	const float SecondsPerCommand = 0.5f;

	static void Main(string[] args)
	{
		using (GameServer.Start(Host.ServerAddress))
		{
			SceneManager.LoadScene("Scene_Base", LoadSceneMode.Single);
			Host.Run(SecondsPerCommand);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				// Blank lines and lines starting with # run no time. "quit" ends the program
				// before the end of input.
				if (line.Length == 0 || line.StartsWith("#")) continue;
				if (line == "quit") break;
				Console.WriteLine("> " + line);
				Do(line);
			}
		}
	}

	/// <summary>One line of the player's input, then half a second of game time.</summary>
	public static void Do(string line)
	{
		// A script's own exception arrives wrapped by method.Invoke and is logged with only its
		// first stack line. Errors from the line itself (unknown name, bad number, missing
		// component) print with "!". Any other exception leaves Main.
		try { Command(line); }
		catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " " + e.InnerException.StackTrace?.Split('\n')[0].Trim()); }
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is NullReferenceException) { Console.WriteLine("! " + e.Message); }
		Host.Run(SecondsPerCommand);
	}

	static void Command(string line)
	{
		// The first word is the command and the rest keeps its spaces: "type Input hello world"
		// gives "type" and "Input hello world".
		string[] parts = line.Split(' ', 2);
		string rest = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			// Invariant culture, so "1.5" parses the same on every machine.
			case "wait": Host.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); return;
			// Key names are case-insensitive: "escape" gives KeyCode.Escape.
			case "key": Host.PressKey(Enum.Parse<KeyCode>(rest, true)); return;
			case "pause": Host.Pause(true); return;
			case "resume": Host.Pause(false); return;
			case "show": Show(); return;
			case "type":
				string[] typed = rest.Split(' ', 2);
				// An empty owner list searches the whole scene. A target without UIInput throws
				// NullReferenceException, which Do prints as an input error.
				GameObject typedOn = Find(typed[0], new List<GameObject>());
				UIInput input = typedOn.GetComponent<UIInput>();
				input.value = typed.Length > 1 ? typed[1] : "";
				// the object's own label too: a script may read the typed text there (Popup_Coupon's Lable_Coupon)
				UILabel own = typedOn.GetComponent<UILabel>();
				if (own != null) own.text = input.value;
				return;
		}
		// Anything else must be "Script.Method argument", called on an active instance of that
		// script.
		int dot = parts[0].IndexOf('.');
		if (dot < 0) throw new ArgumentException("unknown command: " + parts[0]);
		Type type = Placeholders.FindType(parts[0].Substring(0, dot));
		if (type == null) throw new ArgumentException("no script " + parts[0].Substring(0, dot));
		// The method is picked by name only. With overloads, whichever GetMethods lists first is
		// used.
		MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == parts[0].Substring(dot + 1))
			?? throw new ArgumentException("no public method " + parts[0]);
		var instances = Host.ActiveComponents(type).ToList();
		if (instances.Count == 0) throw new ArgumentException("no active " + type.Name);
		Component target = instances[instances.Count - 1]; // the newest: what the player sees on top
		// Only the first parameter is filled from the line; any further ones are passed as null.
		object[] arguments = new object[method.GetParameters().Length];
		if (arguments.Length > 0)
		{
			Type p = method.GetParameters()[0].ParameterType;
			if (p == typeof(GameObject))
			{
				GameObject tapped = Find(rest, instances.Select(c => c.gameObject).ToList());
				// The call goes to the newest instance that holds the tapped object, so a tap
				// inside an older popup reaches that popup.
				target = instances.LastOrDefault(c => Host.IsUnder(tapped.transform, c.transform)) ?? target;
				arguments[0] = tapped;
			}
			else if (p == typeof(string)) arguments[0] = rest;
			else arguments[0] = Convert.ChangeType(rest, p, System.Globalization.CultureInfo.InvariantCulture);
		}
		method.Invoke(target, arguments);
	}

	/// <summary>
	/// The tapped object by name or path: in the newest of the owners that holds it, else the newest in the scene. Where the
	/// scene holds none, a blank one is placed at that path, under the longest part of it that the scene holds.
	/// </summary>
	static GameObject Find(string path, List<GameObject> owners)
	{
		// Leading and trailing slashes are ignored. For "A/B/C" the prefixes "A/B/C", "A/B" and
		// "A" are tried in turn. If only "A/B" exists, a blank "C" is placed under it.
		string[] parts = path.Trim('/').Split('/');
		for (int n = parts.Length; n > 0; n--)
		{
			string head = string.Join("/", parts.Take(n));
			// Owners are searched newest first, then the whole scene.
			GameObject found = Enumerable.Reverse(owners).Select(o => Host.FindInScene(o, head)).FirstOrDefault(o => o != null) ?? Host.FindInScene(null, head, true);
			if (found != null) return n == parts.Length ? found : Host.PlaceBlank(found, string.Join("/", parts.Skip(n)));
		}
		// With no part found and no owners, the blank is placed with a null parent.
		return Host.PlaceBlank(owners.LastOrDefault(), path);
	}

	static void Show()
	{
		var manager = BCSceneManager.Instance;
		Console.WriteLine("time " + Time.time.ToString("0.0") + "s, scene: " + manager.CurrentSceneName() + " (" + manager.SceneCount() + " on the stack)");
		// Scene_Base is printed first, then the top scene's root if the stack holds one.
		foreach (GameObject root in new[] { Scene_Base.Instance.gameObject, manager.SceneCount() > 0 ? manager.CurrentScene().scene : null })
			if (root != null) Print(root.transform, 0);
	}

	static void Print(Transform t, int depth)
	{
		// An inactive object hides its whole subtree.
		if (!t.gameObject.activeSelf) return;
		string text = "";
		var label = t.GetComponents<UILabel>().FirstOrDefault();
		if (label != null && !string.IsNullOrEmpty(label.text)) text += " \"" + label.text + "\"";
		var sprite = t.GetComponents<UISprite>().FirstOrDefault();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) text += " [" + sprite.spriteName + "]";
		var sprite2D = t.GetComponents<UI2DSprite>().FirstOrDefault();
		if (sprite2D != null && sprite2D.sprite2D != null) text += " [" + sprite2D.sprite2D.name + "]";
		bool script = t.GetComponents<MonoBehaviour>().Any(c => c.GetType().Assembly == typeof(Scene_Base).Assembly);
		// Plain objects are not printed, but their children still are, at their true depth.
		if (text.Length > 0 || script || depth == 0) Console.WriteLine(new string(' ', depth * 2) + t.name + text);
		for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1);
	}
}
