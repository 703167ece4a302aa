/*
 * Shows one illustration in a popup and pays gems for sharing it to Twitter or Instagram.
 * SetPopup_Illust must run first: it stores the close type, subscribes the reward handlers to the
 * SNS manager, loads the sprite and sets the share buttons from the saved flags. onClickSNS posts
 * the share image, and the result comes back through those events into the reward handlers, which
 * save the per-file flag and add gems. EndLayer saves the item flag, unsubscribes, clears the
 * global back lock and destroys the popup.
 */
using System;
using UnityEngine;

public class Popup_Illust : BCLayer
{
	public GameObject mSprite_Bg;

	public GameObject mSprite_In_Bg;
	public UI2DSprite Sprite_Illust;
	public UILabel Label_Reward_Twitter;
	public UILabel Label_Reward_Insta;

	[Header("일러스트 터치했을때 가릴오브젝트")]
	public GameObject Object_Disble;
	public GameObject Btn_Insta;
	public GameObject Btn_Twitter;

	public GameObject Btn_Back;
	public GameObject Object_Bot_Text;

	/// <summary>
	/// Toggled by onClickIllust; true while a tap on the illustration has hidden the share buttons.
	/// </summary>
	bool Click_Illust = false;

	bool isActionSNS = false;
	bool isActionClose = false;

	/// <summary>
	/// Key for every getSave/setSave call here; it keeps its empty initial value when
	/// SetPopup_Illust receives an empty name.
	/// </summary>
	string mFilName = string.Empty;
	/// <summary>
	/// onClickClose only checks whether this contains INGAME_TYPE_REPLAY.
	/// </summary>
	string mClose_Type = string.Empty;

	public static event System.Action Action_Ending_Illust;

	void Update()
	{
	}
	public void SetPopup_Illust(string fileName, string ending_type)
	{
		mClose_Type = ending_type;
		// 팬미팅 인스타 공유하기 추가(2.19)
		Ray_SNSManager.ActionSNS_Twitter_Reward += ActionSNS_Twitter_Reward;
		// The Twitter handler is attached to two events, but the getSaveEvent check inside it pays
		// only once if both fire. EndLayer removes each of these three subscriptions.
		Ray_Singleton<Ray_SNSManager>.Instance.OnTwitterPostSuccess += ActionSNS_Twitter_Reward;
		Ray_SNSManager.ActionSNS_Insta_Reward += ActionSNS_Insta_Reward;
		// 팬미팅 인스타 공유하기 추가(2.19)

		this.backKeyEnable = false;
		// Set here and reset in EndLayer, so it holds for the popup's whole lifetime.
		Scene_Base.ISACTION_DONT_BACK = true;

		// An empty name shows the fallback polaroid image.
		if(fileName.Equals(string.Empty))
		{
			Sprite_Illust.sprite2D = Resources.Load<Sprite>("Images/0_default/Polaroid/photo_01_01");
		}else{
			mFilName = fileName;
			Sprite_Illust.sprite2D = Resources.Load<Sprite>(string.Format("Images/Illust/{0}",mFilName));
		}

		// A saved item flag for this file, or the name 0_default_and, hides all share UI.
		// Otherwise each button shows only while its own reward flag is unset.
		if(mFilName.Equals("0_default_and"))
		{
			Object_Bot_Text.SetActive(false);
			Btn_Twitter.SetActive(false);
			Btn_Insta.SetActive(false);
		}else{
			if(UserInfoManager.instance().getSaveItem(mFilName))
			{
				Object_Bot_Text.SetActive(false);
				Btn_Twitter.SetActive(false);
				Btn_Insta.SetActive(false);
			}else{
				if(UserInfoManager.instance().getSaveEvent(mFilName))
					Btn_Twitter.SetActive(false);
				else
					Btn_Twitter.SetActive(true);

				// true means the Instagram reward was already paid.
				if(UserInfoManager.instance().getSaveEvent_INSTA(mFilName))
					Btn_Insta.SetActive(false);
				else
					Btn_Insta.SetActive(true);

				// The bottom text is hidden only when both rewards are paid. With one still
				// pending, it keeps the prefab's own active state.
				if(UserInfoManager.instance().getSaveEvent(mFilName) && UserInfoManager.instance().getSaveEvent_INSTA(mFilName)){
					Object_Bot_Text.SetActive(false);
				}
			}
		}

	}
	public override void StartLayer()
	{
		base.StartLayer();
		StartPopupAnimation();
	}
	void StartPopupAnimation() 
	{
		AnimationUtil.PopupAlphaIn(this.mSprite_Bg,null , 0.5f);
	}
	void StartInPopupAnimation() {
	}

