/*
 * Shows a boy or girl character and pays gems for posting a screenshot to Twitter or Instagram.
 * SetPopup_Look_Share must run first: it subscribes the reward handlers, stores the index and
 * share id, hides already rewarded buttons and spawns the character. onClickSns captures the
 * screenshot and posts it, the SNS manager's events call the reward handlers, and EndLayer
 * unsubscribes and raises the item alert and bonus story events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup_Look_Share : BCLayer
{
	public GameObject mSprite_Bg;

	public GameObject mSprite_In_Bg;

	public GameObject Object_Twitter;
	public GameObject Object_Insta;

	public screenShot mScreenShot;

	[Header("케릭터 오브젝트")]
	public GameObject Object_Character;
	public CharcaterManager[] BOY_;
	public CharcaterManager GIRL_;
	/// <summary>
	/// -1 selects GIRL_; any other value indexes BOY_ and is passed on in Action_Idol_Item_Alret.
	/// </summary>
	private int mBoy_Index;

	/// <summary>
	/// Local positions for three particles, one per index; PARTICLE_SCALE holds the matching target
	/// scale that ParticleAnimation tweens to.
	/// </summary>
	private Vector2[] PARTICLE_POS = new Vector2[]
	{new Vector2(-273f,217f),new Vector2(-98f,311f),new Vector2(-52f,-42f)};

	private Vector3[] PARTICLE_SCALE = new Vector3[]
	{
		new Vector3(1.2f,1.2f,1.2f),
		new Vector3(0.8f,0.8f,0.8f),
		new Vector3(1f,1f,1f)
	};

	/// <summary>
	/// Debounce flag for onClickSns; Invoke clears it one second after each click.
	/// </summary>
	bool isActionSNS = false;

	/// <summary>
	/// Share id, used as the key for both saved reward flags.
	/// </summary>
	string mItem_ID = string.Empty;

	public static event System.Action<int,string> Action_Idol_Item_Alret;
	public static event System.Action Action_Bonus_Story;

	void Update()
	{
	}
	public void SetPopup_Look_Share(int boy_index,string share_id)
	{
		// 팬미팅 인스타 공유하기 추가(2.19)
		Ray_SNSManager.ActionSNS_Twitter_Reward += ActionSNS_Twitter_Reward;
		Ray_Singleton<Ray_SNSManager>.Instance.OnTwitterPostSuccess += ActionSNS_Twitter_Reward;
		Ray_SNSManager.ActionSNS_Insta_Reward +=ActionSNS_Insta_Reward;
		// 팬미팅 인스타 공유하기 추가(2.19)

		mBoy_Index = boy_index;
		mItem_ID = share_id;	

		// The int overload's upper bound is exclusive, so randomPick is 0, 1 or 2. For example, 2
		// selects 6 from randomSelect.
		int[] randomSelect = new int[]{1,2,6};
		int randomPick = UnityEngine.Random.RandomRange(0,3);

		// These calls only hide buttons, so a service that was already rewarded shows no button in
		// this popup.
		if(UserInfoManager.instance().getSaveEvent(mItem_ID))
		{
			Object_Twitter.SetActive(false);
		}

		if(UserInfoManager.instance().getSaveEvent_INSTA(mItem_ID))
		{
			Object_Insta.SetActive(false);
		}

		// Both setup calls receive the same random value, and the boy call also receives
		// boy_index.
		if(mBoy_Index == -1)
		{
			CharcaterManager mObj = Instantiate(GIRL_);
			mObj.transform.SetParent(Object_Character.transform);
			mObj.transform.localScale = Vector3.one;
			// Vector2.one converts to (1, 1, 0) when assigned to localPosition.
			mObj.transform.localPosition = Vector2.one;
			mObj.SetHeroChracterUI(randomSelect[randomPick],string.Empty);
		}else{
			CharcaterManager mObj = Instantiate(BOY_[boy_index]);
			mObj.transform.SetParent(Object_Character.transform);
			mObj.transform.localScale = Vector3.one;
			mObj.transform.localPosition = Vector2.one;
			mObj.SetBoyChracterUI(boy_index,randomSelect[randomPick],string.Empty);
		}
	}
	public override void StartLayer()
	{
		base.StartLayer();
		StartPopupAnimation();
	}

	void StartPopupAnimation() 
	{
		AnimationUtil.PopupAlphaIn(this.mSprite_Bg, StartInPopupAnimation , 0.3f);
	}

	void StartInPopupAnimation() 
	{
	}

	IEnumerator AnimationLogic()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		GameObject[] Particle= new GameObject[3];
		for(int i = 0; i < 3; i ++)
		{
			Particle[i].transform.parent = mSprite_Bg.transform;
			Particle[i].transform.localScale = new Vector3(0,0,0);
			Particle[i].transform.localPosition = PARTICLE_POS[i];
			Particle[i].name = string.Format("Hart_{0}",i);
		}

		yield return new WaitForSeconds(0.1f);
		ParticleAnimation(0,Particle[0].gameObject);
		yield return new WaitForSeconds(0.1f);
		ParticleAnimation(1,Particle[1].gameObject);
		yield return new WaitForSeconds(0.1f);
		ParticleAnimation(2,Particle[2].gameObject);
		yield return new WaitForSeconds(0.3f);
	}
	/// <summary>
	/// Activates the object, tweens its scale to PARTICLE_SCALE[index] over 0.2 s and plays
	/// HartParticleAnim. index must be 0 to 2.
	/// </summary>
	void ParticleAnimation(int index, GameObject obj)
	{
		obj.SetActive(true);
		
		TweenScale mScale = TweenScale.Begin(obj.gameObject,0.2f,PARTICLE_SCALE[index]);
		mScale.PlayForward();
		
		Animation anim = obj.GetComponent<Animation>();
		anim.Play("HartParticleAnim");
	}
	public void onClickSns(GameObject button)
	{
		// The flag is set even when neither post branch runs, so every click locks the buttons for
		// one second.
		if(isActionSNS)
			return;

		isActionSNS = true;
		if(button.name.Equals("Btn_Twitter") && !UserInfoManager.instance().getSaveEvent(mItem_ID))
		{
			Sprite mTweetPic = mScreenShot.takeScreenShot(720,500, 0, 195f);
			string mTweetText = string.Format("{0} {1}", Strings.TWITTER_MENT, Strings.TWITTER_HASH);
			Ray_Singleton<Ray_SNSManager>.Instance.TwitterSendImage(mTweetText , mTweetPic);
		}
		// 팬미팅 인스타 공유하기 추가(2.19)
		if(button.name.Equals("Btn_Insta") && !UserInfoManager.instance().getSaveEvent_INSTA(mItem_ID))
		{
			Sprite mTweetPic = mScreenShot.takeScreenShot(720,500, 0, 195f);
			string mTweetText = string.Format("{0} {1}", Strings.TWITTER_MENT, Strings.TWITTER_HASH);
			Ray_Singleton<Ray_SNSManager>.Instance.InstaSendImage(mTweetPic, mTweetText);
		}
		// 팬미팅 인스타 공유하기 추가(2.19)

		this.Invoke("isActionSNS_",1f);
	}
	void isActionSNS_()
	{
		isActionSNS = false;
	}

	void ActionSNS_Twitter_Reward()
	{
		// The saved flag limits the payout to one per share id, even when both subscribed Twitter
		// events fire. The button is hidden in either case, and REWARD_SHARE_SNS_LOOK sets both
		// the gems and the popup amount.
		if(!UserInfoManager.instance().getSaveEvent(mItem_ID))
		{
			UserInfoManager.instance().setSaveEvent(mItem_ID, true);
			UserInfoManager.instance().setAddGem(Integers.REWARD_SHARE_SNS_LOOK);
			
			Scene_Base.Instance.PlayBgm("SFX","ingame_sfx01");
			Scene_Base.refresh();
			
			Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_GOLD",string.Empty, Integers.REWARD_SHARE_SNS_LOOK.ToString());
			Object_Twitter.SetActive(false);
		}else{
			Object_Twitter.SetActive(false);
		}

	}

	void ActionSNS_Insta_Reward(InstagramPostResult _result)
	{		
		Debug.LogError("Ray_Insta 인스타 콜백 : " + _result);
		// Any result other than OK shows a toast and leaves the button visible. On OK the reward
		// is paid only while the Instagram flag is unset, and the button is hidden either way.
		if(_result == InstagramPostResult.OK)
		{
			Debug.LogError("Ray_Insta 인스타 ok 떨어짐  : " + _result);
			if(!UserInfoManager.instance().getSaveEvent_INSTA(mItem_ID))
			{
				Debug.LogError("Ray_Insta 인스타 ok 떨어짐  공유시작");
				UserInfoManager.instance().setSaveEvent_INSTA(mItem_ID, true);
				UserInfoManager.instance().setAddGem(Integers.REWARD_SHARE_SNS_LOOK);
				
				Scene_Base.Instance.PlayBgm("SFX","ingame_sfx01");
				Scene_Base.refresh();
				
				Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_GOLD",string.Empty, Integers.REWARD_SHARE_SNS_LOOK.ToString());
				Object_Insta.SetActive(false);
			}else{
				Object_Insta.SetActive(false);
			}
		}else{
			Ray_Singleton<PopupManager>.Instance.openPopup_Toast(Localization.Get("TOAST_LABEL_13",true));
		}
	}
	public void onClickClose()
	{
		this.onClose();
	}
	void onClose()
	{
		this.EndLayer();
	}
	
	public override void EndLayer()
	{
		base.EndLayer();
		// Destroy takes effect at the end of the frame, so the unsubscribes and events below still
		// run in this call.
		Destroy(this.gameObject);

		// 팬미팅 인스타 공유하기 추가(2.19)
		Ray_SNSManager.ActionSNS_Twitter_Reward -= ActionSNS_Twitter_Reward;
		Ray_Singleton<Ray_SNSManager>.Instance.OnTwitterPostSuccess -= ActionSNS_Twitter_Reward;
		Ray_SNSManager.ActionSNS_Insta_Reward -= ActionSNS_Insta_Reward;
		// 팬미팅 인스타 공유하기 추가(2.19)

		if(Action_Idol_Item_Alret != null && mBoy_Index != -1)
		{
			Action_Idol_Item_Alret(mBoy_Index,mItem_ID);
		}
		if( Action_Bonus_Story != null)
		{
			Action_Bonus_Story();
		}
	}
}
