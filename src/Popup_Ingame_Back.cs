/*
 * Confirmation popup whose message depends on the saved story index. No pops the current scene and
 * then closes; Yes only closes.
 */
using System;
using UnityEngine;

public class Popup_Ingame_Back : BCLayer 
{
	public GameObject mSprite_Bg;

	public GameObject mSprite_In_Bg;

	public UILabel Label_Ment;

	void Update()
	{
	}
	public void SetPopup_Ingame_Back()
	{
	}
	public override void StartLayer()
	{
		base.StartLayer();
		// A story index of -1 selects PROL_LABEL_1; any other value selects POPUP_LABEL_3.
		if(UserInfoManager.instance().getSaveStoryIndex() == -1)
		{
			Label_Ment.text = Localization.Get("PROL_LABEL_1",true);
		}else{
			Label_Ment.text = Localization.Get("POPUP_LABEL_3",true);
		}
		StartPopupAnimation();
	}
	void StartPopupAnimation() 
	{
		AnimationUtil.PopupAlphaIn(this.mSprite_Bg, StartInPopupAnimation , 0.3f);
	}
	void StartInPopupAnimation() {

	}

	public void onClickYesNo(GameObject button)
	{
		if(button.name.Equals("Btn_No"))
		{
			// The pop is requested before EndLayer destroys this popup.
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP);
			this.EndLayer();
		}
		if(button.name.Equals("Btn_Yes"))
		{
			this.EndLayer();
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
		Destroy(this.gameObject);
	}
}
