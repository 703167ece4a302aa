/*
 * Shows a popup for buying a hint item at the fixed price Integers.PRICE_HINT. SetPopup_Buy_Hint
 * only fills the price label. onClickHint either deducts the gems, saves the fixed item ID and
 * opens an item-received popup, or opens the empty-gold popup. Both paths close this popup through
 * EndLayer, which destroys its object.
 */
using UnityEngine;

public class Popup_Buy_Hint : BCLayer
{
    public static event System.Action Action_Hint;

    public GameObject mSprite_Bg;
    public GameObject mSprite_In_Bg;

    public UI2DSprite Sprite_Boy;
    public UILabel Label_Price;

    int mCh_Index = -1;



    void Update()
    {

    }

    public void SetPopup_Buy_Hint()
    {
        Label_Price.text = string.Format("{0:N0}", Integers.PRICE_HINT);
    }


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

    public void onClickHint(GameObject button)
    {
        if (button.name.Equals("Btn_Yes"))
        {
            int gem = UserInfoManager.instance().getGem();

            // Having exactly the price in gems is enough to buy.
            if (gem >= Integers.PRICE_HINT) //구매
            {
                UserInfoManager.instance().setMinusGem(Integers.PRICE_HINT);

                UserInfoManager.instance().setSaveItem("17001", true);

                // Every dash is removed from the localized title and the ends are trimmed before
                // it is shown, so a title such as "- X -" becomes "X".
                Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_GIRL_HINT", "ui_item_hint", Localization.Get("POPUP_TITLE_4", true).Replace("-", string.Empty).Trim());

                Scene_Base.refresh();

                Ray_Singleton<Ray_StatisticsManager>.Instance.SendBuyItem_Adbrix("17001");

                EndLayer();
            }
            else   //실패 , 보석상점 
            {
                Debug.Log("골드 구매 팝업 ");

                Ray_Singleton<PopupManager>.Instance.openPopup_Empty_Gold();

                EndLayer();
            }

        }

        if (button.name.Equals("Btn_No"))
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

        Destroy(gameObject);
    }

}
