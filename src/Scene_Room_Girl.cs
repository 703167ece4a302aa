/*
 * Runs the heroine's room, the hub that leads to the story and to side scenes. Start waits one
 * frame, drops out if the object was disabled meanwhile, then acts on the saved story index: a
 * mid-ad, a review prompt, the episode label, one-off popups, and the bonus lock, item slots,
 * animations and package button. onClickRobby reads the saved play mode and partner choice to
 * decide which scene to push, passing the mode in the shared data dictionary under "INGAME_TYPE".
 * Popup events re-run the character and item refresh and unlock the bonus story once all four
 * items in mStrGirl_Item_ID are owned. ISACTION_ROOM_BACKKEY blocks the back key from OnEnable
 * until Start finishes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

//여주인공 내 방 입니다. 

public class ItemScript : MonoBehaviour
{
    public ItemScript() { }

    /// <summary>
    /// Returns an NGUI EventDelegate that calls eventName on this GameObject's ItemScript and
    /// passes objectParam as its GameObject argument.
    /// </summary>
    public EventDelegate eventDelegateTemplate(GameObject objectParam, string eventName)
    {
        EventDelegate pEventDelegate = new EventDelegate(this.gameObject.GetComponent<ItemScript>(), eventName);
        EventDelegate.Parameter pParameter = new EventDelegate.Parameter();

        pParameter.obj = objectParam;
        pParameter.expectedType = typeof(GameObject);
        pEventDelegate.parameters[0] = pParameter;
        return pEventDelegate;
    }
}


public class Scene_Room_Girl : Scene_Base
{
    public GameObject Object_Tip; //팁


    public TextFx.TextFxNGUI Label_Tip_Ment; //팁멘트
    public UILabel Label_Tip_Ment_;
    public UILabel Label_Story_Title;

    [Header("이벤트 있는 버튼들")]
    public GameObject Btn_Bouns; //보너스
    public GameObject Btn_EP; //플레이
    public GameObject Btn_Package; //패키지


    [Header("아이템 그리드")]
    public GameObject Grid_Item;
    [Header("여주아이템")]
    public Item_Girl[] Girl_Item;

    //그리드 안 아이템들

    private string mItem_Type = string.Empty;
    /// <summary>
    /// The bonus story unlocks only when every one of these four item IDs is saved as owned.
    /// </summary>
    string[] mStrGirl_Item_ID = new string[] { "11002", "11003", "11004", "11005" };

    [Header("여주 스크립트")]
    public CharcaterManager GIRL_;

    //[2016-SA-Update-1003]------------------------------------------------------------------------------------
    int mStory_Index;
    public UILabel Label_EP_Cnt;
    public GameObject Object_Heart;
    //----------------------------------------------------------------------------------------------------------

    string BTN_NONE = "btn_look";
    string BTN_SELECT = "btn_look_sel";

    private static Scene_Room_Girl _instance;
    /// <summary>
    /// Set in OnDisable. Start checks it after its first frame so that a room disabled during that
    /// frame runs none of the setup.
    /// </summary>
    private bool isActionDisable = false;
    /// <summary>
    /// True from OnEnable until the end of Start. onClickItem and onClickRobby ignore input while
    /// it is set.
    /// </summary>
    private bool isActionLodingAnim = false;
    private int mItem_Index;
    private bool isActionSelectItem = false;
    private bool isActionEnableItem = false;
    private float move_y_up = 162.35f;
    private float move_y_down = 0;

    /// <summary>
    /// Lazily resolves the scene instance: it searches the loaded scene, then a GameObject named
    /// after the type (creating one if missing), then adds the component.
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
    /// Shared payload for scene pushes; each push sets "INGAME_TYPE" anew.
    /// </summary>
    Dictionary<string, System.Object> data = new Dictionary<string, System.Object>(); //이벤트땜에 데이터로 넘겨줌..


    /// <summary>
    /// Holds the back key until Start clears it. Action_Ch_Refash serves two events here, and
    /// OnDisable removes exactly these four subscriptions.
    /// </summary>
    void OnEnable()
    {
        Scene_Base.Instance.showTopbar(true, string.Empty);
        ISACTION_ROOM_BACKKEY = true;
        isActionLodingAnim = true;

        Popup_Buy_Look.Action_Item_Refash += Action_Ch_Refash;
        Popup_Gold_Event.Action_Room_Girl_Packgage += Action_Ch_Refash;
        Popup_Look_Share.Action_Bonus_Story += Action_BonusStory;
        Item_Girl.Action_Item_OnOff_Hero += Action_Item_OnOff_Hero;

    }

    /// <summary>
    /// Redraws every girl item slot and then the heroine character.
    /// </summary>
    void Action_Item_OnOff_Hero()
    {
        for (var i = 0; i < Girl_Item.Length; i++)
        {
            Girl_Item[i].SetItemSetting();
        }
        GIRL_.SetHeroChracterUI(1, string.Empty);
    }

    void OnDisable()
    {
        isActionDisable = true;
        Popup_Buy_Look.Action_Item_Refash -= Action_Ch_Refash;
        Popup_Gold_Event.Action_Room_Girl_Packgage -= Action_Ch_Refash;
        Popup_Look_Share.Action_Bonus_Story -= Action_BonusStory;
        Item_Girl.Action_Item_OnOff_Hero -= Action_Item_OnOff_Hero;
        // Logs through LogError, so the message shows at error level.
        Debug.LogError("OnDisable isActionDisable : " + isActionDisable);
        // Clears any layers still open on this scene when it is disabled.
        if (LayerCount() != 0)
            RemoveLayerAll();
    }

    /// <summary>
    /// At story indices 2, 6, 8 and 11 it requests a mid ad, unless ads are hidden or ad-free, in
    /// which case ISACTION_MID_AD is left as it was. Every other index resets the flag to false.
    /// </summary>
    private void MidAd()
    {
        int story_index = UserInfoManager.instance().getSaveStoryIndex();
        switch (story_index)
        {
            case 2:
            case 6:
            case 8:
            case 11:
                if (UserInfoManager.instance().getSaveADHide() || BecomeAdPlugin.Instance.getAdFree())
                {
                }
                else
                {
                    Scene_Base.Instance.ISACTION_MID_AD = true;
                    BC21ADLib.ReqADMid(BC21ADLib.AniType.none);
                }
                break;
            default:
                Scene_Base.Instance.ISACTION_MID_AD = false;
                break;
        }
    }

    /// <summary>
    /// At indices 3, 7 and 13 it opens the review popup only while ISACTION_REVIEW_ROOM is false;
    /// any other index resets the flag. For example, index 3 shows the popup once, reaching 4
    /// resets the flag, and index 7 can show it again.
    /// </summary>
    private void SetReview()
    {
        int story_index = UserInfoManager.instance().getSaveStoryIndex();
        switch (story_index)
        {
            case 3:
            case 7:
            case 13:
                if (!Scene_Base.Instance.ISACTION_REVIEW_ROOM)
                {
                    Scene_Base.Instance.ISACTION_REVIEW_ROOM = true;
                    Ray_Singleton<PopupManager>.Instance.openPopup_Review();
                }
                break;
            default:
                Scene_Base.Instance.ISACTION_REVIEW_ROOM = false;
                break;
        }
    }

    IEnumerator Start()
    {
        // The wait for end of frame lets OnDisable run first if the room is closed right away; in
        // that case isActionDisable stops the coroutine.
        Scene_Base.Instance.ISACTION_POPOP_CLEAR = false;
        yield return new WaitForEndOfFrame();
        if (isActionDisable)
            yield break;
        MidAd();
        SetReview();
        Scene_Base.Instance.PlayBgm("BGM", "ingame_room");
        GIRL_.SetHeroChracterUI(1, string.Empty);

        //[2016-SA-Modify]It is a code for update. this revised code.
        mStory_Index = UserInfoManager.instance().getSaveStoryIndex();
        // The label shows a one-based episode number; story index 0 displays "1".
        Label_EP_Cnt.text = string.Format("{0}", mStory_Index + 1);

        // The date modes and then the ending index overwrite both labels. The ending check runs
        // last, so it wins if both apply.
        if (UserInfoManager.instance().getSavePlayGame().Equals("INGAME_TYPE_DATE") ||
            UserInfoManager.instance().getSavePlayGame().Equals("INGAME_TYPE_DATE_COMMON_STORY") ||
            UserInfoManager.instance().getSavePlayGame().Equals("INGAME_TYPE_DATE_PLAY"))
        {
            Label_Story_Title.text = "DATE";
            Label_EP_Cnt.text = "♥";
        }

        if (UserInfoManager.instance().getSaveStoryIndex() == Integers.ENDING_INDEX)
        {
            Label_Story_Title.text = "ENDING";
            Label_EP_Cnt.text = "♥";
        }

        // Btn_Bouns must have a child named "Lock"; if it does not, Find returns null and reading
        // .gameObject throws.
        GameObject lock_ = Btn_Bouns.transform.Find("Lock").gameObject;
        if (!UserInfoManager.instance().getSaveBonusStory())
        {
            lock_.SetActive(true);
        }
        else
        {
            lock_.SetActive(false);
        }
        isActionSelectItem = true;
        for (var i = 0; i < Girl_Item.Length; i++)
        {
            Girl_Item[i].SetItemSetting();
        }
        // Waits 0.5 s, then scales in the heart and the tip, then waits 0.3 s more before any
        // popups appear.
        yield return new WaitForSeconds(0.5f);
        AnimationUtil.PopupScaleIn(Object_Heart, HeartAnimation, 0.3f);
        AnimationUtil.ScaleIn_Mid(Object_Tip, null, 0.3f);
        yield return new WaitForSeconds(0.3f);
        // Indices 4, 10, 12 and 14 each open their popup only while ISACTION_POPUP_ACTION is
        // false. Any other index resets the flag, so the popup can appear again the next time one
        // of these indices is reached.
        if (mStory_Index == 4)
        {
            if (!ISACTION_POPUP_ACTION)
            {
                ISACTION_POPUP_ACTION = true;
                Ray_Singleton<PopupManager>.Instance.openPopup_LoveCheck();
            }
        }
        else if (mStory_Index == 10 || mStory_Index == 14)//[2016-SA-Update-1004] 성우 결정 후 체크
        {
            if (!ISACTION_POPUP_ACTION)
            {
                ISACTION_POPUP_ACTION = true;
                Ray_Singleton<PopupManager>.Instance.openPopup_SumCheck(UserInfoManager.instance().getSaveSum_Boy());
            }
        }else if (mStory_Index == 12)//[2016-SA-Update-1004] 아이돌 이벤트 추가
        {
            if (!ISACTION_POPUP_ACTION)
            {
                ISACTION_POPUP_ACTION = true;
                Ray_Singleton<PopupManager>.Instance.openPopup_Idol();
            }
        }
        else
        {
            ISACTION_POPUP_ACTION = false;
        }

        // The package button is hidden only when both packs are owned. Otherwise it plays its
        // animation, and the gold event popup opens whenever getSavePackageTodayCheck is false.
        if (UserInfoManager.instance().getSaveItem("sideeffectboy_pck_5500") && UserInfoManager.instance().getSaveItem("sideeffectboy_pck_7700"))
        {
            Btn_Package.SetActive(false);
        }
        else
        {
            Btn_Package.GetComponent<Animation>().Play("PackageBtnAnim");
            Btn_Package.SetActive(true);

            if (!UserInfoManager.instance().getSavePackageTodayCheck())
            {
                Ray_Singleton<PopupManager>.Instance.openPopup_Gold_Event(2);
            }
        }
        yield return new WaitForSeconds(0.5f);
        isActionLodingAnim = false;
        // Plays the episode button's sprite animation every 4 s, starting after 1 s.
        InvokeRepeating("Btn_Robby_Animation", 1f, 4f);
        Invoke("isActionSelectItem_", 0.5f);
        // Re-enables the back key only after the whole intro sequence has finished.
        ISACTION_ROOM_BACKKEY = false;

    }

    void Btn_Robby_Animation()
    {
        // Btn_EP needs a child named "Animation" with a UISpriteAnimation component.
        UISpriteAnimation animation = Btn_EP.transform.Find("Animation").GetComponent<UISpriteAnimation>();
        animation.Play();
    }

    /// <summary>
    /// Sets the heart's TweenScale to ping-pong between scale 1 and 1.1 over 1 s, then starts it.
    /// </summary>
    void HeartAnimation()
    {
        Object_Heart.GetComponent<TweenScale>().enabled = true;
        Object_Heart.GetComponent<TweenScale>().from = new Vector3(1, 1, 1);
        Object_Heart.GetComponent<TweenScale>().to = new Vector3(1.1f, 1.1f, 1.1f);
        Object_Heart.GetComponent<TweenScale>().style = UITweener.Style.PingPong;
        Object_Heart.GetComponent<TweenScale>().duration = 1;
        Object_Heart.GetComponent<TweenScale>().PlayForward();
    }

    void Update()
    {

    }

    void CallbackChMent(string target)
    {
        Debug.LogError("애 안먹냐ㅑ냐ㅑㅑㅑㅑㅑㅑㅑ : " + target);
        Label_Tip_Ment_.text = target;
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

    /// <summary>
    /// Handles both the look purchase and the room package events. It redraws the heroine and
    /// items, runs the same four-item bonus unlock as Action_BonusStory, then re-syncs the package
    /// button.
    /// </summary>
    void Action_Ch_Refash()
    {
        GIRL_.SetHeroChracterUI(1, string.Empty);
        for (var i = 0; i < Girl_Item.Length; i++)
        {
            Girl_Item[i].SetItemSetting();
        }

        if (UserInfoManager.instance().getSaveItem(mStrGirl_Item_ID[0]) &&
           UserInfoManager.instance().getSaveItem(mStrGirl_Item_ID[1]) &&
           UserInfoManager.instance().getSaveItem(mStrGirl_Item_ID[2]) &&
           UserInfoManager.instance().getSaveItem(mStrGirl_Item_ID[3]))
        {
            GameObject lock_ = Btn_Bouns.transform.Find("Lock").gameObject;
            lock_.SetActive(false);
            // The bonus flag is saved before the popup opens, so the "bonus story" item popup
            // appears only on the first unlock.
            if (!UserInfoManager.instance().getSaveBonusStory())
            {
                UserInfoManager.instance().setSaveBonusStory(true);
                Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item(
                    "ITEM_GET_TYPE_BONUS", "ui_item_bonus_story", "보너스 스토리");
            }
        }
        // Same two-pack rule as Start, but without the button animation or the popup.
        if (UserInfoManager.instance().getSaveItem("sideeffectboy_pck_5500") &&
            UserInfoManager.instance().getSaveItem("sideeffectboy_pck_7700"))
        {
            Btn_Package.SetActive(false);
        }
        else
        {
            Btn_Package.SetActive(true);
        }
    }

    /// <summary>
    /// The bonus unlock check alone, with no character or item refresh.
    /// </summary>
    void Action_BonusStory()
    {
        if (UserInfoManager.instance().getSaveItem(mStrGirl_Item_ID[0]) &&
           UserInfoManager.instance().getSaveItem(mStrGirl_Item_ID[1]) &&
           UserInfoManager.instance().getSaveItem(mStrGirl_Item_ID[2]) &&
           UserInfoManager.instance().getSaveItem(mStrGirl_Item_ID[3]))
        {
            GameObject lock_ = Btn_Bouns.transform.Find("Lock").gameObject;
            lock_.SetActive(false);
            if (!UserInfoManager.instance().getSaveBonusStory())
            {
                UserInfoManager.instance().setSaveBonusStory(true);
                Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item(
                    "ITEM_GET_TYPE_BONUS", "ui_item_bonus_story", "보너스 스토리");
                lock_.SetActive(false);
            }
        }
    }

    public void onClickRobby(GameObject button)
    {
        if (isActionLodingAnim)
            return;

        // Sets isActionBtn for 0.5 s. This method does not itself check the flag.
        isActionBtn = true;
        Invoke("isActionBtn_", 0.5f);
        if (button.name.Equals("Btn_Story"))
        {
            // A saved partner means the route has been chosen: an index at or past ENDING_INDEX
            // plays an ending, and any other index plays the partner story.
            if (UserInfoManager.instance().getSaveSum_Quter())
            {
                if (UserInfoManager.instance().getSaveStoryIndex() >= Integers.ENDING_INDEX)
                {
                    int item_love_hero = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_hero", -1);
                    int item_love_boy = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", UserInfoManager.instance().getSaveSum_Boy());
                    int point_love_boy = UserInfoManager.instance().getSaveLovePoint_Sum(UserInfoManager.instance().getSaveSum_Boy());
                    // Total love is hero item love, plus boy item love, plus boy love points. The
                    // test-happy flag replaces the total with the maximum, which forces the happy
                    // ending.
                    int love_sum = item_love_hero + item_love_boy + point_love_boy;
                    if (UserInfoManager.instance().getSaveTestHappy())
                        love_sum = Integers.LOVE_MAX_SUM[UserInfoManager.instance().getSaveSum_Boy()];

                    string ending_chater_id;
                    // The chapter ID is the one-based boy number followed by "09" for a happy
                    // ending or "10" otherwise; boy index 1 gives "209" or "210".
                    if (love_sum >= Integers.LOVE_MAX_SUM[UserInfoManager.instance().getSaveSum_Boy()])//talk-0
                    {
                        UserInfoManager.instance().setSaveHappyEnding(UserInfoManager.instance().getSaveSum_Boy(), true);
                        ending_chater_id = string.Format("{0}09", UserInfoManager.instance().getSaveSum_Boy() + 1);
                    }
                    else//Normal Talk-10
                    {
                        ending_chater_id = string.Format("{0}10", UserInfoManager.instance().getSaveSum_Boy() + 1);
                    }

                    // The normal ending is recorded in both cases. The happy ending is
                    // additionally recorded only when the threshold is met.
                    UserInfoManager.instance().setSaveNormalEnding(UserInfoManager.instance().getSaveSum_Boy(), true);
                    UserInfoManager.instance().setSavePlayGame("INGAME_TYPE_ENDING");
                    Debug.Log("꺄랴랴랴랴 : " + string.Format("{0}@{1}", "INGAME_TYPE_ENDING", ending_chater_id));
                    // The mode and chapter are joined with '@', for example
                    // "INGAME_TYPE_ENDING@209".
                    data["INGAME_TYPE"] = string.Format("{0}@{1}", "INGAME_TYPE_ENDING", ending_chater_id);
                    BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);
                }
                else
                {
                    UserInfoManager.instance().setSavePlayGame("INGAME_TYPE_SUM_PLAY");
                    data["INGAME_TYPE"] = UserInfoManager.instance().getSavePlayGame();
                    BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);
                }
            }
            else
            {
                Debug.LogError("스토리 이동");
                Scene_Base.Instance.showTopbar(false, string.Empty);
                // With no saved mode, a new story run starts in INGAME_TYPE_STORY.
                if (UserInfoManager.instance().getSavePlayGame().Equals(string.Empty))
                {
                    UserInfoManager.instance().setSavePlayGame("INGAME_TYPE_STORY");
                    data["INGAME_TYPE"] = UserInfoManager.instance().getSavePlayGame();
                    BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);
                }
                else
                {
                    // Each known mode pushes its scene. INGAME_TYPE_DATE and
                    // INGAME_TYPE_SUM_SELECT push Scene_Date or Scene_Sum with a null payload. Any
                    // other mode pushes nothing, though the top bar has already been hidden.
                    if (UserInfoManager.instance().getSavePlayGame().Equals("INGAME_TYPE_STORY"))
                    {
                        data["INGAME_TYPE"] = "INGAME_TYPE_STORY";
                        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);
                    }
                    if (UserInfoManager.instance().getSavePlayGame().Equals("INGAME_TYPE_DATE_COMMON_STORY"))
                    {
                        data["INGAME_TYPE"] = "INGAME_TYPE_DATE_COMMON_STORY";
                        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);
                    }
                    if (UserInfoManager.instance().getSavePlayGame().Equals("INGAME_TYPE_DATE"))
                    {
                        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Date", null);
                    }
                    if (UserInfoManager.instance().getSavePlayGame().Equals("INGAME_TYPE_DATE_PLAY"))
                    {
                        data["INGAME_TYPE"] = "INGAME_TYPE_DATE_PLAY";
                        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);
                    }
                    if (UserInfoManager.instance().getSavePlayGame().Equals("INGAME_TYPE_SUM_SELECT"))
                    {
                        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Sum", null);
                    }
                    if (UserInfoManager.instance().getSavePlayGame().Equals("INGAME_TYPE_SUM_PLAY"))
                    {
                        data["INGAME_TYPE"] = "INGAME_TYPE_SUM_PLAY";
                        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);
                    }
                }
            }
        }

        // Returns right after opening the idol popup, so the later button checks are skipped.
        if (button.name.Equals("Btn_Idol"))
        {
            Debug.LogError("아이돌 이벤트");

            Ray_Singleton<PopupManager>.Instance.openPopup_Idol();
            return;
        }
        if (button.name.Equals("Btn_Bouns"))
        {
            // Because && binds tighter than ||, this passes when all four items are owned or the
            // bonus flag is already saved.
            if (UserInfoManager.instance().getSaveItem(mStrGirl_Item_ID[0]) &&
                            UserInfoManager.instance().getSaveItem(mStrGirl_Item_ID[1]) &&
                            UserInfoManager.instance().getSaveItem(mStrGirl_Item_ID[2]) &&
                            UserInfoManager.instance().getSaveItem(mStrGirl_Item_ID[3]) ||
                            UserInfoManager.instance().getSaveBonusStory())
            {
                data["INGAME_TYPE"] = "INGAME_TYPE_BONUS";
                BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);
                Debug.LogError("보너스 스토리");
            }
            else
            {
                Ray_Singleton<PopupManager>.Instance.openPopup_Toast(Localization.Get("TOAST_LABEL_2", true));
            }
        }
        if (button.name.Equals("Btn_Room_Boy"))
        {
            Debug.LogError("내남자 꾸미기");
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Room_Boy", null);
        }

    }

    public void onClickLoveHeart()
    {
        // Before a partner is chosen the heart opens the love check; afterwards it opens the
        // result popup for the saved boy.
        if (!UserInfoManager.instance().getSaveSum_Quter())//아직 성우 결정 못했을 때
        {
            Ray_Singleton<PopupManager>.Instance.openPopup_LoveCheck();
        }
        else
        {
            //[2016-SA-Update-1004]연예결과창 오픈 
            Ray_Singleton<PopupManager>.Instance.openPopup_SumCheck(UserInfoManager.instance().getSaveSum_Boy());
        }

    }

    bool isActionBtn = false;
    bool isActionBack = false;
    /// <summary>
    /// Opens the gold event package popup, with a 0.5 s lock against repeated taps.
    /// </summary>
    public void onCikckPackage()
    {
        if (isActionBtn)
            return;
        isActionBtn = true;
        Invoke("isActionBtn_", 0.5f);
        Ray_Singleton<PopupManager>.Instance.openPopup_Gold_Event(2);
    }

    void isActionBtn_()
    {
        isActionBtn = false;
    }

    public override void BackPressed()
    {
        // While the room is animating in, the back key is swallowed; after that, the press goes to
        // Scene_Base's handling.
        if (ISACTION_ROOM_BACKKEY)
            return; //에니메이션 중일 때는 뒤로가기 키 잠시 잠금
        base.BackPressed();
    }



    /// <summary>
    /// Builds an NGUI EventDelegate that calls eventName on this GameObject's Scene_Room_Girl and
    /// passes objectParam as its GameObject argument.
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
