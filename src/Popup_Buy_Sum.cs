/*
 * Shows a popup for buying a character's item from the date list with gems. SetPopup_Buy_Sum
 * copies the entry at ch_index into fields, loads its thumbnail from the date image folder and
 * fills the labels; it must run before a button is pressed. On Yes with enough gems, onClickYesNo
 * deducts the price, saves the item, notifies listeners and opens the item-received popup. With
 * too few gems it closes and opens the empty-gold popup. Unlike the date purchase, it adds no love
 * points and equips nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Popup_Buy_Sum : BCLayer
{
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
    string mItem_Name = string.Empty;
    private int mItem_Price;


    void Update()
    {
        
    }

    public void SetPopup_Buy_Sum(List<xmlItemData> list, int ch_index)
    {
        mCh_Index = ch_index;
        mListSum = list;
        mItem_ID = mListSum[mCh_Index].look_id;
        mItem_Sprite = mListSum[mCh_Index].look_thumbnail;
        mItem_Name = mListSum[mCh_Index].look_name;
        // int.Parse throws a FormatException when look_price is not a plain integer, so a
        // malformed price throws before the labels are filled.
        mItem_Price = int.Parse(mListSum[mCh_Index].look_price);

        Debug.LogError("SetPopup_Buy_Sum mCh_Index : " + mCh_Index + "/ mItem_Price : " + mItem_Price);

        //보석
        Label_Price.text = mItem_Price.ToString();

        //이미지
        Sprite_Boy.sprite2D = Resources.Load<Sprite>(string.Format("Images/08_Date_Quarter/{0}", mItem_Sprite));

        //이름
        Label_Name.text = mItem_Name;

        Label_Ment.text = string.Format(Localization.Get("POPUP_LABEL_19", true), mItem_Name);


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

            // The check is inclusive: 50 gems with a price of 50 buys the item and leaves 0.
            if (gem >= mItem_Price) //구매
            {
                UserInfoManager.instance().setMinusGem(mItem_Price); // 젬 마이너스해주기
                UserInfoManager.instance().setSaveItem(mItem_ID, true); //저장해주기

                if (Action_Item_Refrash != null)
                    Action_Item_Refrash();

                Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_GIRL_SUM", mItem_Sprite, mItem_Name);

                // EndLayer destroys this object only at the end of the frame, so the refresh and
                // statistics calls after it still run.
                EndLayer();

                Scene_Base.refresh();

                Ray_Singleton<Ray_StatisticsManager>.Instance.SendBuyItem_Adbrix(mItem_ID);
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
