/*
 * Popup showing the love progress of every boy. StartLayer fades the background in over 0.3 s.
 * When the fade finishes, StartInPopupAnimation plays "Love_Sum_Enable" and
 * SetBoyProgressUISetting starts the tip text after 1 s, then calls SetBoySetting on each entry of
 * BOY_. The boy-room button closes the popup and pushes the boy room scene, and the other buttons
 * just close. Every close ends in EndLayer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System;

public class Popup_LoveCheck : BCLayer
{
    public GameObject mSprite_Bg;
    public GameObject mSprite_In_Bg;

    //상단 팁멘트
    [Header("상단 팁멘트")]
    public TextFx.TextFxNGUI Label_Tip_Ment;

    //남주들
    [Header("남주들 프리팹들")]
    public Item_Boy_Love[] BOY_;

    //-------------------------------------------------------------------------------------------------------------
    // Update is called once per frame
    void Update()
    {
         
    }

    //팝업 셋팅
    public void SetPopup_LoveCheck()
	{
		
	}

    //-------------------------------------------------------------------------------------------------------------
    //시작시 애니메이션
    public override void StartLayer()
    {	
		base.StartLayer();
		StartPopupAnimation();
	}
	//팝업창 시작 애니메이션
	private void StartPopupAnimation()
	{
		AnimationUtil.PopupAlphaIn(mSprite_Bg, new EventDelegate.Callback(StartInPopupAnimation), 0.3f);
	}
	//팝업창 시작 애니메이션
	private void StartInPopupAnimation()
	{
		mSprite_Bg.GetComponent<Animation>().Play("Love_Sum_Enable");

		SetBoyProgressUISetting();
	}
	//틴멘트 애니메이션 시작
	IEnumerator TipMentStart()
	{
		yield return new WaitForSeconds(1f);
		Label_Tip_Ment.AnimationManager.PlayAnimation(0, 0);
	}
	
	//---------------------------------------------------------------------------------------------------------------

	//---------------------------------------------------------------------------------------------------------------
	//남주 UI 설정
	void SetBoyProgressUISetting()
	{
		//팁멘트용
		StartCoroutine(TipMentStart());
		
		//남주 갯수만큼
		for (int a = 0; a < BOY_.Length; a++)
		{
			// Each entry of BOY_ must be assigned; every card starts its own progress coroutine.
			BOY_[a].SetBoySetting();
		}
	}
	//---------------------------------------------------------------------------------------------------------------

    //YES, NO 버튼이동
    public void onClickYesNo(GameObject button)
    {
        //남자방 이동
        if (button.name.Equals("Btn_Go_BoyRoom"))
        {
            Scene_Base.Instance.ISACTION_POPOP_CLEAR = true;
            // The popup is ended and destroyed before the scene push.
            EndLayer();
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Room_Boy", null);
        }
        //메인방 이동
        if (button.name.Equals("Btn_Go_MyRoom"))
        {
            onClose();
        }
    }

    public void onClickClose()
    {
        onClose();
    }

    void onClose()
    {
        EndLayer();
    }

    public override void EndLayer()
    {
        base.EndLayer();
        // Base cleanup runs first, then the popup's GameObject is destroyed, which also stops
        // coroutines started on it.
        Destroy(this.gameObject);
    }
}
