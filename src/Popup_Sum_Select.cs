/*
 * Shows a confirmation popup for one of four boys. SetPopup_Sum_Select fills the date label,
 * stores the character's line and spawns the boy's character prefab. StartLayer then fades the
 * background in, and when that fade ends StartInPopupAnimation shows the talk box and plays the
 * stored line. A Yes click saves the choice and moves to the room scene, while No or close
 * destroys the popup.
 */
using UnityEngine;
using SA.Common.Pattern;
using TextFx;

public class Popup_Sum_Select : BCLayer
{
	#region FIELD
	public GameObject mSprite_Bg;
	public GameObject mSprite_In_Bg;
	
	public GameObject Object_TalkBox;
	public TextFxNGUI Label_Ch_Ment;
	public UILabel Label_Date_Ment;
	public GameObject Character;
	public CharcaterManager[] BOY_;
	
	int mBoy_Index;
	string mMent = string.Empty;
	#endregion

	#region UNITY_FUNCTION
	private void Update()
	{

	}
	#endregion

	#region INIT_FUNCTION
	public void SetPopup_Sum_Select(int boy_index)
	{
		mBoy_Index = boy_index;

		// boy_index picks from these four keys, from BOY_ and from Strings.BOY_NAME_LOCAL, so it
		// must lie in 0 to 3.
		string[] strMent = new string[4]
		{
			"SUM_LABEL_5",
			"SUM_LABEL_6",
			"SUM_LABEL_7",
			"SUM_LABEL_8"
		};

		Label_Date_Ment.text = string.Format(Localization.Get("SUM_LABEL_3", true), Localization.Get(Strings.BOY_NAME_LOCAL[boy_index], true));
		mMent = Localization.Get(strMent[boy_index], true);

		// The label is cleared here so the previous text stays hidden until the fade-in callback
		// sets mMent.
		Label_Ch_Ment.SetText(string.Empty);

		// Only the first child is removed, so a reused popup replaces its old character instead of
		// stacking a second one.
		if (Character.transform.childCount != 0)
			Destroy(Character.transform.GetChild(0).gameObject);

		CharcaterManager mCharect = Instantiate(BOY_[boy_index]);
		mCharect.transform.SetParent(Character.transform);
		mCharect.transform.localScale = Vector3.one;
		mCharect.transform.localPosition = Vector2.one;

		mCharect.SetBoyChracterUI(boy_index, 2, string.Empty);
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
		Object_TalkBox.SetActive(true);
		Label_Ch_Ment.SetText(mMent);
		Label_Ch_Ment.AnimationManager.PlayAnimation(0, 0);
	}

	public void onClickDateYesNo(GameObject button)
	{
		if (button.name.Equals("Btn_No"))
		{
			EndLayer();
		}

		if (button.name.Equals("Btn_Yes"))
		{
			UserInfoManager.instance().setSaveSum_Boy(mBoy_Index);
			UserInfoManager.instance().setSaveSum_Quter(true);
			UserInfoManager.instance().setSavePlayGame("INGAME_TYPE_SUM_PLAY");

			// The story index moves forward by one in the same save that records the chosen boy
			// and play mode.
			UserInfoManager.instance().setSaveStoryIndex(UserInfoManager.instance().getSaveStoryIndex() + 1);

			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POPFORNAME, "Scene_Room_Girl", null);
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
		Destroy(gameObject);
	}
	#endregion
}
