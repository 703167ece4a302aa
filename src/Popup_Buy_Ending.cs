/*
 * Shows a popup for buying a character's ending story at the fixed price Integers.PRICE_ENDING.
 * One purchase unlocks both endings for that character. SetPopup_Buy_Ending reads the name and ID
 * from entry 8 of the list, so a list with at least nine entries must be passed. After the
 * background fades in, the inner panel is shown. onClickBuy then either records the ending and
 * deducts gems, or closes and opens the empty-gold popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class Popup_Buy_Ending : BCLayer
{
    public static event System.Action<int> Action_ED_Item_Refrash;

    public GameObject mSprite_Bg;
    public GameObject mSprite_In_Bg;

    public UILabel Label_Item_Name;
    public UILabel Label_Item_Ment;
    public UILabel Label_Item_Price;
    public UI2DSprite Sprite_Item;

    List<xmlItemData> mList_ItemData;

    string mItem_ID = string.Empty;
    int mCh_Type = -1;

    string mItem_Name;
    string mItem_Img;
    string mItem_Ment;
    int mFollower;
    int mItem_Price;
    
    void Update()
    {

    }

    public void SetPopup_Buy_Ending(int ch_type, List<xmlItemData> list = null)
    {
        mCh_Type = ch_type;
        mList_ItemData = list;
        mItem_ID = mList_ItemData[8].look_id;  //여주 ending 아이템 들어왔을때 했던 과정들 똑같아야함..
        mItem_Name = mList_ItemData[8].look_name;
        mItem_Ment = string.Format(Localization.Get("POPUP_LABEL_1", true), mItem_Name);
        mItem_Price = Integers.PRICE_ENDING;

        Sprite_Item.sprite2D = Resources.Load<Sprite>("Images/Item_Look/Thum/ui_item_ending_story");
        Sprite_Item.MakePixelPerfect();

        Label_Item_Name.text = mItem_Name;
        Label_Item_Ment.text = mItem_Ment;
        // N0 formats with group separators and no decimals, so 12000 shows as 12,000 under a
        // culture that uses commas.
        Label_Item_Price.text = string.Format("{0:N0}", mItem_Price);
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
        // Runs as the fade-in callback, so the inner panel appears only after the 0.3 second
        // background fade ends.
        mSprite_In_Bg.SetActive(true);
    }

    public void onClickBuy(GameObject button)
    {
        if (button.name.Equals("Btn_No"))
            EndLayer();

        if (button.name.Equals("Btn_Yes"))
        {
            int gem = UserInfoManager.instance().getGem();

            if (gem >= mItem_Price) //구매
            {
                setSaveItem();

                UserInfoManager.instance().setMinusGem(mItem_Price); // 젬 마이너스해주기

                Scene_Base.refresh();

                Ray_Singleton<Ray_StatisticsManager>.Instance.SendBuyItem_Adbrix(mItem_ID);
                EndLayer();

                // The item-received popup opens only when a listener is subscribed to
                // Action_ED_Item_Refrash; the purchase itself is saved either way.
                if (Action_ED_Item_Refrash != null)
                {
                    Action_ED_Item_Refrash(mCh_Type);

                    Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_GIRL_ED", "ui_item_ending_story", mItem_Name);
                }
            }
            else   //실패 , 보석상점 
            {
                EndLayer();

                Ray_Singleton<PopupManager>.Instance.openPopup_Empty_Gold();
            }
        }

    }

    void setSaveItem()
    {
        // Both the happy and the normal ending flags are set for the same character.
        UserInfoManager.instance().setSaveHappyEnding(mCh_Type, true); //저장해주기
        UserInfoManager.instance().setSaveNormalEnding(mCh_Type, true);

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
