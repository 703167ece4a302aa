using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System;

/// <summary>
/// Romance gauge for one lead, summing heroine items, that lead's items and choice points.
/// </summary>
public class Popup_SumCheck : BCLayer
{
	List<xmlItemData>mListBoyMent;

    public GameObject mSprite_Bg;
    public GameObject mSprite_In_Bg;

	//상단 팁멘트
    [Header("상단 팁멘트")]
	public TextFx.TextFxNGUI Label_Tip_Ment;

	//상단 속마음
	[Header("OOO 속마음")]
	public UILabel Label_Name_Top;
	//OOO 프로필
	[Header("OOO 프로필")]
	public UI2DSprite Sprite_Boy_Img;
	public UILabel Label_Name_Photo;

	//로맨스 게이지
	[Header("프로그래스바")]
	public GameObject Object_Progress;
	//합계 okok
	public GameObject Object_Sum_On;
	public GameObject Object_Sum_Off;

	//하단 토크박스 멘트
	[Header("하단 토크박스")]
	public TextFx.TextFxNGUI Label_Talk_Ment;

	//게이지 플러스 포인트
	private float boy_plus_popint;

	//자동 로맨스 포인트
	private float mBoy_Total_Point;
	//멘트
	private string mBoy_Ment;

	//멘트 번호
	private int mSum_Ment_Index;

	//멘트 합쳐주기
	string[] sum_ment = new string[4];

	//---------------------------------------------------------------------------------------
	// Update is called once per frame
	void Update()
    {
         
    }

    //팝업 셋팅
    public void SetPopup_SumCheck(int boy_index)
	{
		//멘트
		if (null == mListBoyMent)
		{
			//xml 리스트로 모두 불러오기
			mListBoyMent = new List<xmlItemData>();
			// The ment list is loaded once and reused on later setup calls.
			mListBoyMent = XmlParser.Read<xmlItemData>("Data/Xml/Sum_Ment/Sum_Ment");
		}

		//폴라로이드와 보이 이름
		Label_Name_Top.text = string.Format(Localization.Get("POPUP_TITLE_6"), Localization.Get(Strings.BOY_NAME_LOCAL[boy_index]));
		//폴라로이드 이름
		Label_Name_Photo.text = Localization.Get(Strings.BOY_NAME_LOCAL[boy_index]);
		//폴라로이드 사진
		Sprite_Boy_Img.sprite2D = Resources.Load<Sprite>($"Images/0_default/Polaroid/photo_02_0{boy_index + 1}");

		//초기값
		//----------------------------------------------------------------
		//히로인 저장된 좋아요 갯수 0 ~ 3 
		int heroine_item = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_hero", -1);

		//캐릭터 저장된 좋아요 갯수
		int character_item = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", boy_index);

		//남주 호감도
		int sum_choice = UserInfoManager.instance().getSaveLovePoint_Sum(boy_index);

		//남주 합계
		int sum_point = heroine_item + character_item + sum_choice;
		//----------------------------------------------------------------

		float sum_boy_point;
    	//최대치 설정
		if (sum_point >= Integers.LOVE_MAX_SUM[boy_index])
		{
			// Clamping makes the ratio exactly 1.0 at or above the maximum, which both lights the
			// gauge and picks sum_ment_3.
			sum_boy_point = Integers.LOVE_MAX_SUM_F[boy_index];

			//로맨스 게이지바 빔 오픈
			Object_Sum_On.SetActive(true);
			Object_Sum_Off.SetActive(false);
		}
		else
		{
			sum_boy_point = sum_point * 1.0f;

			//로맨스 게이지바 빔 클로즈
			Object_Sum_On.SetActive(false);
			Object_Sum_Off.SetActive(true);
		}

		// Example: sum 45 of a max 100 gives 0.45, which selects sum_ment_1 (above 0.3, not above
		// 0.6); exactly 0.6 still selects sum_ment_1.
		mBoy_Total_Point = sum_boy_point / Integers.LOVE_MAX_SUM_F[boy_index];

		//멘트
		if (mBoy_Total_Point >= 1.0f)
		{
			//결과에 따른 멘트
			mBoy_Ment = mListBoyMent[boy_index].sum_ment_3;
		}
		else if (mBoy_Total_Point > 0.6f)
		{
			//결과에 따른 멘트
			mBoy_Ment = mListBoyMent[boy_index].sum_ment_2;
		}
		else if (mBoy_Total_Point > 0.3f)
		{
			//결과에 따른 멘트
			mBoy_Ment = mListBoyMent[boy_index].sum_ment_1;
		}
		else
		{
			//결과에 따른 멘트
			mBoy_Ment = mListBoyMent[boy_index].sum_ment_0;
		}
		//------------------------------------------------------------------
		//대화창 멘트 셋팅
		Label_Talk_Ment.SetText(mBoy_Ment.Replace("##@@@", UserInfoManager.instance().getSaveUserFullName()).Replace("@@@", UserInfoManager.instance().getSaveNameSecund()));
		//------------------------------------------------------------------

		Debug.Log("girl_item : " + heroine_item + "/ boy_item : " + character_item + "/ choice_sum : " + sum_choice);
		// The gauge starts one second after the fade-in via NextProcess, using the ratio computed
		// in SetPopup_SumCheck, so setup must run before StartLayer.
		Debug.Log("mBoy_Sum_Point : " + sum_boy_point + " // Integers.LOVE_MAX_SUM[boy_index] : " + Integers.LOVE_MAX_SUM[boy_index] + "// mBoy_Total_Point : " + mBoy_Total_Point);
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
		StartCoroutine(NextProcess());
	}

	IEnumerator NextProcess()
	{
		yield return new WaitForSeconds(1f);
		Label_Tip_Ment.AnimationManager.PlayAnimation(0, 0);
		Label_Talk_Ment.AnimationManager.PlayAnimation(0, 0);
		SetBoyProgressSeting(mBoy_Total_Point);
	}
	//점점 적용되는거 셋팅
	void SetBoyProgressSeting(float boy_total_point)
	{
		StartCoroutine(ProgressCoroutine(boy_total_point));
	}

	//보이의 최대치를 설정하면
	IEnumerator ProgressCoroutine(float boy_total_point)
    {
		// Unlike the affection card, the value is not snapped to the target, so the bar can stop
		// up to 0.01 past it.
		if (boy_plus_popint >= boy_total_point)
		{
			//더이상 증가 하지않게
			StopCoroutine(ProgressCoroutine(boy_total_point));
		}
		else
		{
			//잠시 기다렸다가
			yield return new WaitForSeconds(0.02f);
			
			boy_plus_popint += 0.01f;

			Object_Progress.GetComponent<UIProgressBar>().value = boy_plus_popint;
			//계속 증가
			StartCoroutine(ProgressCoroutine(boy_total_point));
		}
    }
    
    //YES, NO 버튼이동
    public void onClickYesNo(GameObject button)
    {
        //남자방
        if (button.name.Equals("Btn_Go_BoyRoom"))
        {
            // Same order as the affection popup: flag, close, then push the room scene.
            Scene_Base.Instance.ISACTION_POPOP_CLEAR = true;
            EndLayer();
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Room_Boy", null);
        }
        //메인방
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
        // Destroyed on close, so coroutines on this object stop with it.
        Destroy(this.gameObject);
    }
}
