/*
 * Keeps a stack of scene names and runs push, pop, replace and pop-to-name one at a time in a
 * coroutine. Each transition unloads the top scene after closing its layers, then edits the stack.
 * It then loads the new top scene additively, takes its first root object and calls StartWithData
 * on it. isAction is shared by Action, the coroutine and LateUpdate, so a second request or the
 * back key is refused until the edit is done. The optional fade coroutines run before the edit and
 * after it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 씬 스택. 씬은 이름으로 로드/언로드 된다(Unity 의 additive 로드). 가려진 씬은 이름만 스택에 남고, 다시 맨 위가 되면 새로 로드되어 Start 가 다시 돈다.
/// 전환은 한 번에 하나씩만 진행한다.
/// </summary>
public class BCSceneManager : Ray_Singleton<BCSceneManager>
{
	public enum ACTION
	{
		ACTION_NONE,
		ACTION_PUSH,
		ACTION_POP,
		ACTION_REPLACE,
		ACTION_POPFORNAME,
	}

	public delegate IEnumerator OnNotificationCoroutine();

	public OnNotificationCoroutine onFadeIn;
	public OnNotificationCoroutine onFadeOut;

	public class SceneInfo
	{
		public string name;
		public GameObject scene;
	}

	private List<SceneInfo> mStack = new List<SceneInfo>();
	/// <summary>
	/// Set by Action and cleared in the coroutine; while set, Action returns false and Escape is
	/// ignored.
	/// </summary>
	private bool isAction;

	public bool Action(ACTION action, string sceneName = null, Dictionary<string, object> datas = null)
	{
		if (isAction)
		{
			Debug.Log("BCSceneManager busy : " + action + " " + sceneName);
			return false;
		}

		// Set before the coroutine starts, so a call made during onFadeIn is already refused.
		isAction = true;
		StartCoroutine(ActionCoroutine(action, sceneName, datas));
		return true;
	}

	private IEnumerator ActionCoroutine(ACTION action, string sceneName, Dictionary<string, object> datas)
	{
		if (onFadeIn != null)
			yield return onFadeIn();

		bool changed = true;
		switch (action)
		{
		case ACTION.ACTION_PUSH:
			// A push of a name already anywhere on the stack is ignored rather than stacking a
			// second copy.
			if (mStack.Exists(s => s.name == sceneName))
			{
				changed = false;
				break;
			}
			UnloadCurrent();
			mStack.Add(new SceneInfo { name = sceneName });
			break;

		case ACTION.ACTION_REPLACE:
			UnloadCurrent();
			// On an empty stack, replace simply pushes.
			if (mStack.Count > 0)
				mStack.RemoveAt(mStack.Count - 1);
			mStack.Add(new SceneInfo { name = sceneName });
			break;

		case ACTION.ACTION_POP:
			// 마지막 씬은 빼지 않는다(종료하지 않음)
			if (mStack.Count <= 1)
			{
				changed = false;
				break;
			}
			UnloadCurrent();
			mStack.RemoveAt(mStack.Count - 1);
			break;

		case ACTION.ACTION_POPFORNAME:
			// The Exists check guarantees the loop below stops. For example, with the stack [A, B,
			// C] and a target of A, C is unloaded, C and B are removed, and A is loaded again.
			if (!mStack.Exists(s => s.name == sceneName) || CurrentSceneName() == sceneName)
			{
				changed = false;
				break;
			}
			UnloadCurrent();
			while (CurrentSceneName() != sceneName)
				mStack.RemoveAt(mStack.Count - 1);
			break;
		}

		if (changed)
		{
			SceneInfo current = mStack[mStack.Count - 1];
			SceneManager.LoadScene(current.name, LoadSceneMode.Additive);
			// Only the scene's first root object is kept as the scene object, and its BCScene
			// receives the data.
			current.scene = SceneManager.GetSceneByName(current.name).GetRootGameObjects()[0];
			BCScene scene = current.scene.GetComponent<BCScene>();
			if (scene != null)
				scene.StartWithData(datas);
		}
		else
		{
			Debug.Log("BCSceneManager ignored : " + action + " " + sceneName);
		}

		// Cleared before onFadeOut, so a new Action is accepted while the fade-out still runs.
		isAction = false;

		if (onFadeOut != null)
			yield return onFadeOut();
	}

	private void UnloadCurrent()
	{
		if (mStack.Count == 0)
			return;

		SceneInfo current = mStack[mStack.Count - 1];
		if (current.scene != null)
		{
			BCScene scene = current.scene.GetComponent<BCScene>();
			if (scene != null)
				scene.RemoveLayerAll();
		}
		// The unload is asynchronous; scene is nulled at once, so Show, Owner and UnloadCurrent
		// treat the scene as gone.
		SceneManager.UnloadSceneAsync(current.name);
		current.scene = null;
	}

	// 씬 스크립트의 Update 가 먼저 뒤로 키를 본다(Scene_Main 은 열린 레이어가 있는지로 아이콘 광고와 종료 광고를 가른다)
	private void LateUpdate()
	{
		// During a transition, or with an empty stack, Escape does nothing here.
		if (Input.GetKeyDown(KeyCode.Escape) && !isAction && mStack.Count > 0)
		{
			BCScene scene = CurrentScene().scene.GetComponent<BCScene>();
			if (scene != null)
				scene.BackPressed();
		}
	}

	public SceneInfo CurrentScene()
	{
		return mStack.Count > 0 ? mStack[mStack.Count - 1] : null;
	}

	public string CurrentSceneName()
	{
		return mStack.Count > 0 ? mStack[mStack.Count - 1].name : "";
	}

	public int SceneCount()
	{
		return mStack.Count;
	}
}
