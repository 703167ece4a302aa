// Stand-in for UnityEngine.SceneManagement: a scene loaded by name is built as a placeholder (a root
// object named after the scene, carrying the script class of that name; see Placeholders).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal GameObject root;
		public GameObject[] GetRootGameObjects() { return root == null ? new GameObject[0] : new[] { root }; }
	}

	public class AsyncOperation : YieldInstruction { }

	public static class SceneManager
	{
		static readonly List<GameObject> sLoaded = new List<GameObject>();

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
				foreach (var root in sLoaded.ToList()) Unload(root);
			sLoaded.RemoveAll(r => r == null);
			sLoaded.Add(Placeholders.Scene(sceneName));
		}

		public static Scene GetSceneByName(string sceneName)
		{
			return new Scene { root = sLoaded.LastOrDefault(r => r != null && r.name == sceneName) };
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			GameObject root = GetSceneByName(sceneName).root;
			if (root != null) Unload(root);
			return new AsyncOperation();
		}

		static void Unload(GameObject root)
		{
			sLoaded.Remove(root);
			root.SetActive(false);
			Object.Destroy(root);
		}
	}
}
