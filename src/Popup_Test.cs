/*
 * Debug panel that shows saved progress values, lets them be edited and opens scenes and popups on
 * demand. StartLayer fills five labels from UserInfoManager. onClickTest dispatches on the clicked
 * button's name, and each branch opens a scene or popup, grants currency, wipes saved data, or
 * cycles a saved value and rewrites its label. GiveOutfitPackage grants the same outfit pack that
 * Scene_Base grants when that pack is bought.
 */
using UnityEngine;
using SA.Common.Pattern;

public class Popup_Test : BCLayer
{
	#region FIELD
	public GameObject mSprite_Bg;
	public GameObject mSprite_In_Bg;

    public UILabel Label_Story_Plus;
    public UILabel Label_Skip;
    public UILabel Label_Sum_Buy;
    public UILabel Label_Sum_Flag;
    public UILabel Label_All_Happy;
    #endregion

    #region UNITY_FUNCTION
    private void Update()
    {

    }
    #endregion

    #region INIT_FUNCTION
    public void SetDefault_Popup()
    {

    }
    #endregion

    #region UI_FUNCTION
    public override void StartLayer()
    {
        base.StartLayer();
        StartPopupAnimation();

        // These labels show the saved state when the panel opens; each cycle button below rewrites
        // its own label after a change.
        Label_Story_Plus.text = "Story : " + UserInfoManager.instance().getSaveStoryIndex();
        Label_Skip.text = "SKIP : " + UserInfoManager.instance().getSaveTestSkip().ToString();
        Label_Sum_Flag.text = "썸 분기 : " + UserInfoManager.instance().getSaveSum_Quter().ToString();
        Label_Sum_Buy.text = "썸 남주 : " + UserInfoManager.instance().getSaveSum_Boy();
        Label_All_Happy.text = "모든남주해피 : " + UserInfoManager.instance().getSaveTestHappy().ToString();
    }

    private void StartPopupAnimation()
    {
        AnimationUtil.PopupAlphaIn(mSprite_Bg, new EventDelegate.Callback(StartInPopupAnimation), 0.3f);
    }

    /// <summary>
    /// Each name is tested with a separate if rather than else-if; since the names differ, one
    /// click runs at most one branch.
    /// </summary>
    public void onClickTest(GameObject button)
    {
        if (button.name.Equals("Btn_Test"))
            Ray_Singleton<PopupManager>.Instance.openPopup_Test();

        if (button.name.Equals("Btn_Robby"))
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Room_Girl", null);

        if (button.name.Equals("Btn_Gold_Plus"))
        {
            // Adds 10000 gems, then refresh raises RefreshNotification so subscribed screens
            // redraw.
            UserInfoManager.instance().setAddGem(10000);
            Scene_Base.refresh();
        }

        if (button.name.Equals("Btn_DateSelect"))
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Date", null);

        if (button.name.Equals("Btn_SumSelect"))
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Sum", null);

        if (button.name.Equals("Btn_Profile"))
            Ray_Singleton<PopupManager>.Instance.openPopup_Profile(0);

        if (button.name.Equals("Btn_Idol"))
            Ray_Singleton<PopupManager>.Instance.openPopup_Idol();

        if (button.name.Equals("Btn_Record"))
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Record", null);

        if (button.name.Equals("Btn_LoveCheck"))
            Ray_Singleton<PopupManager>.Instance.openPopup_LoveCheck();

        if (button.name.Equals("Btn_SumCheck"))
            Ray_Singleton<PopupManager>.Instance.openPopup_SumCheck(UserInfoManager.instance().getSaveSum_Boy());

        if (button.name.Equals("Btn_Coupon"))
            Ray_Singleton<PopupManager>.Instance.openPopup_Coupon();

        if (button.name.Equals("Btn_Input_Name"))
            Ray_Singleton<PopupManager>.Instance.openPopup_Input_Name();

        if (button.name.Equals("Btn_ShareLook"))
        {
            // RandomRange(0, 5) with int arguments returns 0 to 4, so any of the five entries,
            // from -1 up to 3, can be picked.
            int[] platform = { -1, 0, 1, 2, 3 };
            int randomPlatform = UnityEngine.Random.RandomRange(0, 5);

            Ray_Singleton<PopupManager>.Instance.openPopup_Look_Share(platform[randomPlatform], "Test");
        }

        if (button.name.Equals("Btn_Download"))
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_DownLoad", null);

        if (button.name.Equals("Btn_Story_Plus"))
        {
            // Wraps the story index: 13 becomes 14, while 14 or anything higher resets to 0, so
            // repeated clicks cycle through 0 to 14.
            if (UserInfoManager.instance().getSaveStoryIndex() > 13)
            {
                UserInfoManager.instance().setSaveStoryIndex(0);
            }
            else
                UserInfoManager.instance().setSaveStoryIndex(UserInfoManager.instance().getSaveStoryIndex() + 1);

            Label_Story_Plus.text = "Story : " + UserInfoManager.instance().getSaveStoryIndex();
        }

        // Deletes the data stored through SecurityPlayerPrefs; the labels on this panel are not
        // refreshed afterwards.
        if (button.name.Equals("Btn_Data_Del"))
            SecurityPlayerPrefs.DeleteAll();

        if (button.name.Equals("Btn_Story_Init"))
            UserInfoManager.instance().setSaveIngameIndex(0);

        if (button.name.Equals("Btn_Gem"))
            Ray_Singleton<PopupManager>.Instance.openPopup_Gold_Event(0);

        if (button.name.Equals("Btn_Move_Offerwall"))
			Ray_Singleton<PopupManager>.Instance.openPopup_Move_Offerwall();

        if (button.name.Equals("Btn_Skip"))
        {
            // Flips the saved flag, then shows the new value.
            if (UserInfoManager.instance().getSaveTestSkip())
                UserInfoManager.instance().setSaveTestSkip(false);
            else
                UserInfoManager.instance().setSaveTestSkip(true);

            Label_Skip.text = "SKIP : " + UserInfoManager.instance().getSaveTestSkip().ToString();
        }

        if (button.name.Equals("Btn_Sum_Boy"))
        {
            // Cycles the saved boy index: 2 becomes 3 and 3 resets to 0, so values run 0 to 3, the
            // range Popup_Sum_Select accepts.
            if (UserInfoManager.instance().getSaveSum_Boy() > 2)
                UserInfoManager.instance().setSaveSum_Boy(0);
            else
                UserInfoManager.instance().setSaveSum_Boy(UserInfoManager.instance().getSaveSum_Boy() + 1);

            Label_Sum_Buy.text = "썸 남주 : " + UserInfoManager.instance().getSaveSum_Boy();
        }

        if (button.name.Equals("Btn_Sum_Flag"))
        {
            if (UserInfoManager.instance().getSaveSum_Quter())
                UserInfoManager.instance().setSaveSum_Quter(false);
            else
                UserInfoManager.instance().setSaveSum_Quter(true);

            Label_Sum_Flag.text = "썸분기 : " + UserInfoManager.instance().getSaveSum_Quter().ToString();
        }

        if (button.name.Equals("Btn_All_Happy"))
        {
            if (UserInfoManager.instance().getSaveTestHappy())
                UserInfoManager.instance().setSaveTestHappy(false);
            else
                UserInfoManager.instance().setSaveTestHappy(true);

            Label_All_Happy.text = "모든남주해피 : " + UserInfoManager.instance().getSaveTestHappy().ToString();
        }

        if (button.name.Equals("Btn_TestTest"))
        {
            GiveOutfitPackage();
        }
    }

