/*
 * Asks the player for a store review. No just closes, while Yes saves the review flag, opens the
 * store page with Application.OpenURL and closes. Every close path ends in EndLayer, which runs
 * base cleanup and destroys the popup.
 */
using UnityEngine;

public class Popup_Review : BCLayer
{
    public GameObject mSprite_Bg;
    public GameObject mSprite_In_Bg;
    
    //---------------------------------------------------------------------------------------
    // Update is called once per frame
    void Update()
    {
         
    }

    //팝업 셋팅
    public void SetPopup_Review()
	{
		
	}

    //시작시 애니메이션
    public override void StartLayer()
    {	
		base.StartLayer();
		StartPopupAnimation();
	}
	//팝업창 시작 애니메이션
	private void StartPopupAnimation()
	{
		AnimationUtil.PopupAlphaIn(mSprite_Bg, new EventDelegate.Callback(StartInPopupAnimation), 0.3f);
	}
	//팝업창 시작 애니메이션
	private void StartInPopupAnimation()
	{
		
	}

    //YES, NO 버튼이동
    public void onClickYesNo(GameObject button)
    {
        //거절
        if (button.name.Equals("Btn_No"))
        {	
			EndLayer();
        }

		// Only Yes saves the review flag; No leaves it unset.
		if (button.name.Equals("Btn_Yes"))
        {
			//다시 묻지 않음
			UserInfoManager.instance().setSaveReview(true);
			Application.OpenURL("https://store.example/review");
			EndLayer();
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
        Destroy(this.gameObject);
    }
}
