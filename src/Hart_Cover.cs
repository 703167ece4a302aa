/*
 * Plays a randomly chosen heart animation and destroys the object 2.5 seconds later. The pair of
 * clips it chooses from depends on whether the current scene is Scene_Ingame.
 */
using UnityEngine;
using System.Collections;

public class Hart_Cover : MonoBehaviour {

	public GameObject Prefab_Hart;

	void Start () {
	
	}

	public void SetHartAnimation() {
		gameObject.SetActive(true);

		// The integer overload excludes the maximum, so this gives only 0 or 1.
		int hart_num = Random.RandomRange(0, 2);

		string localName = string.Empty;
		if(BCSceneManager.Instance.CurrentSceneName().Equals("Scene_Ingame")) {
			if(hart_num == 0) {
				localName = "Hart_CoverAnim";
			} else {
				localName = "Hart_CoverAnim_1";
			}
		} else {
			if(hart_num == 0) {
				localName = "Hart_Twiste_1";
			} else {
				localName = "Hart_Twiste_2";
			}
		}

		// The Animation component must hold a clip with this name for Play to work.
		gameObject.name = localName;

		Animation ani = gameObject.GetComponent<Animation>();
		ani.Play(localName);
		StartCoroutine(DestroyGameObject());
	}

	private IEnumerator DestroyGameObject() {
		yield return new WaitForSeconds(2.5f);
		Destroy(gameObject);
	}

	void Update () {
	
	}
}
