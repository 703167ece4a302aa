using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; // Required when using UI elements.

public class Scene_Splash : Scene_Base {

    IEnumerator Start()
    {
        // The splash stays for five seconds, then replaces itself with Scene_Intro.
        yield return new WaitForSeconds(5.0f);
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "Scene_Intro", null);
    }

        // Update is called once per frame
	void Update () {
	
	}
}
