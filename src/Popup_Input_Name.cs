/*
 * Collects a first and a second name through two inputs, saving each cleaned value as soon as it
 * is entered. The popup closes through Yes only when both labels hold a value other than the fixed
 * defaults. EndLayer then raises Action_Afther_NameInput.
 */
using System;
using UnityEngine;

public class Popup_Input_Name : BCLayer 
{
	public GameObject mSprite_Bg;

	public GameObject mSprite_In_Bg;

	public UILabel Label_Fir_Name;
	public UILabel Label_Sec_Name;
	public UIInput Input_Fir_Name;
	public UIInput Input_Sec_Name;

	string fir_name = string.Empty;
	string sec_name = string.Empty;

	public static event System.Action Action_Afther_NameInput;

	void Update()
	{
	}
	public void SetPopup_Input_Name()
	{
	}
	public override void StartLayer()
	{
		this.backKeyEnable = false;
		base.StartLayer();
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
		if(button.name.Equals("Btn_Yes"))
		{
			// Yes does nothing while either label is empty or still equals its fixed default text.
			if(Label_Fir_Name.text.Equals(string.Empty) || Label_Fir_Name.text.Equals("성"))
				return;

			if(Label_Sec_Name.text.Equals(string.Empty) || Label_Sec_Name.text.Equals("이름"))
				return;

			EndLayer();
		}
	}

	public void First_Name(string value)
	{
		fir_name = value;

		// Newlines and every space are removed, then the result is trimmed, so " A B " becomes
		// "AB". That cleaned value goes to storage, the label and the input, while fir_name keeps
		// the raw value.
		UserInfoManager.instance().setSaveNameFirst(value.Replace(Environment.NewLine, string.Empty).Replace(" ",string.Empty).Trim());

		Label_Fir_Name.text = value.Replace(Environment.NewLine, string.Empty).Replace(" ",string.Empty).Trim();
		Input_Fir_Name.value = value.Replace(Environment.NewLine, string.Empty).Replace(" ",string.Empty).Trim();

	}


	public void Snd_Name(string value)
	{
		sec_name = value;

		UserInfoManager.instance().setSaveNameSecund(value.Replace(Environment.NewLine, string.Empty).Replace(" ",string.Empty).Trim());

		Label_Sec_Name.text = value.Replace(Environment.NewLine, string.Empty).Replace(" ",string.Empty).Trim();
		Input_Sec_Name.value = value.Replace(Environment.NewLine, string.Empty).Replace(" ",string.Empty).Trim();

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
		// Listeners run after base.EndLayer and before Destroy.
		if(Action_Afther_NameInput != null)
		{
			Action_Afther_NameInput();
		}
		Destroy(this.gameObject);
	}
}
