/*
 * Runs the boy-character dressing room. Start reads whether a partner is saved (getSaveSum_Quter)
 * and, if so, the saved boy index. For that index it shows the matching CH_BOY object, moves
 * Object_Ch, loads a background from BG_NAME, and refreshes every Item_Boy slot and the BOY_
 * character manager. The tab buttons call onClickBoyOnOff to switch the index, and popup and item
 * events re-run the same refresh. BG_NAME, CH_BOY_POS, CH_BOY, Item_Boy, BOY_ and the Btn_Boy
 * arrays are all indexed by the same boy index, so their lengths have to line up. isActionBtn and
 * isActionSelectItem are click locks that Invoke clears after 0.5 s.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Scene_Room_Boy : Scene_Base
{
    public TextFx.TextFxNGUI Label_Tip_Ment;
    [Header("남주 배경")]
    public UI2DSprite msprite_Bg;
    /// <summary>
    /// One background sprite name per boy index. It is appended to "Images/00_background/" and
    /// loaded with Resources.Load.
    /// </summary>
    string[] BG_NAME = new string[] { "bg17", "bg59", "bg43", "bg58" };
    [Header("아이템 그리드")]
    public GameObject Grid_Item;
    private string mItem_Type = string.Empty;
    [Header("여주아이템")]
    public Item_Girl[] Item_Boy;

    public GameObject[] Btn_Boy_On;
    public GameObject[] Btn_Boy_Off;
    public GameObject Object_Ch;

    public GameObject[] CH_BOY;
    /// <summary>
    /// Local position of Object_Ch for each boy index; for example, index 2 places it at (-352,
    /// -920).
    /// </summary>
    private Vector2[] CH_BOY_POS = new Vector2[] { new Vector2(-343, -900), new Vector2(-336, -902), new Vector2(-352, -920), new Vector2(-320, -902) };

    [Header("남주 케릭터 매니저")]
    public CharcaterManager[] BOY_;

    string BTN_NONE = "btn_look";
    string BTN_SELECT = "btn_look_sel";

    private static Scene_Room_Girl _instance;
    /// <summary>
    /// Set in OnEnable and cleared once the first frame of Start has ended. onClickItem ignores
    /// clicks while it is true.
    /// </summary>
    private bool isActionLodingAnim = false;
    private int mItem_Index;
    /// <summary>
    /// Set at the start of Start and cleared only by isActionSelectItem_, which runs through
    /// Invoke.
    /// </summary>
    private bool isActionSelectItem = false;
    private bool isActionEnableItem = false;
    private float move_y_up = 162.35f;
    private float move_y_down = 0;

    /// <summary>
    /// Lazily resolves a Scene_Room_Girl. It first searches the loaded scene, then looks for a
    /// GameObject named after that type (creating one if none exists), and finally adds the
    /// component and caches it in _instance.
    /// </summary>
    public static Scene_Room_Girl Instance_SceneRobby
    {
        get
        {
            if (_instance == null)
            {
                _instance = (Scene_Room_Girl)FindObjectOfType(typeof(Scene_Room_Girl));
                if (_instance == null)
                {
                    string name = typeof(Scene_Room_Girl).ToString();
                    GameObject go = GameObject.Find(name);
                    if (go == null)
                    {
                        go = new GameObject();
                        go.name = name;
                    }
                    _instance = go.AddComponent<Scene_Room_Girl>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Subscribes to four static events, and OnDisable removes the same four handlers. Each
    /// enable/disable cycle therefore leaves at most one subscription per handler.
    /// </summary>
    void OnEnable()
    {
        Scene_Base.Instance.showTopbar(true, string.Empty);
        isActionLodingAnim = true;
        Popup_Buy_Look.Action_Item_Refash += Action_Ch_Refash;
        Popup_Gold_Event.Action_Room_Boy_Packgage += Action_Item_Quter_Refrash;
        Item_Girl.Action_Item_OnOff_Boy += Action_Item_OnOff_Boy;
        Popup_Look_Share.Action_Idol_Item_Alret += Action_Item_Idol_Refresh;
    }

    void OnDisable()
    {

        Popup_Buy_Look.Action_Item_Refash -= Action_Ch_Refash;
        Popup_Gold_Event.Action_Room_Boy_Packgage -= Action_Item_Quter_Refrash;
        Item_Girl.Action_Item_OnOff_Boy -= Action_Item_OnOff_Boy;
        Popup_Look_Share.Action_Idol_Item_Alret -= Action_Item_Idol_Refresh;

    }
    void OnGUI()
    {
    }

    IEnumerator Start()
    {
        Scene_Base.Instance.PlayBgm("BGM", "ingame_room");
        isActionSelectItem = true;
        // With no partner saved, the character UI, buttons and items are forced to index 0, and
        // the CH_BOY objects keep whatever active state the scene gave them.
        if (!UserInfoManager.instance().getSaveSum_Quter())
        {
            BOY_[0].SetBoyChracterUI(0, 1, string.Empty);
            SetBoyOnOffUI(0);
            for (var i = 0; i < Item_Boy.Length; i++)
            {
                Item_Boy[i].SetItemBoySetting(0);
            }
        }
        else
        {
            mBoy_index = UserInfoManager.instance().getSaveSum_Boy();
            // The loop is bounded by CH_BOY.Length but also indexes Item_Boy, so Item_Boy needs at
            // least as many entries.
            for (var i = 0; i < CH_BOY.Length; i++)
            {
                if (i == mBoy_index)
                {
                    CH_BOY[i].SetActive(true);
                }
                else
                {
                    CH_BOY[i].SetActive(false);
                }
                Item_Boy[i].SetItemBoySetting(mBoy_index);
            }
            BOY_[UserInfoManager.instance().getSaveSum_Boy()].SetBoyChracterUI(mBoy_index, 1, string.Empty);
            SetBoyOnOffUI(mBoy_index);
        }
        // On the no-partner path mBoy_index keeps its initializer value of 0, so position and
        // background match the index-0 UI.
        Object_Ch.transform.localPosition = CH_BOY_POS[mBoy_index];
        msprite_Bg.sprite2D = Resources.Load<Sprite>(string.Format("Images/00_background/{0}", BG_NAME[mBoy_index]));
        // Waiting one frame before clearing isActionLodingAnim, then 1 s plus the 0.5 s Invoke,
        // keeps item clicks blocked for roughly 1.5 s after the scene opens.
        yield return new WaitForEndOfFrame();
        isActionLodingAnim = false;
        yield return new WaitForSeconds(1);
        Invoke("isActionSelectItem_", 0.5f);
    }

    void Update()
    {

    }

    /// <summary>
    /// Returns while either lock is set. Otherwise it schedules isActionSelectItem_ 0.5 s later.
    /// </summary>
    public void onClickItem(GameObject button)
    {
        if (isActionSelectItem)
            return;
        if (isActionLodingAnim)
            return;
        Invoke("isActionSelectItem_", 0.5f);
    }

    void isActionSelectItem_()
    {
        isActionSelectItem = false;
    }

    void Action_Ch_Refash()
    {
        // The bound is a fixed 4, so Item_Boy must hold at least four slots.
        for (var i = 0; i < 4; i++)
        {
            Item_Boy[i].SetItemBoySetting(mBoy_index);
        }
        BOY_[mBoy_index].SetBoyChracterUI(mBoy_index, 1, string.Empty);
    }

    /// <summary>
    /// Handler for Item_Girl.Action_Item_OnOff_Boy. It redraws items and the character for the
    /// index it receives but leaves mBoy_index, the position and the background unchanged.
    /// </summary>
    void Action_Item_OnOff_Boy(int boy_index)
    {
        for (var i = 0; i < 4; i++)
        {
            Item_Boy[i].SetItemBoySetting(boy_index);
        }
        BOY_[boy_index].SetBoyChracterUI(boy_index, 1, string.Empty);
    }

    void Action_Item_Idol_Refresh(int boy_index, string item_id)
    {
        // The popup opens only when item_id equals one of these four IDs. boy_index must be a
        // valid index into Strings.BOY_NAME_LOCAL, which supplies the localized name in the title.
        string[] idol_boy_id = new string[] { "12004", "13004", "14004", "15004" };
        foreach (var ID in idol_boy_id)
        {
            if (ID.Equals(item_id))
            {
                Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item(
                    "ITEM_GET_TYPE_IDOL",
                    "ui_item_idol_story",
                    string.Format("{0} 아이돌 스토리", Localization.Get(Strings.BOY_NAME_LOCAL[boy_index], true)));

            }
        }
    }

    /// <summary>
    /// Mirrors the first half of Start but re-reads the saved boy index on each use. It does not
    /// update mBoy_index, Object_Ch's position or the background.
    /// </summary>
    void Action_Item_Quter_Refrash()
    {
        if (!UserInfoManager.instance().getSaveSum_Quter())
        {
            BOY_[0].SetBoyChracterUI(0, 1, string.Empty);
            SetBoyOnOffUI(0);
            for (var i = 0; i < Item_Boy.Length; i++)
            {
                Item_Boy[i].SetItemBoySetting(0);
            }
        }
        else
        {
            for (var i = 0; i < CH_BOY.Length; i++)
            {
                if (i == UserInfoManager.instance().getSaveSum_Boy())
                {
                    CH_BOY[i].SetActive(true);
                }
                else
                {
                    CH_BOY[i].SetActive(false);
                }
                Item_Boy[i].SetItemBoySetting(UserInfoManager.instance().getSaveSum_Boy());
            }
            BOY_[UserInfoManager.instance().getSaveSum_Boy()].SetBoyChracterUI(UserInfoManager.instance().getSaveSum_Boy(), 1, string.Empty);
            SetBoyOnOffUI(UserInfoManager.instance().getSaveSum_Boy());
        }
    }

    int mBoy_index = 0;
    bool isActionBtn = false;
    public void onClickBoyOnOff(GameObject button)
    {
        if (isActionBtn)
            return;
        // Takes the number after the first four characters of the parent's name; a parent named
        // "Boy_2" yields 2. A non-numeric suffix makes int.Parse throw.
        mBoy_index = int.Parse(button.transform.parent.name.Substring(4));
        SetBoyOnOffUI(mBoy_index);
        for (var i = 0; i < CH_BOY.Length; i++)
        {
            if (i == mBoy_index)
            {
                CH_BOY[i].SetActive(true);
            }
            else
            {
                CH_BOY[i].SetActive(false);
            }
            Item_Boy[i].SetItemBoySetting(mBoy_index);
        }
        // Blocks further tab and back clicks for 0.5 s, until isActionBtn_ clears the flag.
        isActionBtn = true;
        Invoke("isActionBtn_", 0.5f);
        Object_Ch.transform.localPosition = CH_BOY_POS[mBoy_index];
        msprite_Bg.sprite2D = Resources.Load<Sprite>(string.Format("Images/00_background/{0}", BG_NAME[mBoy_index]));
    }

    /// <summary>
    /// For each index, shows the "on" button of the chosen index and the "off" button of every
    /// other one. The loop bound is Btn_Boy_Off.Length, but Btn_Boy_On and Item_Boy are indexed the
    /// same way.
    /// </summary>
    void SetBoyOnOffUI(int boy_index)
    {
        for (var i = 0; i < Btn_Boy_Off.Length; i++)
        {
            if (boy_index == i)
            {
                Btn_Boy_On[boy_index].SetActive(true);
                Btn_Boy_Off[boy_index].SetActive(false);
            }
            else
            {
                Btn_Boy_On[i].SetActive(false);
                Btn_Boy_Off[i].SetActive(true);
            }
            Item_Boy[i].SetItemBoySetting(boy_index);
        }
        BOY_[boy_index].SetBoyChracterUI(boy_index, 1, string.Empty);
    }

    public void onClickMyRoom()
    {
        if (isActionBtn)
            return;
        // Nothing schedules isActionBtn_ here, so the flag stays set while the scene is popped.
        isActionBtn = true;
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP, null, null);
    }

    void isActionBtn_()
    {
        isActionBtn = false;
    }

    public override void EndScene()
    {
        base.EndScene();
    }

    /// <summary>
    /// Builds an NGUI EventDelegate that calls eventName on the Scene_Room_Girl component of this
    /// GameObject and passes objectParam as its single GameObject argument.
    /// </summary>
    public EventDelegate eventDelegateTemplate(GameObject objectParam, string eventName)
    {
        EventDelegate pEventDelegate = new EventDelegate(this.gameObject.GetComponent<Scene_Room_Girl>(), eventName);
        EventDelegate.Parameter pParameter = new EventDelegate.Parameter();

        pParameter.obj = objectParam;
        pParameter.expectedType = typeof(GameObject);
        pEventDelegate.parameters[0] = pParameter;
        return pEventDelegate;
    }

}
