/*
 * Confirms a date with one of four boys, chosen by boy_index 0–3. SetPopup_Date_Select fills the
 * question text, keeps the boy's line for later and puts a fresh copy of his character prefab
 * under Character. The fade-in then shows the talk box and animates that line. "Btn_Yes" saves the
 * choice, equips his date item, sets his date points, records the play type and replaces the scene
 * with Scene_Ingame; "Btn_No" or close just ends the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class Popup_Date_Select : BCLayer
{
    public GameObject mSprite_Bg = null;
    public GameObject mSprite_In_Bg = null;

    public GameObject Object_TalkBox;
    public TextFx.TextFxNGUI Label_Ch_Ment;
    public UILabel Label_Date_Ment;
    string mMent = string.Empty;
    public GameObject Character;
    /// <summary>
    /// Character prefabs indexed by boy index.
    /// </summary>
    public CharcaterManager[] BOY_;
    /// <summary>
    /// Set by SetPopup_Date_Select and read on "Btn_Yes", so the setup has to run first.
    /// </summary>
    int mBoy_Index;
    // Use this for initialization

    // Update is called once per frame
    void Update()
    {
    }

    //팝업 셋팅
    public void SetPopup_Date_Select(int boy_index)
    {
        Debug.Log("SetPopup_Date_Select boy_index : " + boy_index);
        mBoy_Index = boy_index;
        // A four-entry array, so a boy_index outside 0–3 throws here or at BOY_.
        string[] tempMent1 = { "DATE_LABEL_7", "DATE_LABEL_8", "DATE_LABEL_9", "DATE_LABEL_10" };
        Label_Date_Ment.text = string.Format(Localization.Get("DATE_LABEL_6"), Localization.Get(Strings.BOY_NAME_LOCAL[boy_index]));
        mMent = Localization.Get(tempMent1[boy_index]);
        // The label is cleared so the line only shows when StartInPopupAnimation sets and plays
        // it.
        Label_Ch_Ment.SetText(string.Empty);

        CharcaterManager tempBoy = Instantiate(BOY_[boy_index]);
        // The new copy is not parented yet, so child 0 is the previous character, which gets
        // destroyed.
        if (Character.transform.childCount != 0)
            Destroy(Character.transform.GetChild(0).gameObject);
        tempBoy.transform.SetParent(Character.transform);
        tempBoy.transform.localScale = Vector3.one;
        // The Vector2 is widened to (1, 1, 0).
        tempBoy.transform.localPosition = Vector2.one;
        tempBoy.SetBoyChracterUI(boy_index, 2, string.Empty);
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
        Object_TalkBox.SetActive(true);
        Label_Ch_Ment.SetText(mMent);
        Label_Ch_Ment.AnimationManager.PlayAnimation(0f, 0);
    }
    //버튼 오버라이드
    public void onClickDateYesNo(GameObject button)
    {
        if (button.name.Equals("Btn_No"))
        {
            EndLayer();
        }
        if (button.name.Equals("Btn_Yes"))
        {
            UserInfoManager.instance().setSaveDate_Boy_Index(mBoy_Index);
            // Item id by boy index; for example index 2 equips "item_boy3_2".
            string[] tempItem = { "item_boy1_2", "item_boy2_2", "item_boy3_2", "item_boy4_2" };
            UserInfoManager.instance().setSaveEquipItem_BOY(mBoy_Index, tempItem[mBoy_Index]);
            UserInfoManager.instance().setSaveLovePoint_DateCommon(mBoy_Index, Integers.DATE_COMMON_POINT);



            // The scene is given the same play type that is saved on the next line.
            Dictionary<string, object> tempD = new Dictionary<string, object>();
            tempD.Add("INGAME_TYPE", "INGAME_TYPE_DATE_PLAY");
            UserInfoManager.instance().setSavePlayGame("INGAME_TYPE_DATE_PLAY");
            // This path does not call EndLayer; it relies on the scene replacement instead.
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "Scene_Ingame", tempD);
        }
    }
    //크로그 버튼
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
