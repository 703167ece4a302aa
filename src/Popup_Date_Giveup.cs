/*
 * Asks the player whether to give up the current date. SetPopup_Date_Giveup puts a localized line
 * into the animated text label. StartLayer fades in the background and then shows the talk box and
 * plays the text animation. "Btn_No" moves the saved story forward, clears the saved play state
 * and pops back to the girl's room; "Btn_Yes" only closes the popup.
 */
using UnityEngine;

public class Popup_Date_Giveup : BCLayer
{
    public GameObject mSprite_Bg = null;
    public GameObject mSprite_In_Bg = null;

    public UI2DSprite Sprite_Ch;
    public GameObject Object_TalkBox;
    public TextFx.TextFxNGUI Label_Ch_Ment;
    public UILabel Label_Date_Ment;
    string mMent = string.Empty;
    // Use this for initialization

    // Update is called once per frame
    void Update()
    {
    }

    //팝업 셋팅
    public void SetPopup_Date_Giveup()
    {
        // The text is set here but only animated once the fade-in finishes.
        mMent = Localization.Get("DATE_LABEL_11");
        Label_Ch_Ment.SetText(mMent);
    }


    //팝업 시작
    public override void StartLayer()
    {
        base.StartLayer();
        StartPopupAnimation();
    }

    //팝업 시작 애니메션
    void StartPopupAnimation()
    {
        AnimationUtil.PopupAlphaIn(mSprite_Bg, StartInPopupAnimation);
    }

    void StartInPopupAnimation()
    {
        Object_TalkBox.SetActive(true);
        Label_Ch_Ment.AnimationManager.PlayAnimation(0f, 0);
    }

    //버튼 오버라이드
    public void onClickDateYesNo(GameObject button)
    {
        // Buttons are told apart by exact GameObject name; any other name does nothing.
        if (button.name.Equals("Btn_No"))
        {
            // Moves the saved story index forward by one, for example from 5 to 6.
            UserInfoManager.instance().setSaveStoryIndex(UserInfoManager.instance().getSaveStoryIndex() + 1);
            UserInfoManager.instance().setSavePlayGame(string.Empty);

            // The scene pop is requested before this popup ends.
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP, "Scene_Room_Girl", null);
            EndLayer();
        }
        if (button.name.Equals("Btn_Yes"))
        {
            EndLayer();
        }
    }
    //크로그 버튼
    public void onClickClose()
    {
        onClose();
    }
    //팝업 종료
    void onClose()
    {
        EndLayer();
    }

    public override void EndLayer()
    {
        base.EndLayer();
        Destroy(this.gameObject);
    }
}
