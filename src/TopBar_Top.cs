/*
 * Drives the top bar. It fades Object_Top in or out over 0.5 s and shows the episode number as the
 * saved story index plus one, so index 0 reads episode 1. It also keeps message and phone flags
 * that callers read back through the getters.
 */
using UnityEngine;
using BecomeSDK;

public class TopBar_Top : MonoBehaviour {

	public GameObject	Object_Top;	
	public UILabel		Label_Ep_No;
	public UILabel		Label_Ep_Title;

	[Header("메세지 오브젝트")]
	public GameObject	mBtn_Message;
	public UI2DSprite	Sprite_Msg_New;
	public GameObject	Object_Msg_Text;
	public UILabel		Label_Msg_New;

	[Header("핸드폰 오브젝트")]
	public GameObject  	mBtn_Phone;
	public UI2DSprite 	Sprite_Phone_New;
	public GameObject 	Object_Phone_Text;

	bool mIsActionMessageFlag	= false;
	bool mIsActionPhoneFlag		= false;

	public void SetEnableTopBar() {
		AnimationUtil.PopupAlphaIn(Object_Top, null, 0.5f);
	}

	public void SetDisableTopBar() {
		AnimationUtil.PopupAlphaOut(Object_Top, null, 0.5f);
	}

	public void SetTopBar_Top(string ep_title) {
		Label_Ep_No.text	= string.Format("episode {0}",UserInfoManager.instance().getSaveStoryIndex() + 1);
		Label_Ep_Title.text = ep_title;
	}

	public void SetTopbar_Message_On() {
		mIsActionMessageFlag = true;
	}

	public void onClickMessage() {

	}

	public bool getMessageFlag() {
		return mIsActionMessageFlag;
	}

	/// <summary>
	/// Unlike the message setter, this also shows the phone's new badge and text; nothing in this
	/// class clears the flag again.
	/// </summary>
	public void SetTopbar_Phone_On(){
		mIsActionPhoneFlag = true;
		Sprite_Phone_New.gameObject.SetActive(true);
		Object_Phone_Text.SetActive(true);
	}

	public void onClickPhone() {
	}

	public bool getPhoneFlag() {
		return mIsActionPhoneFlag;
	}

	public void onClickBack() {
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
