/*
 * Popup offering gems for a rewarded video, or sending the player to an offerwall. StartLayer
 * subscribes videoReward to the video manager's reward event and shows the watch count. EndLayer
 * removes that handler and destroys the popup. The video button is refused once the saved count
 * reaches VIDEO_CNT, and isActionVideo blocks repeat taps. Each reward raises the count, grants
 * gems and refreshes the label.
 */
using UnityEngine;

public class Popup_Move_Offerwall : BCLayer
{
    public GameObject mSprite_Bg;
    public GameObject mSprite_In_Bg;

	//타이틀
	public UILabel Label_Move_Offerwall;

	//영상체크
	public UILabel Label_Video_Cnt;

	//오퍼월 버튼
	public GameObject Btn_Offerwall;

	//영상 제한 시간
	private bool isActionVideo;

	//----------------------------------------------------------------------------------------
	// 리워드 타입
	string mStr_Type = string.Empty;

	//액션 더해줌
	public static event System.Action Action_Enable_IconAd;
	//----------------------------------------------------------------------------------------
	// Update is called once per frame
	void Update()
    {
         
    }

    //팝업 셋팅
    public void SetPopup_Move_Offerwall()
	{
		Label_Video_Cnt.text = string.Format(Localization.Get("POPUP_LABEL_26"), UserInfoManager.instance().getSaveVideoCnt());
	}

    //-------------------------------------------------------------------------------------------------------------
	//광고핸드러 등록해주는곳
    //시작시 애니메이션
    public override void StartLayer()
    {	
		Scene_Base.ISACTION_MAIN_BACKKEY = true;
		Day7VideoManager.Instance.OnVideoReward += videoReward;

		//영상 시청 횟수
		Label_Video_Cnt.text = string.Format(Localization.Get("POPUP_LABEL_26"), UserInfoManager.instance().getSaveVideoCnt());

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
	}

	void isActionVideo_()
	{
		isActionVideo = false;
	}

    //YES, NO 버튼이동
    public void onClickYesNo(GameObject button)
    {
        //비디오
        if (button.name.Equals("Btn_Video"))
		{
			// Limit of VIDEO_CNT views; the same count sets the larger final reward in videoReward.
			if (UserInfoManager.instance().getSaveVideoCnt() >= Integers.VIDEO_CNT)
			{
				//동영상을 시청할 수 없습니다.
				PopupManager.Instance.openPopup_Toast(Localization.Get("TOAST_LABEL_3"));
			}
			else
			{
				// isActionVideo ignores taps until Invoke clears it after 0.5 s or videoReward
				// clears it, whichever comes first.
				if (isActionVideo) return;
				isActionVideo = true;
				Day7VideoManager.Instance.ShowVideoAd();
				Invoke("isActionVideo_", 0.5f);
			}
        }
        //오퍼월
        if (button.name.Equals("Btn_Offerwall"))
        {
			BecomeOfferwallAds.Instance.ShowOfferwall1();
			onClose();
        }
    }

    public void onClickClose()
    {
		// The close button raises the event here, and EndLayer raises it again when the current
		// scene is Scene_Main.
		if (null != Action_Enable_IconAd)
		{
			Action_Enable_IconAd();
		}
		EndLayer();
    }

	//비디오 보상
    void videoReward()
    {
		isActionVideo = false;
		int video_cnt = UserInfoManager.instance().getSaveVideoCnt();
		// The += increments the local first, so the new count is what gets saved.
		UserInfoManager.instance().setSaveVideoCnt(video_cnt += 1);

		int get_item = 0;

		// The reward that brings the count exactly to VIDEO_CNT pays 15 gems; with VIDEO_CNT 5,
		// the fifth video pays 15 and the first four pay SHARE_SNS_VIDEO.
		if (UserInfoManager.instance().getSaveVideoCnt() == Integers.VIDEO_CNT)
		{
			get_item = 15;
		}
		else
		{
			get_item = Integers.SHARE_SNS_VIDEO;
		}
		//보상
		UserInfoManager.instance().setAddGem(get_item);

        Scene_Base.Instance.PlayBgm("SFX", "ingame_sfx01");
		
		//획득했습니다.
		PopupManager.Instance.openPopup_Get_Item("ITEM_GET_TYPE_GOLD", string.Empty, get_item.ToString());

		Label_Video_Cnt.text = string.Format(Localization.Get("POPUP_LABEL_26"), UserInfoManager.instance().getSaveVideoCnt());

		Scene_Base.refresh();
    }

    void onClose()
    {
        EndLayer();
    }

    public override void EndLayer()
    {
		base.EndLayer();
		Scene_Base.ISACTION_MAIN_BACKKEY = true;
		if (BCSceneManager.Instance.CurrentSceneName().Equals("Scene_Main"))
		{
			if (null != Action_Enable_IconAd)
			{
				Action_Enable_IconAd();
			}
		}

		// Pairs with the subscription in StartLayer, so the destroyed popup stops receiving
		// rewards.
		Day7VideoManager.Instance.OnVideoReward -= videoReward;
        
        Destroy(this.gameObject);
    }
}
