/*
 * A popup for earning gems through one-time share events, rewarded videos, offerwalls, in-app
 * products and packages. SetPopup_Gem_Event must run after the popup is created: it subscribes the
 * reward handlers, fills the labels and picks the starting tab, and EndLayer removes those
 * subscriptions again before it destroys the object. The share buttons store an index and a
 * pending flag, and OnApplicationPause grants those rewards when the app resumes; share 0 is
 * rewarded through the post-success events instead. Rewarded videos are capped per day, and
 * onHttpRequest resets the count from the server date. ISACTION_MOVE_OFFERWALL records whether the
 * player did anything, and EndLayer uses it to choose what happens after closing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Split_Unicode;

using BecomeSDK;

public class Popup_Gold_Event : BCLayer 
{

	/// <summary>
	/// Faded in over 0.3 seconds by StartPopupAnimation.
	/// </summary>
	public GameObject mSprite_Bg;

	public GameObject mSprite_In_Bg;

	[Header("무료이벤트 오브젝트")]
	public GameObject[] 			Btn_Share;
	/// <summary>
	/// Entry 0 shows SHARE_SNS_EVENT and every later entry shows SHARE_SNS_EVENT_2. The fill loop
	/// indexes Btn_Share with the same i, so Btn_Share must be at least this long.
	/// </summary>
	public UILabel[] 				Label_Price_Share;

	[Header("동영상광고 덕상점 카운트")]
	public UILabel					Label_Video_Event_0;
	public UILabel					Label_Video_Event_1;
	/// <summary>
	/// Shows the saved video count for the current day. It is refreshed after each video reward.
	/// </summary>
	public UILabel					Label_Video_Cnt;

	[Header("광고삭제 텍스트 오브젝트")]
	public GameObject				Object_Video_Offerwall;
	public GameObject				Object_Offerwall;
	public GameObject[]				Label_Ad_Del;
	bool	isActionEventBtn = false;
	/// <summary>
	/// Guards against repeated taps while a video ad is starting.
	/// </summary>
	bool	isActionVideo    = false;
	/// <summary>
	/// The number after "Btn_Share_" in the last clicked share button, for example 3 for
	/// "Btn_Share_3". Every deferred share reward is granted for this index.
	/// </summary>
	int 	mShareIndex;

	int 	mToggleIndex;
	[Header("토글 오브젝트")]
	public GameObject	Btn_Event_Off;

	[Header("토글 인앱")]
	public GameObject	Btn_Inapp_Off;


	[Header("토글 프리미엄")]
	public GameObject 	Object_Primium;
	public GameObject	Btn_Primium_Off;
	public GameObject[]	Object_Package;

	// 패키지 정보
	private List<xmlItemData>		mListPackageData;
	private List<xmlItemData>		mListInappData;


	[Header("패키지")]
	public GameObject	Btn_Package_0;
	public GameObject	Btn_Package_1;
	public GameObject 	Sprite_Ad_Free_0;
	public GameObject 	Label_Ad_Free_0;
	public GameObject 	Sprite_Ad_Free_1;
	public GameObject 	Label_Ad_Free_1;
	public GameObject 	Sprite_ToDay_Check;

	public static Action	ActionPackageDiable;
	/// <summary>
	/// Raised by EndLayer only when the player interacted with the popup.
	/// </summary>
	public static event Action ActionIconAD_Enable;

	/// <summary>
	/// Raised on every EndLayer if it has subscribers.
	/// </summary>
	public static Action	Action_Room_Girl_Packgage;
	public static Action	Action_Room_Boy_Packgage;

	void Update () 
	{
		
	}
	
	/// <summary>
	/// The server time string from the last successful reply, compared with the saved day.
	/// </summary>
	string			toDayDate = string.Empty;

	/// <summary>
	/// Each enable adds one subscription per event, and the matching OnDisable removes it.
	/// </summary>
	void OnEnable()
	{
		Day7FacebookAPI.Instance.OnReward += 				Day7FacebookAPIOnReward;
		Scene_Base.Action_Package_UI += 					ActionPackageBuyBtnUI;
	}
	
	void OnDisable()
	{
		Day7FacebookAPI.Instance.OnReward -= 				Day7FacebookAPIOnReward;
		Scene_Base.Action_Package_UI -= 					ActionPackageBuyBtnUI;
	}

	// 이벤트 프로모션 등록
	public void SetPopup_Gem_Event(int toggleIndex)
	{
		Ray_SNSManager.ActionSNS_Twitter_Reward += 							ActionTwitterReward;
		Ray_Singleton<Ray_SNSManager>.Instance.OnTwitterPostSuccess +=    	ActionTwitterReward;
		Ray_Singleton<Day7VideoManager>.Instance.OnVideoReward += 		 	videoReward;
		
		// Removed again in onHttpRequest after the first reply without an error, or in EndLayer, so
		// only one server reply resets the daily video count per popup opening.
		WWWManager.Instance.OnHttpRequest += 	onHttpRequest;
		
		mToggleIndex = toggleIndex;

		// The same ownership check as SetPackageUI, so an owned package never shows its buy
		// button.
		if(UserInfoManager.instance().getSaveItem("sideeffectboy_pck_5500"))
		{
			Btn_Package_1.SetActive(false);
		}
		if(UserInfoManager.instance().getSaveItem("sideeffectboy_pck_7700"))
		{
			Btn_Package_0.SetActive(false);
		}

		for(int i = 0; i< Label_Price_Share.Length; i++)
		{
			if(i == 0)
			{
				Label_Price_Share[i].text = string.Format("{0}", Integers.SHARE_SNS_EVENT.ToString());
			}
			else
			{
				Label_Price_Share[i].text = string.Format("{0}", Integers.SHARE_SNS_EVENT_2.ToString());
			}

			// 이벤트 완료전
			if(!UserInfoManager.instance().getSaveEvent(string.Format("Share_{0}", i)))
			{
				Btn_Share[i].SetActive(true);
			}
			// 이벤트 완료
			else
			{
				Btn_Share[i].SetActive(false);
			}
		}

		Label_Video_Event_0.text = string.Format(Localization.Get("POPUP_LABEL_52"), Integers.SHARE_SNS_VIDEO);
		Label_Video_Event_1.text = string.Format(Localization.Get("POPUP_LABEL_54"), Integers.SHARE_SNS_VIDEO_BONUS);

		Label_Video_Cnt.text     = string.Format(Localization.Get("POPUP_LABEL_53"), UserInfoManager.instance().getSaveVideoCnt());

		// SetTogglePanel runs before the other refreshes; with index 2 it also runs SetPackageUI
		// itself.
		SetTogglePanel(mToggleIndex);
		SetSNSUI();
		SetPackageUI();
		PackageTodayCheck();
	}

	/// <summary>
	/// Index 0 starts on the in-app tab, index 1 on the event tab and index 2 on the premium tab.
	/// Any other value changes nothing, and startsActive only sets each toggle's initial state.
	/// </summary>
	void SetTogglePanel(int toggleIndex)
	{
		if(toggleIndex == 0)
		{
			Btn_Event_Off.GetComponent<UIToggle>().startsActive 	= false;
			Btn_Inapp_Off.GetComponent<UIToggle>().startsActive 	= true;
			Btn_Primium_Off.GetComponent<UIToggle>().startsActive 	= false;

			Object_Video_Offerwall.SetActive(true);
		}
		else if(toggleIndex == 1)
		{
			Btn_Event_Off.GetComponent<UIToggle>().startsActive 	= true;
			Btn_Inapp_Off.GetComponent<UIToggle>().startsActive 	= false;
			Btn_Primium_Off.GetComponent<UIToggle>().startsActive 	= false;

			Object_Video_Offerwall.SetActive(true);
		}
		else if(toggleIndex == 2)
		{
			Btn_Event_Off.GetComponent<UIToggle>().startsActive 	= false;
			Btn_Inapp_Off.GetComponent<UIToggle>().startsActive 	= false;
			Btn_Primium_Off.GetComponent<UIToggle>().startsActive 	= true;

			Object_Video_Offerwall.SetActive(false);

			SetPackageUI();
		}
	}

	/// <summary>
	/// Only ever hides buttons and never shows them again, so buying a package keeps its button
	/// hidden.
	/// </summary>
	void SetPackageUI() 
	{
		if(UserInfoManager.instance().getSaveItem("sideeffectboy_pck_5500"))
		{
			Btn_Package_1.SetActive(false);
		}
		if(UserInfoManager.instance().getSaveItem("sideeffectboy_pck_7700"))
		{
			Btn_Package_0.SetActive(false);
		}
	}

	public override void StartLayer()
	{
		base.StartLayer();

		StartPopupAnimation();
	}

	void StartPopupAnimation()
	{
		AnimationUtil.PopupAlphaIn(mSprite_Bg, StartInPopupAnimation, 0.3f);
	}
	
	void StartInPopupAnimation()
	{
	}

	public void onClickClose () 
	{
		onClose();
	}
		
	void onClose()
	{
		EndLayer();
	}

	/*	************************************************************
	 * onClickToggle
	 */
	public void onClickToggle(GameObject button)
	{
		// 원스토어 프로모션 작업
		if(button.name.Equals("Btn_Pri_Off")) 
		{
			Object_Video_Offerwall.SetActive(false);
		}
		// 인앱 보석 구매
		else if(button.name.Equals("Btn_Gem_Off"))
		{
			Object_Video_Offerwall.SetActive(true);
		}
		// 무료 보석 받기
		else if(button.name.Equals("Btn_Event_Off"))
		{
			Object_Video_Offerwall.SetActive(true);
		}
	}

	// 오퍼월
	bool ISACTION_MOVE_OFFERWALL = false;

	public void onClickFree(GameObject button)
	{
		if(button.name.Equals("Btn_Back")) 
		{
			onClose();
		}

		// 어드런린 오퍼월 호출
		if(button.name.Equals("Offerwall_1")) 
		{
			BecomeOfferwallAds.Instance.ShowOfferwall1();
		}

		// 탭조이 오퍼월 호출
		if(button.name.Equals("Offerwall_2")) 
		{
			BecomeOfferwallAds.Instance.ShowOfferwall2();
		}

		// 펑야 오퍼월 호출
		if(button.name.Equals("Offerwall_3")) 
		{
			BecomeOfferwallAds.Instance.ShowOfferwall3();
		}

		// 업랩 오퍼월 호출
		if(button.name.Equals("Offerwall_4")) 
		{
			BecomeOfferwallAds.Instance.ShowOfferwall4();
		}

		// Set after any free-panel click; the back button has closed the popup before this, so like
		// onClickClose it still opens the move-to-offerwall popup when nothing else was done.
		ISACTION_MOVE_OFFERWALL = true;
	}

	bool isActionReward = false;

	/*	************************************************************
	 * onClickInapp
	 */
	int	text;

	// 인앱 활성화
	bool isActionInappBtn = false;

	/// <summary>
	/// The product id is chosen by the button name. A name that matches no product still sets the
	/// block flag and buys nothing.
	/// </summary>
	public void onClickInapp(GameObject button)
	{
		if(!isActionInappBtn)
		{
			isActionInappBtn = true;
			if(button.name.Equals("Inapp_0")) 
			{
				BecomeInappManager.Instance.InappPurchase("sideeffectboy_3300");
				Debug.Log("Inapp_0");
			}
			if(button.name.Equals("Inapp_1")) 
			{
				BecomeInappManager.Instance.InappPurchase("sideeffectboy_5500");
				Debug.Log("Inapp_1");
			}
			if(button.name.Equals("Inapp_2")) 
			{
				BecomeInappManager.Instance.InappPurchase("sideeffectboy_9900");
				Debug.Log("Inapp_2");
			}
			if(button.name.Equals("Inapp_3")) 
			{
				BecomeInappManager.Instance.InappPurchase("sideeffectboy_16500");
				Debug.Log("Inapp_3");
			}
			if(button.name.Equals("Package_1"))
			{
				BecomeInappManager.Instance.InappPurchase("sideeffectboy_pck_5500");
				Debug.Log("INAPP_PRIMINUM_1");
			}
			if(button.name.Equals("Package_0"))
			{
				BecomeInappManager.Instance.InappPurchase("sideeffectboy_pck_7700");
				Debug.Log("INAPP_PRIMINUM_2");
			}
		}

		// Scheduled on every click, including blocked ones. The method is looked up by its name
		// string, so renaming isActionInappBtn_ silently stops the reset.
		Invoke("isActionInappBtn_" , 0.5f);

		ISACTION_MOVE_OFFERWALL = true;
	}

	public void onClickEventVideo()
	{
		// 동영상 시청 횟수 제한
		if(UserInfoManager.instance().getSaveVideoCnt() >= Integers.VIDEO_CNT)
		{
			Ray_Singleton<PopupManager>.Instance.openPopup_Toast(Localization.Get("TOAST_LABEL_3"));
			return;
		}

		// Blocks repeated taps until the video's reward or isActionVideo_, 0.5 seconds later, clears
		// the flag.
		if(!isActionVideo) 
		{
			isActionVideo = true;
			Ray_Singleton<Day7VideoManager>.Instance.ShowVideoAd();
			Invoke("isActionVideo_" , 0.5f);
		}
		Debug.Log("onClickEventVideo : " + isActionVideo);
		ISACTION_MOVE_OFFERWALL = true;
	}
	private void isActionVideo_()
	{
		isActionVideo = false;
	}
	private void isActionInappBtn_()
	{
		isActionInappBtn = false;
	}

	/// <summary>
	/// Runs through Scene_Base.Action_Package_UI while the popup is enabled, so a package bought
	/// elsewhere hides its button straight away.
	/// </summary>
	public void ActionPackageBuyBtnUI()
	{
		if(UserInfoManager.instance().getSaveItem("sideeffectboy_pck_5500"))
		{
			Btn_Package_1.SetActive(false);
		}
		if(UserInfoManager.instance().getSaveItem("sideeffectboy_pck_7700"))
		{
			Btn_Package_0.SetActive(false);
		}
	}

	// 이벤트 무료 보석지급
	public void onClickShare(GameObject button)
	{
		isActionEventBtn = true;
		// int.Parse throws if the text after the prefix is not a number, so share buttons must
		// keep the name pattern "Btn_Share_N".
		mShareIndex = int.Parse(button.name.Substring("Btn_Share_".Length));

		if(button.name.Equals("Btn_Share_0")) 
		{
			// When isActionReward is set, the click only refreshes the buttons and posts nothing.
			if(isActionReward) SetSNSUI();
			else if(!UserInfoManager.instance().getSaveEvent("Share_0"))
			{
				Sprite shareImage = Resources.Load<Sprite>("Images/Share/share_00");
				string ment = string.Format("{0} {1}", Strings.TWITTER_MENT, Strings.TWITTER_HASH);
				Debug.LogError("SNS MENT  : " + ment);
				Ray_Singleton<Ray_SNSManager>.Instance.TwitterSendImage(ment, shareImage);
			}
		}

		// 트위터
		else if(button.name.Equals("Btn_Share_1")) 
		{
			isSendTwitterFlower = true;
			Application.OpenURL("https://twitter.example/studio");
		}

		// 카카오톡 아이디
		else if(button.name.Equals("Btn_Share_2")) 
		{
			isSendYellowID = true;
			Application.OpenURL("http://plus.kakao.example/home/@studio");
		}
		// 페이스북 좋아요
		else if(button.name.Equals("Btn_Share_3")) 
		{
			isSencdFacebookLike = true;
			Application.OpenURL("https://www.facebook.example/studio/");
		}
		// 카카오스토리
		else if(button.name.Equals("Btn_Share_4")) 
		{
			isSendKakaoStory = true;
			Application.OpenURL("https://story.kakao.example/ch/studio");
		}
		ISACTION_MOVE_OFFERWALL = true;
	}
	/// <summary>
	/// Pays at most once per index, because the saved "Share_n" flag is checked first. It always
	/// adds SHARE_SNS_EVENT_2, the amount the labels show for entries above 0.
	/// </summary>
	private void			SNSReward(int index)
	{

		// 이벤트 완료전
		if(!UserInfoManager.instance().getSaveEvent(string.Format("Share_{0}", index)))
		{
			// The flag is saved before the gems are added, so any later call for the same index
			// grants nothing.
			UserInfoManager.instance().setSaveEvent(string.Format("Share_{0}", index), true);
			
			UserInfoManager.instance().setAddGem(Integers.SHARE_SNS_EVENT_2);
			
			Scene_Base.Instance.PlayBgm("SFX", "ingame_sfx01");
			
			Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_GOLD", string.Empty, Integers.SHARE_SNS_EVENT_2.ToString());
			
			SetSNSUI();
			
			Scene_Base.refresh();
		}
	}

	/// <summary>
	/// Loops over a fixed five indices, independent of the array lengths.
	/// </summary>
	private void			SetSNSUI()
	{
		for(int i = 0; i < 5; i++)
		{
			// 이벤트 완료전
			if(!UserInfoManager.instance().getSaveEvent(string.Format("Share_{0}", i)))
			{
				Btn_Share[i].SetActive(true);
			}
			// 이벤트 완료
			else
			{
				Btn_Share[i].SetActive(false);
			}
		}
	}
	

	private void			ActionTwitterReward()
	{
		ActionTwitterReward(string.Empty);
	}

	/// <summary>
	/// Grants share 0 only once, with SHARE_SNS_EVENT gems. Once share 0 is done it only refreshes
	/// the buttons. The string argument is ignored.
	/// </summary>
	private void			ActionTwitterReward(string aaa = "")
	{
		
		// 이벤트 완료전
		if(!UserInfoManager.instance().getSaveEvent(string.Format("Share_0")))
		{			
			UserInfoManager.instance().setSaveEvent(string.Format("Share_0"), true);
			
			UserInfoManager.instance().setAddGem(Integers.SHARE_SNS_EVENT);
			
			SetSNSUI();	
			Scene_Base.refresh();
			
			Scene_Base.Instance.PlayBgm("SFX", "ingame_sfx01");
			
			Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_GOLD", string.Empty, Integers.SHARE_SNS_EVENT.ToString());
		}
		// 이벤트 완료
		else
		{
			SetSNSUI();
		}
	}
	
	/// <summary>
	/// Raises the daily count first and then picks the amount. For example, with a saved count of
	/// VIDEO_CNT - 1 the new count equals VIDEO_CNT, so 15 gems are added; any other count adds
	/// SHARE_SNS_VIDEO.
	/// </summary>
	private void			videoReward()
	{
		// Clears the tap guard as soon as the reward arrives, so the next video can be requested.
		isActionVideo = false;
		
		int cnt = UserInfoManager.instance().getSaveVideoCnt();
		
		UserInfoManager.instance().setSaveVideoCnt(cnt + 1);
		
		int addCnt = 0;
		
		if(UserInfoManager.instance().getSaveVideoCnt() == Integers.VIDEO_CNT)
		{
			addCnt = 15;
		}
		else
		{
			addCnt = Integers.SHARE_SNS_VIDEO;
		}
		
		
		UserInfoManager.instance().setAddGem(addCnt);
		
		Scene_Base.Instance.PlayBgm("SFX", "ingame_sfx01");
		
		Scene_Base.refresh();
		
		Label_Video_Event_0.text = string.Format(Localization.Get("POPUP_LABEL_52"), Integers.SHARE_SNS_VIDEO);
		Label_Video_Event_1.text = string.Format(Localization.Get("POPUP_LABEL_54"), Integers.SHARE_SNS_VIDEO_BONUS);
		
		Label_Video_Cnt.text     = string.Format(Localization.Get("POPUP_LABEL_53"), UserInfoManager.instance().getSaveVideoCnt());
		
		Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_GOLD", string.Empty, addCnt.ToString());
	}

	private void			videoClosed()
	{
		Debug.LogError("Ray_ PopupGem 비디오 강제 종료");
		
		isActionVideo = false;
	}


	/**
		Day7FacebookAPI
	 */
	private void			Day7FacebookAPIOnReward()
	{
		Debug.LogError("보상지급!!");

		SNSReward(mShareIndex);
	}

	#region 어플리케이션 백그라운드
	bool					isSendTwitter 			= false;
	bool					isSendFaceBook 			= false;
	/// <summary>
	/// These pending flags are set by onClickShare and are consumed once each by
	/// OnApplicationPause.
	/// </summary>
	bool					isSendKakaoStory		= false;
	bool					isSencdFacebookLike 	= false;
	bool					isSendTwitterFlower 	= false;
	bool					isSendYellowID 			= false;

	/// <summary>
	/// Unity calls this with false when the app resumes. Each flag is cleared before SNSReward
	/// runs, so one visit to an external page yields at most one reward.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (!pause) 
		{
			isActionEventBtn = false;

			if(isSendKakaoStory)
			{
				isSendKakaoStory = false;
				SNSReward(mShareIndex);
			}
			if(isSencdFacebookLike)
			{
				isSencdFacebookLike = false;
				SNSReward(mShareIndex);
			}
			if(isSendTwitterFlower)
			{
				isSendTwitterFlower = false;
				SNSReward(mShareIndex);
			}
			if(isSendYellowID)
			{
				isSendYellowID = false;
				SNSReward(mShareIndex);
			}
		}
	}
	#endregion

	/// <summary>
	/// Flips the saved "today" check and then redraws its sprite from the saved value.
	/// </summary>
	public void onClickPackageDayCheck()
	{
		if(UserInfoManager.instance().getSavePackageTodayCheck())
		{
			UserInfoManager.instance().setSavePackageTodayCheck(false);
		}
		else
		{
			UserInfoManager.instance().setSavePackageTodayCheck(true);
		}

		PackageTodayCheck();
	}

	private void PackageTodayCheck()
	{
		if(UserInfoManager.instance().getSavePackageTodayCheck())
		{
			Sprite_ToDay_Check.SetActive(true);
		}
		else
		{
			Sprite_ToDay_Check.SetActive(false);
		}
	}

	/// <summary>
	/// Takes every WWWManager reply while subscribed and ignores id. It reads Item[0].servertime
	/// from the JSON, and a missing field or an empty list throws, which the catch logs.
	/// </summary>
	private void			onHttpRequest(int id, WWW www)
	{
		if(www.error != null) 
		{
			Debug.Log("[Error] " + www.error); return;
		}

		try
		{
			JSONObject json = new JSONObject(www.text);

			JSONObject Item = json.GetField("Item");

			JSONObject jsonIten = Item.list[0];

			toDayDate = jsonIten.GetField("servertime").str;

			int today = UserInfoManager.instance().getSaveDayCheckNumber();

			Debug.Log("Today PopupGem 오늘 날짜 : " + toDayDate + " 저장된 날짜 : " + UserInfoManager.instance().getSaveDayCheck() + " // int today_ : " + today);

			// 날짜가 지났을경우에만
			if(!UserInfoManager.instance().getSaveDayCheck().Equals(toDayDate))
			{
				UserInfoManager.instance().setSaveDayCheck(toDayDate);
				
				UserInfoManager.instance().setSaveVideoCnt(0);
			}
		}
		catch(Exception err)
		{
			Debug.Log(err.Message);
		}
		
		WWWManager.Instance.OnHttpRequest -= 	onHttpRequest;
	}

	/// <summary>
	/// The base cleanup runs first, then the subscriptions are removed, then the follow-up popup or
	/// icon event is chosen, and the object is destroyed last.
	/// </summary>
	public override void EndLayer()
	{
		base.EndLayer();

		Ray_SNSManager.ActionSNS_Twitter_Reward -= 							ActionTwitterReward;
		Ray_Singleton<Ray_SNSManager>.Instance.OnTwitterPostSuccess -=    	ActionTwitterReward;
		Ray_Singleton<Day7VideoManager>.Instance.OnVideoReward -=    	 	videoReward;
		WWWManager.Instance.OnHttpRequest -= 	onHttpRequest;
		
		// With no interaction, the main back key flag is set, and the move-to-offerwall popup
		// opens unless the scene has asked for popups to be cleared.
		if(!ISACTION_MOVE_OFFERWALL) 
		{
			Scene_Base.ISACTION_MAIN_BACKKEY = true;
			
			if(!Scene_Base.Instance.ISACTION_POPOP_CLEAR)
			{
				Ray_Singleton<PopupManager>.Instance.openPopup_Move_Offerwall();
			}
		}
		else
		{
			if(ActionIconAD_Enable != null) ActionIconAD_Enable();
		}
		if(Action_Room_Girl_Packgage != null) 
		{
			Action_Room_Girl_Packgage();
		}
		if(Action_Room_Boy_Packgage != null) 
		{
			Action_Room_Boy_Packgage();
		}

		Destroy(this.gameObject);
	}

	public void onClickAccount()
	{
		Application.OpenURL("http://admin.adpartner.example/provision/provision.php?lang=ko");
	}
}
