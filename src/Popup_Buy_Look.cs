/*
 * Shows a popup for buying a look item for either the heroine or one of the boys. On purchase it
 * saves the item, equips it and adds its love points. mCh_Type selects the owner: -1 means the
 * heroine, and any other value is a boy index used for the save and equip calls. SetPopup_Buy_Look
 * copies the entry at item_type into fields and fills the labels and thumbnail; it must run before
 * the buy button is used. After the background fades, the inner panel scales in. Every close goes
 * through EndLayer, which raises Action_Item_Idol_Refresh with the character type before
 * destroying the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Popup_Buy_Look : BCLayer
{
    public static event System.Action Action_Item_Refash;
    public static event System.Action<int> Action_Item_Idol_Refresh;

    public GameObject mSprite_Bg;
    public GameObject mSprite_In_Bg;

    public UILabel Label_Item_Name;
    public UILabel Label_Plus_Favorate;
    public UILabel Label_Item_Ment;
    public UILabel Label_Item_Price;
    public UI2DSprite Sprite_Look_Thum;

    List<xmlItemData> mList_ItemData;

    string mItem_Name = string.Empty;
    string mItem_Img = string.Empty;
    string mItem_Ment = string.Empty;
    string mItem_Look_Thum = string.Empty;
    string mItem_ID = string.Empty;
    int mItem_Price;
    int mPoint;
    int mPoint_Date;

    int mCh_Type = -1;

    void Update()
    {
    }

    public void SetPopup_Buy_Look(int ch_type, int item_type, List<xmlItemData> list = null)
    {
        mCh_Type = ch_type;
        mList_ItemData = list;
        mItem_ID = mList_ItemData[item_type].look_id;
        mItem_Img = mList_ItemData[item_type].look_look_img;
        mItem_Look_Thum = mList_ItemData[item_type].look_thumbnail;
        mPoint = int.Parse(mList_ItemData[item_type].look_sum_point);

        // The date point is optional: when the field is empty, the parse is skipped and
        // mPoint_Date keeps its default of 0.
        if (!mList_ItemData[item_type].look_common_date_point.Equals(string.Empty))
            mPoint_Date = int.Parse(mList_ItemData[item_type].look_common_date_point);

        mItem_Name = mList_ItemData[item_type].look_name;
        mItem_Ment = string.Format(Localization.Get("POPUP_LABEL_1", true),mItem_Name);
        mItem_Price = int.Parse(mList_ItemData[item_type].look_price);

        Label_Item_Name.text = mItem_Name;
        Label_Item_Ment.text = mItem_Ment;

        string folder = string.Empty;

        // -1 means the heroine, so her thumbnails load from the Girl folder and every other type
        // loads from Boy, as in Images/Item_Look/Thum/Boy/ followed by the thumbnail name.
        if (mCh_Type == -1)
            folder = "Girl";
        else
            folder = "Boy";

        Sprite_Look_Thum.sprite2D = Resources.Load<Sprite>(string.Format("Images/Item_Look/Thum/{0}/{1}", folder, mItem_Look_Thum));

        Debug.Log("꺌랼랴랼랼랴 : " + string.Format("Images/Item_Look/Thum/{0}/{1}", folder, mItem_Look_Thum));

        // Shows the raw love-point text from the entry, not the parsed mPoint.
        Label_Plus_Favorate.text = mList_ItemData[item_type].look_sum_point;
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
        mSprite_In_Bg.SetActive(true);
        AnimationUtil.ScaleIn_Mid(mSprite_In_Bg, null, 0.3f);
    }

    public void onClickBuy(GameObject button)
    {
        if (button.name.Equals("Btn_No"))
            EndLayer();

        if (button.name.Equals("Btn_Yes"))
        {
            int gem = UserInfoManager.instance().getGem();

            // Only a price strictly above the balance fails, so a balance equal to the price buys
            // the item.
            if (mItem_Price > gem)
            {
                EndLayer();

                Ray_Singleton<PopupManager>.Instance.openPopup_Empty_Gold();
            }
            else
            {
                setSaveItem();

                UserInfoManager.instance().setMinusGem(mItem_Price); // 젬 마이너스해주기

                if (Action_Item_Refash != null)
                    Action_Item_Refash();

                Scene_Base.refresh();

                // Unity's Destroy removes the object only after the current frame's updates, so
                // the share popup and statistics calls below still run.
                EndLayer();

                Ray_Singleton<PopupManager>.Instance.openPopup_Look_Share(mCh_Type, mItem_ID);

                Ray_Singleton<Ray_StatisticsManager>.Instance.SendBuyItem_Adbrix(mItem_ID);

            }
            
        }
    }

    /// <summary>
    /// Saves ownership, adds mPoint to the stored love points and equips the look for the owner
    /// given by mCh_Type. For example, 40 stored points plus an item worth 15 stores 55.
    /// </summary>
    void setSaveItem()
    {
        UserInfoManager.instance().setSaveItem(mItem_ID, true); //저장해주기
        
        if (mCh_Type == -1)
        {
            int love_point = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_hero", -1);
            UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_hero", -1, mPoint + love_point);

            Debug.LogError("여주 호감도 이전 : " + love_point + "/ 올라갈 호감도 : " + mPoint + "/ 합한 호감도 : " + UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_hero", -1));

            UserInfoManager.instance().setSaveEquipItem_Hero(mItem_Img);
        }
        else
        {
            int love_point = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", mCh_Type);
            UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", mCh_Type, mPoint + love_point);

            Debug.LogError("남주 "  + mCh_Type + " 호감도 이전 : " + love_point + "/ 올라갈 호감도 : " + mPoint + "/ 합한 호감도 : " + UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", mCh_Type));

            UserInfoManager.instance().setSaveEquipItem_BOY(mCh_Type, mItem_Img);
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
        // Raised on every close, including the No and close buttons, not only after a purchase.
        if(Action_Item_Idol_Refresh != null)
            Action_Item_Idol_Refresh(mCh_Type);

        Destroy(gameObject);
    }

}
