/*
 * Shows an account check popup that fades in and cannot be closed with the back key. It lets the
 * user open the privacy policy page, or grant permission, which moves to the splash scene and then
 * closes the popup.
 */
using UnityEngine;

public class Popup_AccountCheck : BCLayer
{
    public GameObject mSprite_Bg;
    public GameObject mSprite_In_Bg;

    // 업데이트.
    void Update()
    {

    }



    public void SetDefault_Popup()
    {

    }

    public override void StartLayer()
    {
        base.StartLayer();
        // Set after base.StartLayer, so this value is the one that stays in place once the layer
        // has started.
        backKeyEnable = false;
        StartPopupAnimation();
    }

    private void StartPopupAnimation()
    {
        AnimationUtil.PopupAlphaIn(mSprite_Bg, StartInPopupAnimation, 0.3f);
    }

    private void StartInPopupAnimation()
    {

    }

    /// <summary>
    /// Opens Strings.USER_PRIVACY_POLICY in the system browser or app through Application.OpenURL.
    /// </summary>
    public void onClickAccount()
    {
        Application.OpenURL(Strings.USER_PRIVACY_POLICY);
    }

    /// <summary>
    /// Asks for the permission first, then replaces the current scene with Scene_Splash, then ends
    /// this layer. EndLayer destroys the popup's GameObject.
    /// </summary>
    public void onClickPermission()
    {
        SA.Common.Pattern.Singleton<BecomeAdPlugin>.Instance.requestPermission();
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "Scene_Splash", null);
        EndLayer();

    }

    public void onClickClose()
    {
        onClose();
    }

    private void onClose()
    {
        EndLayer();
    }

    public override void EndLayer()
    {
        base.EndLayer();

        Destroy(this.gameObject);
    }


}
