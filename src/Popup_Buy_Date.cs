/*
 * Shows a confirmation popup for buying one character's date item with gems. SetPopup_Buy_Date
 * must run before a button is pressed. It copies the entry at ch_index from the list into fields
 * and fills the labels and the sprite. StartLayer fades the background in. onClickYesNo then
 * either completes the purchase or closes and opens the empty-gold popup. A purchase deducts gems,
 * saves and equips the item, adds love points, notifies listeners and opens the share popup. Every
 * exit goes through EndLayer, which destroys the popup's object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Popup_Buy_Date : BCLayer
{
    /// <summary>
    /// Raised after a successful purchase so subscribers can redraw their item lists. It is
    /// null-checked before raising because it may have no subscribers.
    /// </summary>
    public static event System.Action Action_Item_Refrash;

    public GameObject mSprite_Bg;
    public GameObject mSprite_In_Bg;

    public UI2DSprite Sprite_Boy;
    public UILabel Label_Name;
    public UILabel Label_Price;
    public UILabel Label_Ment;

    List<xmlItemData> mListSum;

    int mCh_Index = -1;
    string mItem_ID = string.Empty;
    string mItem_Sprite = string.Empty;
    string mItem_Look_Sprite = string.Empty;
    string mItem_Name = string.Empty;
    private int mItem_Price;
    string mPoint_Love;
    string mPoint_Common_Date;


    void Update()
    {
        
    }

    public void SetPopup_Buy_Date(List<xmlItemData> list, int ch_index)
    {
        // ch_index is both the list index and the character slot passed to the save and equip
        // calls, so the list order must match the character order.
        mCh_Index = ch_index;
        mListSum = list;
        mItem_ID = mListSum[mCh_Index].look_id;
        mItem_Sprite = mListSum[mCh_Index].look_thumbnail;
        // int.Parse throws a FormatException if look_price is not a plain integer, and that
        // happens before any label is filled.
        mItem_Price = int.Parse( mListSum[mCh_Index].look_price);
        mItem_Look_Sprite = mListSum[mCh_Index].look_look_img;
        mItem_Name = mListSum[mCh_Index].look_name;

        //보석
        Label_Price.text = mItem_Price.ToString();

        //이미지
        Sprite_Boy.sprite2D = Resources.Load<Sprite>(string.Format("Images/08_Date_Quarter/ui_item_freepass_0{0}", mCh_Index + 1));

        //이름
        Label_Name.text = mItem_Name;
        mPoint_Love = mListSum[mCh_Index].look_sum_point;
        mPoint_Common_Date = mListSum[mCh_Index].look_common_date_point;

        Label_Ment.text = string.Format(Localization.Get("POPUP_LABEL_86", true), Localization.Get(Strings.BOY_NAME_LOCAL[ch_index], true));
        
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

    public void onClickYesNo(GameObject button)
    {
        if (button.name.Equals("Btn_Yes"))
        {
            int gem = UserInfoManager.instance().getGem();

            // A price equal to the balance is allowed: with 100 gems and a price of 100 the
            // purchase goes through and leaves 0.
            if (gem >= mItem_Price) //구매
            {
                UserInfoManager.instance().setMinusGem(mItem_Price); // 젬 마이너스해주기
                UserInfoManager.instance().setSaveItem(mItem_ID, true); //저장해주기
                UserInfoManager.instance().setSaveEquipItem_BOY(mCh_Index, mItem_Look_Sprite);

                int love_point = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", mCh_Index);
                UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", mCh_Index, love_point + int.Parse(mPoint_Love));

                Ray_Singleton<Ray_StatisticsManager>.Instance.SendBuyItem_Adbrix(mItem_ID);

                if (Action_Item_Refrash != null)
                    Action_Item_Refrash();

                Ray_Singleton<PopupManager>.Instance.openPopup_Look_Share(mCh_Index, mItem_ID);

                Scene_Base.refresh();

                EndLayer();

            }
            else   //실패 , 보석상점 
            {
                EndLayer();

                Debug.Log("골드 구매 팝업 ");

                Ray_Singleton<PopupManager>.Instance.openPopup_Empty_Gold();
            }

        }

        if (button.name.Equals("Btn_No"))
        {
            EndLayer();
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

    public override void EndLayer()
    {
        base.EndLayer();

        Destroy(gameObject);
    }
}
