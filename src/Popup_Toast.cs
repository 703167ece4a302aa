/*
 * Displays a message popup: SetPopup_Toast writes the message into the label, StartLayer fades the
 * background in, and a close click ends the layer and destroys the popup object.
 */
using UnityEngine;
using SA.Common.Pattern;

public class Popup_Toast : BCLayer
{
	#region FIELD
	public GameObject mSprite_Bg;
    public GameObject mSprite_In_Bg;

    public UILabel Label_Toast_Message;
	#endregion

	#region UNITY_FUNCTION
	private void Update ()
	{
		
	}
	#endregion

	#region INIT_FUNCTION
	public void SetPopup_Toast (string message)
    {
        Label_Toast_Message.text = string.Empty;
        Label_Toast_Message.text = message;
    }
	#endregion

	#region UI_FUNCTION
	public override void StartLayer()
	{
		base.StartLayer();
		
		StartPopupAnimation();
	}

	private void StartPopupAnimation()
	{
		AnimationUtil.PopupAlphaIn(mSprite_Bg, new EventDelegate.Callback(StartInPopupAnimation), 0.3f);
	}

	private void StartInPopupAnimation()
	{
        
    }

	public void onClickClose()
	{
		onClose();
	}

	void onClose()
	{
		EndLayer();
	}
	
	/// <summary>
	/// The base cleanup runs first, then the object is destroyed, so each message needs a new
	/// popup.
	/// </summary>
	public override void EndLayer()
	{
		base.EndLayer();
		Destroy(gameObject);
	}
	#endregion
}
