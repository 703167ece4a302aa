/*
 * Profile popup for one of four boys and his two endings. SetPopup_Profile stores the index, hooks
 * SetProfileUI and SetEDBuyBtnSetting to refresh events from the purchase and item popups, and
 * loads the profile XML. It then draws the page and loads each boy's record list for the purchase
 * popup. SetProfileUI fills the labels and sets the locked or open look of the friend and couple
 * ending buttons from the saved normal and happy flags. It also swaps the portrait and highlights
 * the chosen boy's tab. The ending buttons push an ingame replay or open the purchase popup, and
 * EndLayer unhooks the events and destroys the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class Popup_Profile : BCLayer
{
    public GameObject mSprite_Bg;
    public GameObject mSprite_In_Bg;

	//프로필 TItle
	public UILabel Label_Profile_Title;

	//현재 엔딩 세팅
	public GameObject Btn_FridendED;
	public GameObject Btn_CoupleED;
	/// <summary>
	/// Shown only when the normal ending is saved and the happy one is not; SetEDBuyBtnSetting
	/// makes that decision.
	/// </summary>
	public GameObject Btn_Buy_ED;

	//이름
	public UILabel Label_Name;
	//키
	public UILabel Label_Tall;
	//취미
	public UILabel Label_Hobby;
	//특기
	public UILabel Label_Ablilty;
	//좋아하는 것
	public UILabel Label_Like;
	//싫어하는 것
	public UILabel Label_Hate;

	//남주 리스트
	List<xmlItemData>mListProfile;

	//현재 남주 번호
	int mBoy_Index;

	//남주 ON OFF
	public GameObject[] Btn_Boy_On;
	/// <summary>
	/// Parallel to Btn_Boy_On by boy index; SetBoyOnOffUI loops over this array's length, so
	/// Btn_Boy_On needs at least as many entries.
	/// </summary>
	public GameObject[] Btn_Boy_Off;

	//남주 이미지 부분
	public GameObject Object_Character;

	//남주 스프라이트
	public UI2DSprite Sprite_Boy;

	//보이 번호
	public CharcaterManager[] BOY_;

	//보이0 ~ 보이3 리코드 잠시 저장 했다가 엔딩에 넘김
	List<xmlItemData>mListRecord_Boy_0;
	List<xmlItemData>mListRecord_Boy_1;
	List<xmlItemData>mListRecord_Boy_2;
	List<xmlItemData>mListRecord_Boy_3;

	//---------------------------------------------------
	bool isActionBtn;
	//---------------------------------------------------

	Dictionary<string, object> data = new Dictionary<string, object>();

	//---------------------------------------------------------------------------------------
	// Update is called once per frame
	void Update()
    {
         
    }

    //팝업 셋팅
    public void SetPopup_Profile(int boy_index)
	{
		// mBoy_Index is shared with the click handlers and SetEDBuyBtnSetting, which all act on
		// the boy being shown.
		mBoy_Index = boy_index;
		
		// Both handlers are removed in EndLayer; the purchase popup's refresh passes an int boy
		// index straight to SetProfileUI.
		Popup_Buy_Ending.Action_ED_Item_Refrash += SetProfileUI;
		Popup_Get_Item.Action_Refrash += SetEDBuyBtnSetting;
		
		//남주 리스트 선언
		mListProfile = new List<xmlItemData>();
		// The list is indexed by boy index, so the file needs an entry for each boy that can be
		// shown.
		mListProfile = XmlParser.Read<xmlItemData>("Data/Xml/Profile/Profile_Boy");

		// The record lists load after this draw; they are read only when an ending purchase popup
		// opens.
		SetProfileUI(mBoy_Index);
		//보이0 ~ 보이3 리코드 잠시 저장
		mListRecord_Boy_0 = XmlParser.Read<xmlItemData>("Data/Xml/Record/Record_Data_Boy_0");
		mListRecord_Boy_1 = XmlParser.Read<xmlItemData>("Data/Xml/Record/Record_Data_Boy_1");
		mListRecord_Boy_2 = XmlParser.Read<xmlItemData>("Data/Xml/Record/Record_Data_Boy_2");
		mListRecord_Boy_3 = XmlParser.Read<xmlItemData>("Data/Xml/Record/Record_Data_Boy_3");
	}

	List<xmlItemData> returnList(int idx)
	{
		List<xmlItemData> list;
		if (idx == 0)
		{
			list = mListRecord_Boy_0;
		}else if (idx == 1){
			list = mListRecord_Boy_1;
		}else if(idx == 2){
			list = mListRecord_Boy_2;
		}else if(idx == 3){
			list = mListRecord_Boy_3;
		}else
		{
			// Any index outside 0–3 yields null.
			list = null;
		}
		return list;
	}
	//---------------------------------------------------------------
	//빈속 엔딩 세팅
	void SetEDBuyBtnSetting()
	{
		// A saved normal ending without a saved happy ending shows the purchase button; every
		// other combination hides it.
		if (UserInfoManager.instance().getSaveNormalEnding(mBoy_Index))
		{
			if (UserInfoManager.instance().getSaveHappyEnding(mBoy_Index))
			{
				Btn_Buy_ED.SetActive(false);
			}
			else
			{
				Btn_Buy_ED.SetActive(true);
			}
		}
		else
		{
			Btn_Buy_ED.SetActive(false);
		}
	}
	//---------------------------------------------------------------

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
	}
	
	void isActionBtn_()
	{
		isActionBtn = false;
	}

	//엔딩 선택
	public void onClickEnding(GameObject button)
    {
		if (isActionBtn) return;
		isActionBtn = true;
        // One shared 0.5 s guard blocks taps on the ending and boy buttons until isActionBtn_
        // clears it.
        Invoke("isActionBtn_", 0.5f);
        //프랜들리 엔딩
        if (button.name.Equals("Btn_FriendED"))
        {
			//구매했으면 열어줌
			if (UserInfoManager.instance().getSaveNormalEnding(mBoy_Index))
			{
				Debug.LogError(Localization.Get(Strings.BOY_NAME_LOCAL[mBoy_Index]) + " 스토리 다시보기");

				// The replay code is the boy number plus a suffix: index 2 gives "310" here and
				// "309" for the couple ending, and it is sent as "INGAME_TYPE_REPLAY@310".
				string ed_cnt = $"{mBoy_Index + 1}10";

				data["INGAME_TYPE"] = $"INGAME_TYPE_REPLAY@{ed_cnt}";

				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);
			}
			else
			{
				//엔딩을 보시면 다시 보실 수 있습니다.
				PopupManager.Instance.openPopup_Toast(Localization.Get("TOAST_LABEL_10"));
			}
        }
		
		//커플 엔딩
        if (button.name.Equals("Btn_CoupleED"))
        {
			//해피엔딩까지 오픈된 상태
			if (UserInfoManager.instance().getSaveNormalEnding(mBoy_Index))
			{
				//해피엔딩 오픈 됐으면
				if (UserInfoManager.instance().getSaveHappyEnding(mBoy_Index))
				{
					Debug.LogError(Localization.Get(Strings.BOY_NAME_LOCAL[mBoy_Index]) + "해피엔딩 스토리 다시보기");

					string ed_cnt = $"{mBoy_Index + 1}09";

					data["INGAME_TYPE"] = $"INGAME_TYPE_REPLAY@{ed_cnt}";

					BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);
				}
				else
				{
					//엔딩 구매 팝업 오픈
					PopupManager.Instance.openPopup_Buy_Ending(mBoy_Index, returnList(mBoy_Index));
				}
			}
			else
			{
				//프랜들리 엔딩을 보려제 주시기 바랍니다.
				PopupManager.Instance.openPopup_Toast(Localization.Get("TOAST_LABEL_12"));
			}
        }
		
		//잠긴 엔딩 구매하기 선택
		if (button.name.Equals("Btn_Buy_CoupleEnding"))
		{
			// This button opens the purchase popup without checking the ending flags.
			PopupManager.Instance.openPopup_Buy_Ending(mBoy_Index, returnList(mBoy_Index));
		}
    }
    //----------------------------------------------------------------------------

    //남주 선택
    public void onClickBoy(GameObject button)
    {
		// The guard is checked before the index is parsed from the parent's name; the characters
		// after the first four must give 0–3.
		if (isActionBtn) return;
         //0 ~ 3
		mBoy_Index = int.Parse(button.transform.parent.name.Substring(4));
		isActionBtn = true;
        Invoke("isActionBtn_", 0.5f);
		//선택된 프로필 셋팅
		SetProfileUI(mBoy_Index);
    }
	
    //프로필 셋팅
    void SetProfileUI(int boy_index)
    {
		//남주 이름 - Profile
		Label_Profile_Title.text = string.Format("- {0} Profile -", Localization.Get(Strings.BOY_NAME_LOCAL[boy_index]));

		//이름
		Label_Name.text = mListProfile[boy_index].profile_name;
		//키
		Label_Tall.text = mListProfile[boy_index].profile_tall;
		//취미
		Label_Hobby.text = mListProfile[boy_index].profile_hobby;
		//특기
		Label_Ablilty.text = mListProfile[boy_index].profile_ablilty;
		//좋아하는 것
		Label_Like.text = mListProfile[boy_index].profile_like;
		//싫어하는 것
		Label_Hate.text = mListProfile[boy_index].profile_hate;

		// Both ending buttons need children named "Lock" and "On" that hold UI2DSprite components.
		UI2DSprite Sprite_On, Sprite_On_On;
		UI2DSprite Sprite_Off, Sprite_Off_On;
		//ED Lock
		Sprite_On = Btn_FridendED.transform.Find("Lock").GetComponent<UI2DSprite>();
		Sprite_On_On = Btn_FridendED.transform.Find("On").GetComponent<UI2DSprite>();
		//ED Lock
		Sprite_Off = Btn_CoupleED.transform.Find("Lock").GetComponent<UI2DSprite>();
		Sprite_Off_On = Btn_CoupleED.transform.Find("On").GetComponent<UI2DSprite>();

		//프랜들리 엔딩 잠금
		if (!UserInfoManager.instance().getSaveNormalEnding(boy_index))
		{
			// The locked and open states load the same two sprites; only the active child differs.
			Btn_FridendED.transform.Find("Lock").gameObject.SetActive(true);
			Btn_FridendED.transform.Find("On").gameObject.SetActive(false);
			Sprite_On.sprite2D = Resources.Load<Sprite>($"Images/11_Profile/ending_p11_boy{boy_index+1}_01");
			Sprite_On_On.sprite2D = Resources.Load<Sprite>($"Images/11_Profile/ending_p11_boy{boy_index+1}_02");
		}

		//프랜들리 엔딩 오픈
		if (UserInfoManager.instance().getSaveNormalEnding(boy_index))
		{	
			Btn_FridendED.transform.Find("Lock").gameObject.SetActive(false);
			Btn_FridendED.transform.Find("On").gameObject.SetActive(true);
			Sprite_On.sprite2D = Resources.Load<Sprite>($"Images/11_Profile/ending_p11_boy{boy_index+1}_01");
			Sprite_On_On.sprite2D = Resources.Load<Sprite>($"Images/11_Profile/ending_p11_boy{boy_index+1}_02");
		}

		//커플엔딩 잠금
		if (!UserInfoManager.instance().getSaveHappyEnding(boy_index))
		{
			Btn_CoupleED.transform.Find("Lock").gameObject.SetActive(true);
			Btn_CoupleED.transform.Find("On").gameObject.SetActive(false);
			Sprite_Off.sprite2D = Resources.Load<Sprite>($"Images/11_Profile/ending_p11_boy{boy_index+1}_03");
			Sprite_Off_On.sprite2D = Resources.Load<Sprite>($"Images/11_Profile/ending_p11_boy{boy_index+1}_04");

			//200
			Btn_Buy_ED.transform.Find("Label_Price").GetComponent<UILabel>().text = string.Format("{0:N0}", Integers.PRICE_ENDING);
		}

		//커플 엔딩 오픈
		if (UserInfoManager.instance().getSaveHappyEnding(boy_index))
		{
			Btn_CoupleED.transform.Find("Lock").gameObject.SetActive(false);
			Btn_CoupleED.transform.Find("On").gameObject.SetActive(true);
			Sprite_Off.sprite2D = Resources.Load<Sprite>($"Images/11_Profile/ending_p11_boy{boy_index+1}_03");
			Sprite_Off_On.sprite2D = Resources.Load<Sprite>($"Images/11_Profile/ending_p11_boy{boy_index+1}_04");
			// SetEDBuyBtnSetting at the end sets this button again from the saved flags.
			Btn_Buy_ED.SetActive(false);
		}

		//남주 캐릭터 로드
		if (Object_Character.transform.childCount != 0)
		{
			// Removes one earlier child of Object_Character if there is one; Destroy takes effect
			// at the end of the frame.
			Destroy(Object_Character.transform.GetChild(0).gameObject);
		}
		// Index 0 loads character_p11_01.
		Sprite_Boy.sprite2D = Resources.Load<Sprite>($"Images/Character/Profile/character_p11_0{boy_index+1}");

		//남주 방별 온 오프 UI 설정
		SetBoyOnOffUI(boy_index);

		// Runs last, so the purchase button matches both saved flags whatever the branches above
		// did.
		SetEDBuyBtnSetting();
    }
	//남주 방별 온 오프 UI 설정
	void SetBoyOnOffUI(int boy_index)
	{
		for (int a = 0; a < Btn_Boy_Off.Length; a++)
		{
			// The chosen boy's tab is turned on and every other tab off.
			if (boy_index == a)
			{
				Btn_Boy_On[boy_index].SetActive(true);
				Btn_Boy_Off[boy_index].SetActive(false);
			}
			else
			{
				Btn_Boy_On[a].SetActive(false);
				Btn_Boy_Off[a].SetActive(true);
			}
		}
	}
	//-------------------------------------------------------------------------------------------
	//닫기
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
		// Removing the handlers added in SetPopup_Profile keeps the events from calling into the
		// destroyed popup.
		Popup_Buy_Ending.Action_ED_Item_Refrash -= SetProfileUI;
		Popup_Get_Item.Action_Refrash -= SetEDBuyBtnSetting;
        Destroy(this.gameObject);
    }
}
