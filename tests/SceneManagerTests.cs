/*
 * Tests for BCSceneManager check three things: stack actions reload scenes fresh, a second action
 * during a fade is refused, and Escape closes only the top layer unless that layer refuses. Most
 * steps go through Act, which asks the manager for an action and then advances the headless host a
 * tenth of a second so the transition ends before the asserts. Test_Scene_A stores its start count
 * and its received data in static fields, so they outlive each destroyed copy of the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

/// <summary>Small scenes of the tests' own, loaded by name as the game's scenes are.</summary>
public class Test_Scene_A : BCScene
{
	/// <summary>
	/// Counts every Start across all reloads of the scene, which is why the first test resets it
	/// before use.
	/// </summary>
	public static int Starts;
	/// <summary>
	/// Holds whatever StartWithData last received, and stays null when a scene is loaded without
	/// data.
	/// </summary>
	public static Dictionary<string, object> Data;
	void Start() { Starts++; }
	public override void StartWithData(Dictionary<string, object> datas) { Data = datas; }
}

public class Test_Scene_B : BCScene { }

public class Test_Layer : BCLayer
{
	public int Ended;
	/// <summary>
	/// Counts each call so the test can tell which layer the back key closed.
	/// </summary>
	public override void EndLayer() { Ended++; base.EndLayer(); Destroy(gameObject); }
}

public class SceneManagerTests : GameTest
{
	BCSceneManager Manager { get { return BCSceneManager.Instance; } }

	/// <summary>
	/// Lasts 0.25 s, longer than one Act step, so a transition is still running when the next
	/// action is asked for.
	/// </summary>
	static IEnumerator Fade() { yield return new WaitForSeconds(0.25f); }

	void Act(BCSceneManager.ACTION action, string name = null, Dictionary<string, object> data = null)
	{
		Assert.True(Manager.Action(action, name, data));
		Host.Run(0.1f);
	}

	[Fact]
	public void PushPopReplaceAndPopForNameLoadScenesAfresh()
	{
		Test_Scene_A.Starts = 0;
		var data = new Dictionary<string, object> { { "INGAME_TYPE", "x" } };
		Act(BCSceneManager.ACTION.ACTION_REPLACE, "Test_Scene_A", data);
		Assert.Same(data, Test_Scene_A.Data);
		GameObject first = Manager.CurrentScene().scene;
		Act(BCSceneManager.ACTION.ACTION_PUSH, "Test_Scene_B");
		Assert.Equal(2, Manager.SceneCount());
		// Unity's overloaded == reports a destroyed object as null, so a push must have destroyed
		// the scene below it.
		Assert.True(first == null);
		Act(BCSceneManager.ACTION.ACTION_POP);
		Assert.Equal("Test_Scene_A", Manager.CurrentSceneName());
		// Popping reloads A, so Start runs a second time and Data is null because the pop passes
		// none.
		Assert.Equal(2, Test_Scene_A.Starts);
		Assert.Null(Test_Scene_A.Data);

		Act(BCSceneManager.ACTION.ACTION_PUSH, "Test_Scene_B");
		// Replace swaps only the top scene, B, so the stack still holds two.
		Act(BCSceneManager.ACTION.ACTION_REPLACE, "Scene_Empty");
		Assert.Equal(2, Manager.SceneCount());
		Assert.Equal("Scene_Empty", Manager.CurrentSceneName());
		// Pops down to A and reloads it: one scene left and a third Start.
		Act(BCSceneManager.ACTION.ACTION_POPFORNAME, "Test_Scene_A");
		Assert.Equal(1, Manager.SceneCount());
		Assert.Equal(3, Test_Scene_A.Starts);

		// The test expects a pop with only one scene left to keep that scene.
		Act(BCSceneManager.ACTION.ACTION_POP);
		Assert.Equal(1, Manager.SceneCount());
	}

	[Fact]
	public void ASecondActionDuringATransitionIsRefused()
	{
		Manager.onFadeIn = Fade;
		Assert.True(Manager.Action(BCSceneManager.ACTION.ACTION_PUSH, "Test_Scene_A"));
		// Refused because the fade of the first push is still running, so after 0.5 s only A is on
		// the stack.
		Assert.False(Manager.Action(BCSceneManager.ACTION.ACTION_PUSH, "Test_Scene_B"));
		Host.Run(0.5f);
		Assert.Equal(1, Manager.SceneCount());
	}

	[Fact]
	public void BackKeyClosesOnlyTheTopLayerAndNotOneThatRefusesIt()
	{
		Act(BCSceneManager.ACTION.ACTION_PUSH, "Test_Scene_A");
		Act(BCSceneManager.ACTION.ACTION_PUSH, "Test_Scene_B");
		BCScene scene = Manager.CurrentScene().scene.GetComponent<BCScene>();
		var bottom = new GameObject("bottom").AddComponent<Test_Layer>();
		var top = new GameObject("top").AddComponent<Test_Layer>();
		scene.AddLayer(bottom);
		scene.AddLayer(top);
		top.backKeyEnable = false;

		// The top layer refuses the back key, so both layers remain.
		Host.PressKey(KeyCode.Escape);
		Host.Run(0.1f);
		Assert.Equal(2, scene.LayerCount());

		top.backKeyEnable = true;
		Host.PressKey(KeyCode.Escape);
		Host.Run(0.1f);
		Assert.Equal(1, top.Ended);
		Assert.Equal(0, bottom.Ended);
		Assert.Equal(1, scene.GetLayerCount());

		// The third press closes the bottom layer, and the test expects the fourth, with no layers
		// left, to pop B back to A.
		Host.PressKey(KeyCode.Escape);
		Host.Run(0.1f);
		Host.PressKey(KeyCode.Escape);
		Host.Run(0.1f);
		Assert.Equal(1, bottom.Ended);
		Assert.Equal("Test_Scene_A", Manager.CurrentSceneName());
	}
}