	/// <summary>
	/// Grants the outfit pack once, guarded by the saved pack flag. Each of the four shared items
	/// not yet owned is marked owned and adds its LovePoint to the hero total (index -1). Then, for
	/// each boy i, each of his two items not yet owned adds 10 or 15 to his total. With nothing
	/// owned, the hero gains 40 and each boy 25. Items already owned add nothing.
	/// </summary>
	void GiveOutfitPackage()
	{
		string[] LoveItem = new string[4]{"11002", "11003", "11004", "11005"};
		
		int[] LovePoint = new int[4]{10, 10, 10, 10};
		
		string[,] BoyItem = new string[4, 2] {
			{"12002", "12004"},
			{"13002", "13004"},
			{"14002", "14004"},
			{"15002", "15004"}
		};
		
		int[,] BoyPoint = new int[4, 2] {
			{10, 15},
			{10, 15},
			{10, 15},
			{10, 15}
		};
		
		// 팩
		if (!UserInfoManager.instance().getSaveItem("sideeffectboy_pck_7700"))
		{
			// The pack flag is saved before the items, so any later call skips the whole grant.
			UserInfoManager.instance().setSaveItem("sideeffectboy_pck_7700", true);
			
			// 공통 의상
			for (int i = 0; i < LoveItem.Length; i++)
			{
				if (!UserInfoManager.instance().getSaveItem(LoveItem[i]))
				{
					UserInfoManager.instance().setSaveItem(LoveItem[i], true);
					UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_hero", -1, UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_hero", -1) + LovePoint[i]);
				}
			}
			
			// 각각 남캐
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					if (!UserInfoManager.instance().getSaveItem(BoyItem[i, j]))
					{
						UserInfoManager.instance().setSaveItem(BoyItem[i, j], true);
						UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", i, UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", i) + BoyPoint[i, j]);
					}
				}
				
				// Writes each boy's resulting love point total to the error log after his two
				// items are handled.
				UnityEngine.Debug.LogError("남자 " + i + " UserInfoManager.instance().getSaveLovePoint_Item(Strings.SAVE_ITEM_TYPE_BOY, i)  : " + UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", i) + " : ");
			}
		}
	}

    private void StartInPopupAnimation()
    {

    }

    public void onClickClose()
    {
        onClose();
    }

    void onClose()
    {
        EndLayer();
    }

    /// <summary>
    /// The base cleanup runs before the popup's object is destroyed, so the popup is never reused.
    /// </summary>
    public override void EndLayer()
    {
        base.EndLayer();
        Destroy(gameObject);
    }
    #endregion
}
