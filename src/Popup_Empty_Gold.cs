/*
 * Asks whether to move on from an empty-gold state. StartLayer fades in the background and then
 * shows the inner panel with a scale-in. "Btn_No" or close ends the popup; "Btn_Yes" ends it and
 * opens the gold event popup with argument 2.
 */
using UnityEngine;

public class Popup_Empty_Gold : BCLayer
{

    public GameObject mSprite_Bg = null;
    public GameObject mSprite_In_Bg = null;

    // Use this for initialization

    // Update is called once per frame
    void Update()
    {
    }

    //팝업 셋팅
    public void SetDefault_Popup()
    {
    }


    //팝업 시작
    public override void StartLayer()
    {
        base.StartLayer();
        StartPopupAnimation();
    }

    //팝업 시작 애니메이션
    void StartPopupAnimation()
    {
        AnimationUtil.PopupAlphaIn(mSprite_Bg, StartInPopupAnimation);
    }

    void StartInPopupAnimation()
    {
        mSprite_In_Bg.SetActive(true);
        AnimationUtil.ScaleIn_Mid(mSprite_In_Bg);
    }

    //버튼 오버라이드
    public void onClickYesNo(GameObject button)
    {
        if (button.name.Equals("Btn_No"))
        {
            onClose();
        }
        if (button.name.Equals("Btn_Yes"))
        {
            Debug.LogError("무충이동");
            // Unity defers Destroy to the end of the frame, so the openPopup_Gold_Event call after
            // EndLayer still runs.
            EndLayer();

            Ray_Singleton<PopupManager>.Instance.openPopup_Gold_Event(2);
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
