/*
 * Shows a heart with the points a choice added, then fades itself out and raises Action_Choice_End
 * so the choice panel can close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hart_Panel : BCLayer
{
	public static event Action Action_Choice_End;

	//백그라운드
	public GameObject Sprite_Bg;
	public GameObject Object_Heart_Ch;
	public GameObject Object_Heart_Sum;
	public UILabel Label_Point;
	public UILabel Label_Point_1;

	public void SetHart_Panel(int ch_index, int plus_pont)
	{
		int story_index = UserInfoManager.instance().getSaveStoryIndex();

		// Sum mode uses the sum heart and the second label, otherwise the character heart; a
		// character index of 0 selects img_love_p7_01.
		if(UserInfoManager.instance().getSaveSum_Quter() == true) {
			Object_Heart_Ch.SetActive(false);
			Object_Heart_Sum.SetActive(true);
			Object_Heart_Sum.GetComponent<UISprite>().spriteName = string.Format("img_love_p7_0{0}", ch_index + 1);
			Label_Point_1.text = string.Format("{0}", plus_pont);
			Object_Heart_Sum.GetComponent<UISprite>().MakePixelPerfect();
		} else {
			Object_Heart_Ch.SetActive(true);
			Object_Heart_Ch.GetComponent<UISprite>().spriteName = string.Format("img_love_p7_0{0}", ch_index + 1);
			Object_Heart_Sum.SetActive(false);
			Label_Point.text = string.Format("{0}", plus_pont);
		}

		Scene_Base.Instance.PlayBgm("SFX", "ingame_sfx01");
		StartCoroutine(EndChoice());
	}

	public override void StartLayer()
	{
		base.StartLayer();
		StartAnimation();
	}

	private void StartAnimation()
	{
		Sprite_Bg.SetActive(true);
		StartCoroutine(EndChoice());
	}

	IEnumerator EndChoice() 
	{
		// The heart stays for two seconds and fades over 0.3 seconds, then EndLayer raises
		// Action_Choice_End.
		yield return new WaitForSeconds (2f);

		AnimationUtil.PopupAlphaOut(gameObject, EndLayer, 0.3f);
	}

	public override void EndLayer()
	{
		base.EndLayer();

		if(Action_Choice_End != null)
			Action_Choice_End();

		Destroy(gameObject);
	}
}