	public void onClickSNS(GameObject button)
	{
		// The clicked GameObject's name picks the service; any other name does nothing.
		if(button.name.Equals("Btn_Twitter"))
		{
			// 팬미팅 인스타 공유하기 추가(2.19)
			if(UserInfoManager.instance().getSaveEvent(mFilName))
			{
				return;
			}
			// 팬미팅 인스타 공유하기 추가(2.19)

			Sprite mTweetPic = Resources.Load<Sprite>(string.Format("Images/Share/share_{0}",mFilName));
			// The image loads from Images/Share/share_<mFilName>, and the text is the mention
			// followed by the hashtag.
			string mTweetText = string.Format("{0} {1}", Strings.TWITTER_MENT, Strings.TWITTER_HASH);
			Ray_Singleton<Ray_SNSManager>.Instance.TwitterSendImage(mTweetText , mTweetPic);
		}

		// 팬미팅 인스타 공유하기 추가(2.19)
		if(button.name.Equals("Btn_Insta"))
		{
			if(UserInfoManager.instance().getSaveEvent_INSTA(mFilName))
			{
				return;
			}
			
			Sprite mTweetPic = Resources.Load<Sprite>(string.Format("Images/Share/share_{0}",mFilName));
			string mTweetText = string.Format("{0} {1}", Strings.TWITTER_MENT, Strings.TWITTER_HASH);
			// The argument order is image then text, the reverse of TwitterSendImage. The outcome
			// arrives later in ActionSNS_Insta_Reward.
			Ray_Singleton<Ray_SNSManager>.Instance.InstaSendImage(mTweetPic, mTweetText);
		}
		// 팬미팅 인스타 공유하기 추가(2.19)
	}
	public void onClickIllust()
	{
		if(isActionClose)
			return;
		
		// Taps alternate: the first hides both share buttons, and the next shows each button whose
		// reward flag is still unset. The bottom text is never touched on this path.
		if(!mFilName.Equals("0_default_and"))
		{
			if(!Click_Illust)
			{
				Click_Illust = true;
				if(mFilName.Equals("0_default_and"))
				{
					Object_Bot_Text.SetActive(false);
					Btn_Twitter.SetActive(false);
					Btn_Insta.SetActive(false);
				}else{
					Btn_Twitter.SetActive(false);
					Btn_Insta.SetActive(false);
				}

			}else{
				Click_Illust = false;
				if(mFilName.Equals("0_default_and"))
				{
					Object_Bot_Text.SetActive(false);
					Btn_Twitter.SetActive(false);
					Btn_Insta.SetActive(false);
				}else{
					if(UserInfoManager.instance().getSaveEvent(mFilName))
					{
						Btn_Twitter.SetActive(false);
					}else if(mFilName.Equals("0_default_and")){
						Btn_Twitter.SetActive(false);
					}else{
						Btn_Twitter.SetActive(true);
					}

					if(UserInfoManager.instance().getSaveEvent_INSTA(mFilName))
					{
						Btn_Insta.SetActive(false);
					}else if(mFilName.Equals("0_default_and")){
						Btn_Insta.SetActive(false);
					}else{
						Btn_Insta.SetActive(true);
					}

				}
			}
		}
	}
	void isActionSNS_()
	{
		isActionSNS = false;
	}

	void ActionSNS_Twitter_Reward()
	{
		// Adds 10 gems, plays the sound, refreshes the scene, hides the button and shows the gain
		// popup for 10. The saved flag blocks a second payout.
		if(!UserInfoManager.instance().getSaveEvent(mFilName)){
			UserInfoManager.instance().setSaveEvent(mFilName, true);
			UserInfoManager.instance().setAddGem(10);
			Scene_Base.Instance.PlayBgm("SFX","ingame_sfx01");
			Scene_Base.refresh();
			Btn_Twitter.SetActive(false);
			Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_GOLD",string.Empty, 10.ToString());
		}
	}

	void ActionSNS_Insta_Reward(InstagramPostResult _result)
	{
		// A result other than OK only shows a toast.
		if(_result == InstagramPostResult.OK)
		{
			UserInfoManager.instance().setSaveEvent_INSTA(mFilName, true);
			UserInfoManager.instance().setAddGem(10);
			
			Scene_Base.Instance.PlayBgm("SFX","ingame_sfx01");
			Scene_Base.refresh();
			Btn_Insta.SetActive(false);
			Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_GOLD",string.Empty, 10.ToString());
		}else{
			Ray_Singleton<PopupManager>.Instance.openPopup_Toast(Localization.Get("TOAST_LABEL_13",true));
		}
	}

	public void onClickClose()
	{
		// Set first, so onClickIllust ignores taps once closing has started.
		isActionClose = true;

		// In Scene_Record the popup ends itself. Elsewhere the scene manager pops the scene, or
		// pops by name to Scene_Main when the close type lacks INGAME_TYPE_REPLAY.
		if(BCSceneManager.Instance.CurrentSceneName().Equals("Scene_Record"))
		{
			
			EndLayer();
		}else{
			if(mClose_Type.Contains("INGAME_TYPE_REPLAY"))
			{
				
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP);
			}else{
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POPFORNAME,"Scene_Main");
			}
		}
	}
	void onClose()
	{
		this.EndLayer();
	}

	public override void EndLayer()
	{
		base.EndLayer();
		// Because this flag is saved, a later SetPopup_Illust for the same file hides all share
		// UI.
		UserInfoManager.instance().setSaveItem(mFilName,true);

		// 팬미팅 인스타 공유하기 추가(2.19)
		Ray_SNSManager.ActionSNS_Twitter_Reward -= ActionSNS_Twitter_Reward;
		Ray_Singleton<Ray_SNSManager>.Instance.OnTwitterPostSuccess -= ActionSNS_Twitter_Reward;
		Ray_SNSManager.ActionSNS_Insta_Reward -=ActionSNS_Insta_Reward;
		// 팬미팅 인스타 공유하기 추가(2.19)

		Scene_Base.ISACTION_DONT_BACK = false;

		Destroy(this.gameObject);
	}
}
