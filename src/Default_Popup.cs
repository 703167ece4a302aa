/*
 * Shows a popup whose background fades in when the layer starts, and destroys the popup's
 * GameObject when it closes.
 */
using UnityEngine;

public class Default_Popup : BCLayer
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
    /// <summary>
    /// Calls the base start first, then starts the fade-in, so the popup becomes visible only after
    /// the layer setup has run.
    /// </summary>
    public override void StartLayer()
    {
        base.StartLayer();

        StartPopupAnimation();
    }

    private void StartPopupAnimation()
    {
        // Fades mSprite_Bg in over 0.3 seconds and then calls StartInPopupAnimation.
        AnimationUtil.PopupAlphaIn(mSprite_Bg, StartInPopupAnimation, 0.3f);
    }

    private void StartInPopupAnimation()
    {

    }

    public void onClickYesNo(GameObject button)
    {
        if (button.name.Equals(""))
        {
        }
        else if (button.name.Equals(""))
        {

        }
    }



    public void onClickClose()
    {
        onClose();
    }

    private void onClose()
    {
        EndLayer();
    }

    /// <summary>
    /// Runs the base teardown first and then destroys the whole GameObject, so a closed popup
    /// cannot be shown again.
    /// </summary>
    public override void EndLayer()
    {
        base.EndLayer();

        Destroy(this.gameObject);
    }


}
