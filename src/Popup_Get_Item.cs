/*
 * Shows a reward with an image, a name and a message. SetPopup_Get_Item plays a sound, picks a
 * Resources image path from the type string, builds the name and message, and loads the sprite.
 * StartLayer fades in the background and then shows the inner panel. Closing through "Btn_Yes" or
 * the close button ends the layer, raises the static Action_Refrash event and destroys the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class Popup_Get_Item : BCLayer
{
    public GameObject mSprite_Bg = null;
    public GameObject mSprite_In_Bg = null;

    public UILabel Label_Item_Name;
    public UILabel Label_Item_Ment;
    public UI2DSprite Sprite_Item;

    List<xmlItemData> mList_ItemData;

    string mItem_Name;
    string mItem_Img;
    string mItem_Ment;
    /// <summary>
    /// Stays empty unless a type below matches, which triggers the fallback image.
    /// </summary>
    string mPath = string.Empty;
    // Use this for initialization

    public static event System.Action Action_Refrash;
    // Update is called once per frame
    void Update()
    {
    }

    //팝업 셋팅
    public void SetPopup_Get_Item(string type, string item_img, string item_name)
    {
        Scene_Base.Instance.PlayBgm("SFX", "ingame_sfx02");
        mItem_Name = item_name;
        Debug.LogError("type : " + type+ "/ item_img : " + item_img + "/ item_name : " +item_name);
        // The type checks are separate exact matches; an unknown type changes nothing and falls
        // back to the default image.
        if (type.Equals("ITEM_GET_TYPE_GIRL_LOOK"))
        {
            mPath = "Images/Item_Look/Thum/Girl/" + item_img;
        }

        if (type.Equals("ITEM_GET_TYPE_GIRL_BOY"))
        {
            mPath = "Images/Item_Look/Thum/Boy/" + item_img;
        }

        if (type.Equals("ITEM_GET_TYPE_GIRL_HINT"))
        {
            mPath = "Images/Item_Hint/" + item_img;
        }

        if (type.Equals("ITEM_GET_TYPE_GIRL_SUM"))
        {
            mPath = "Images/08_Date_Quarter/" + item_img;
        }

        if (type.Equals("ITEM_GET_TYPE_GIRL_ED"))
        {
            mPath = "Images/Item_Look/Thum/" + item_img;
        }

        if (type.Equals("ITEM_GET_TYPE_IDOL"))
        {
            mPath = "Images/Item_Look/Thum/" + item_img;
        }
        
        if (type.Equals("ITEM_GET_TYPE_BONUS"))
        {
            mPath = "Images/Item_Look/Thum/" + item_img;
        }



        // The coupon type ignores item_img and item_name and uses a fixed image and a localized
        // name.
        if (type.Equals("ITEM_GET_TYPE_COUPON"))
        {
            mPath = "Images/12_Offerwall/ui_item_earlybird";
            mItem_Name = Localization.Get("POPUP_LABEL_84");
        }

        if (type.Equals("ITEM_GET_TYPE_GOLD"))
        {
            mPath = "Images/12_Offerwall/item_cubic_02";
            // The name becomes the count, a space, then the localized gem word; for example
            // item_name "50" gives "50 " followed by that word.
            mItem_Name = string.Format("{0} {1}", item_name, Localization.Get("STRING_GEM"));
        }



        // Fallback image for types that set no path.
        if (mPath.Equals(string.Empty))
        {
            mPath = "Images/12_Offerwall/item_cubic_02";
        }

        Label_Item_Name.text = mItem_Name;
        // The localized format string receives the final name as {0}.
        mItem_Ment = string.Format(Localization.Get("POPUP_LABEL_35"), mItem_Name);
        Label_Item_Ment.text = mItem_Ment;

        // Resources.Load returns null for a missing path, which leaves the sprite empty.
        Sprite_Item.sprite2D = Resources.Load<Sprite>(mPath);
        Sprite_Item.MakePixelPerfect();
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
    }

    //버튼 오버라이드
    public void onClickBuy(GameObject button)
    {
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
        // A static event, so its subscribers are not tied to this popup; it fires on every close,
        // before the object is destroyed.
        if (Action_Refrash != null) Action_Refrash();
        Destroy(this.gameObject);
    }
}
