/*
 * Starts the intro music and initializes both ad libraries for a portrait 720x1280 layout. It then
 * runs a timed sequence (1.0 s wait, zoom animation, 1.5 s, intro animation, 4.5 s) and replaces
 * this scene with Scene_Main about 7 s after Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene_Intro : Scene_Base {

	public GameObject Intro_Anim;

	IEnumerator Start() {
		Scene_Base.Instance.PlayBgm("BGM", "ingame_intro");
		SystemLanguage sl = Application.systemLanguage;
		BC21ADLib.Init(BC21ADLib.Domain._7DAY, BC21ADLib.Orientation.portrait, new Vector2(720, 1280),false,false);
		SA.Common.Pattern.Singleton<PelraRaPlugin>.Instance.initAd(PelraRaPlugin.DOMAIN_7DAY, sl);
		PelraRaPlugin.InitAdComplete += initAdComplete;
		yield return new WaitForSeconds(1.0f);
		// 로고 등장
		Animation logoAnim = gameObject.GetComponent<Animation>();
		logoAnim.Play("Intro_Zoom_Anim");
		yield return new WaitForSeconds(1.5f);
		Intro_Anim.SetActive(true);
		Intro_Anim.GetComponent<Animation>().Play("Intro_Anim");
		yield return new WaitForSeconds(4.5f);
		BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_REPLACE, "Scene_Main");
	}


	// Update is called once per frame
	void Update () {
	}

	void initAdComplete( bool flag ){
	}

	void OnDestroy() {
		// Pairs with the subscription in Start, so the static event no longer reaches this object
		// once it is gone.
		PelraRaPlugin.InitAdComplete -= initAdComplete;
	}
}
