/*
 * Runs the coupon-entry popup and applies the rewards it gets back. StartLayer loads a
 * coupon-id-to-name table from XML once and fades in the background. onClickCoupon regroups the
 * typed code into dash-separated blocks and passes it to checkCoupon, which hands it to
 * CouponManager only when the device is online and a CouponID user id is set. Results come back
 * through the OnReward and OnFailed handlers subscribed in OnEnable. getReward writes each reward
 * into UserInfoManager according to its compIdx, shows a toast named from the table and then ends
 * the layer, which destroys the popup; Onfailed only shows a message and leaves the popup open.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class Popup_Coupon : BCLayer
{
    /// <summary>
    /// Background faded in by StartPopupAnimation when the layer starts.
    /// </summary>
    public GameObject mSprite_Bg = null;
    public GameObject mSprite_In_Bg = null;

    /// <summary>
    /// Must carry a UILabel component, whose text onClickCoupon reads as the entered coupon.
    /// </summary>
    public GameObject Lable_Coupon = null;

    /// <summary>
    /// Raw label text from the last click, before the dashes are stripped.
    /// </summary>
    string mStr_Coupon;

    /// <summary>
    /// Maps each trimmed coupon_id to its coupon_ment text. The toasts look it up with
    /// rIdx.ToString(), so a compIdx that has no row here throws KeyNotFoundException after its
    /// reward has already been written.
    /// </summary>
    Dictionary<string, string> mDicCouponReward;
    /// <summary>
    /// Besides holding the rows, a non-null value tells CouponTable the table is already loaded.
    /// </summary>
    List<xmlCouponData> mListCouponReward;
    
    /// <summary>
    /// Subscribes both result handlers each time the popup is enabled; unlike OnDisable there is no
    /// null check, so the CouponManager instance must exist by then.
    /// </summary>
    void OnEnable()
    {      
        Ray_Singleton<CouponManager>.Instance.OnReward += getReward;
        Ray_Singleton<CouponManager>.Instance.OnFailed += Onfailed;        
    }

    /// <summary>
    /// Unsubscribes so the singleton stops calling into this popup once it is disabled or
    /// destroyed; the null check skips this when no manager instance is left.
    /// </summary>
    void OnDisable()
    {
        if (Ray_Singleton<CouponManager>.Instance != null)
        {
            Ray_Singleton<CouponManager>.Instance.OnReward -= getReward;
            Ray_Singleton<CouponManager>.Instance.OnFailed -= Onfailed;
        }
    }

    /// <summary>
    /// Loads the table at most once per popup instance, because the null test on the list guards
    /// the whole block.
    /// </summary>
    void CouponTable()
    {
        try
        {
            if (mListCouponReward == null)
            {
                mListCouponReward = new List<xmlCouponData>();
                mListCouponReward = XmlParser.Read<xmlCouponData>("Data/Xml/Coupon_Rward/coupon_reward", false, false);
                mDicCouponReward = new Dictionary<string, string>();
                for (int i = 0; i < mListCouponReward.Count; i++)
                {
                    // Only the key is trimmed. A duplicate coupon_id makes Add throw; the catch
                    // then leaves the dictionary partly filled, and because the list is already
                    // set no reload is tried.
                    mDicCouponReward.Add(mListCouponReward[i].coupon_id.Trim(), mListCouponReward[i].coupon_ment);
                }
            }
        }
        catch (System.Exception e)
        {
            // Load errors are logged and swallowed, so the popup still opens; the toasts later
            // fail their lookups inside getReward's own catch.
            Debug.LogError("Ray_ TableAdbrixDic Error : " + e.ToString());
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {        
    }

    //팝업 셋팅
    public void SetPopup_Coupon()
    {
    }

    //팝업 시작
    public override void StartLayer()
    {
        // The table is loaded before the popup is shown, so it is in place before a code can be
        // entered and any reward arrives.
        base.StartLayer();
        CouponTable();
        StartPopupAnimation();
    }

    //팝업 시작 애니메션
    void StartPopupAnimation()
    {
        // Fades the background in over 0.3 seconds with no completion callback.
        AnimationUtil.PopupAlphaIn(mSprite_Bg, null, 0.3f);
    }

    void StartInPopupAnimation()
    {
        AnimationUtil.PopupAlphaIn(mSprite_In_Bg, null, 0.3f);
    }

    //버튼 오버라이드
    public void onClickCoupon()
    {
        mStr_Coupon = Lable_Coupon.GetComponent<UILabel>().text;
        // An empty label does nothing: no request and no message.
        if (!mStr_Coupon.Equals(string.Empty))
        {
            // Dashes are removed, then put back after the 4th and 8th characters. For example
            // "1234-5678-9012" becomes "123456789012", whose length 12 is over 8, giving
            // "1234-5678-9012"; "12345" becomes "1234-5"; "123" is passed on unchanged.
            string tempCouponNum = mStr_Coupon.Replace("-", string.Empty);

            string tempText = string.Empty;
            if (tempCouponNum.Length > 8)
            {
                // The third block takes every character after the eighth, so a 14-character code
                // ends in a 6-character block.
                tempText = tempCouponNum.Substring(0, 4) + "-" + tempCouponNum.Substring(4, 4) + "-" + tempCouponNum.Substring(8, tempCouponNum.Length - 8);
            }
            else if (tempCouponNum.Length > 4)
            {
                tempText = tempCouponNum.Substring(0, 4) + "-" + tempCouponNum.Substring(4, tempCouponNum.Length - 4);
            }
            else
            {
                tempText = tempCouponNum;
            }
            Debug.Log("쿠폰 값 : " + mStr_Coupon);
            checkCoupon(tempText);
        }
    }

    // 쿠폰 확인
    public void checkCoupon(string code)
    {
        // When offline, or when the user id is empty, the failure is only logged and the player
        // sees no popup.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Only an empty string stops the request here; a null UserID does not equal
            // string.Empty, so it goes on to CouponCheck.
            if (Ray_Singleton<CouponID>.Instance.UserID == string.Empty)
            {
                Debug.Log("통신이 실패 하였습니다. 잠시 후 다시 시도해 주세요.");
            }
            else
            {
                Debug.Log("CouponID.Instance.UserID : " + Ray_Singleton<CouponID>.Instance.UserID);
                // The popup's only route to a result is the OnReward and OnFailed handlers
                // subscribed in OnEnable.
                Ray_Singleton<CouponManager>.Instance.CouponCheck(code);    //받아온 쿠폰으로 체크
            }
        }
        else
        {
            Debug.Log("네트워크 환경이 원활하지 않습니다.");
        }
    }

    /// <summary>
    /// Applies the rewards in array order. Each single-reward call ends with EndLayer, so an empty
    /// array never closes the popup.
    /// </summary>
    void getReward(CouponServerData.Reward[] rewards)
    {
        for (int i = 0; i < rewards.Length; i++)
        {
            getReward(rewards[i]);
        }
    }

    /// <summary>
    /// Branches on compIdx. 99999, 10001, 20000 and 20002 have their own branches; every other id
    /// goes to a chain of separate ifs that ends in one shared toast. EndLayer runs after the
    /// try/catch, so the popup closes whether the reward succeeded, failed or was skipped.
    /// </summary>
    void getReward(CouponServerData.Reward reward)
    {
        int rIdx = reward.compIdx;
        // compCnt is turned into text and later read back with int.Parse; if that text is not an
        // integer, the throw is caught and logged.
        string rateCnt = reward.compCnt.ToString();
        Debug.Log("rIdx : " + rIdx);

        try
        {
            if (rIdx == 99999)  //	[10만명 돌파 쿠폰]
            {
                // The saved coupon flag makes this a one-time grant. A second redemption changes
                // nothing and shows nothing, yet the popup still closes.
                if (!UserInfoManager.instance().getSaveCoupon())
                {
                    UserInfoManager.instance().setSaveCoupon(true);
                    UserInfoManager.instance().setAddGem(50);   //보석 50개 지급
                    // Item 14004 is marked owned here, so boy index 2 gains 15 points only if he
                    // did not have it yet. This also makes a later 14004 coupon, or 14004 inside
                    // the 20000 bundle, add no points.
                    if (!UserInfoManager.instance().getSaveItem("14004"))
                    {
                        UserInfoManager.instance().setSaveItem("14004", true);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", 2, UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", 2) + 15);
                    }
                    Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_COUPON", "사전예약보상", string.Empty);     //보상 팝업 출력
                    Scene_Base.refresh();
                }
            }
            else if (rIdx == 10001) //	[젬_ 테스트]
            {
                // Has no once-only guard: every redemption adds compCnt gems. The toast text comes
                // from Localization, so this branch does not use the coupon table.
                UserInfoManager.instance().setAddGem(int.Parse(rateCnt));   //rateCnt만큼 보석 지급
                Scene_Base.Instance.showToast(string.Format("{0} {1}이(가) 지급되었습니다!", rateCnt, Localization.Get("STRING_GEM")));
            }
            else if (rIdx == 20000) //	[사전예약감사보답_1]
			{
                // tempID and tempPoint are parallel arrays. Each hero item not yet owned adds its
                // 10 points to the hero total at index -1, so up to 40 in all.
                string[] tempID = { "11002", "11003", "11004", "11005" };    //음소거로 주는 아이템
                int[] tempPoint = { 10, 10, 10, 10 };
                // Row i holds the two items for boy index i, matched by position with
                // tempPointBoy[i, j].
                string[,] tempIDBoy =
        {
                    { "12002", "12004" },
                    { "13002", "13004" },
                    { "14002", "14004" },
                    { "15002", "15004" }
		        };
                int[,] tempPointBoy = { { 10, 15 }, { 10, 15 }, { 10, 15 }, { 10, 15 } };
                // This pack flag is set on every redemption, while the item grants below are
                // guarded one by one.
                UserInfoManager.instance().setSaveItem("sideeffectboy_pck_7700", true);
                for (int i = 0; i < tempID.Length; i++)
                {
                    if (!UserInfoManager.instance().getSaveItem(tempID[i]))
                    {
                        UserInfoManager.instance().setSaveItem(tempID[i], true);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_hero", -1, UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_hero", -1) + tempPoint[i]);
                    }
                }
                // The bound of 4 matches the rows of tempIDBoy. For example, boy 0 owning neither
                // 12002 nor 12004 gains 10 + 15 = 25 points.
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        if (!UserInfoManager.instance().getSaveItem(tempIDBoy[i, j]))
                        {
                            UserInfoManager.instance().setSaveItem(tempIDBoy[i, j], true);
                            UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", i, UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", i) + tempPointBoy[i, j]);
                        }
                    }
                    // Logs each boy's resulting total through LogError.
                    Debug.LogError("남자 " + i + " UserInfoManager.instance().getSaveLovePoint_Item(Strings.SAVE_ITEM_TYPE_BOY, i)  : " + UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", i) + " : ");
                }

                // 광고 제거 해주기
                UserInfoManager.instance().setSaveADHide(true);

                // The toast name comes from the table row for "20000"; if that row is missing,
                // everything above has already been granted and only the toast fails.
                Scene_Base.Instance.showToast(string.Format("{0} 이(가) 지급되었습니다!", mDicCouponReward[rIdx.ToString()]));
            }
            else if (rIdx == 20002) //	[히로인극단_1]
            {
                // Has no guard: the pack flag is set and compCnt gems are added on every
                // redemption.
                UserInfoManager.instance().setSaveItem("sideeffectboy_pck_5500", true);
                UserInfoManager.instance().setAddGem(int.Parse(rateCnt));   //rateCnt만큼 보석 지급
                
                Scene_Base.Instance.showToast(string.Format("{0} 이(가) 지급되었습니다!", mDicCouponReward[rIdx.ToString()]));

            }
            else
            {
                //	[에일리]
                if (rIdx == 11002)
                {
                    // Each love-point id is saved as an owned item under its own number, so it
                    // adds points only once. Ids 11002–11005 add compCnt to the hero total at
                    // index -1.
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int heroLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_hero", -1);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_hero", -1, heroLovePoint + int.Parse(rateCnt));
                    }
                }
                //	[코니]
                if (rIdx == 11003)
                {
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int heroLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_hero", -1);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_hero", -1, heroLovePoint + int.Parse(rateCnt));
                    }
                }
                //	[로라]
                if (rIdx == 11004)
                {
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int heroLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_hero", -1);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_hero", -1, heroLovePoint + int.Parse(rateCnt));
                    }
                }

                //	[리타]
                if (rIdx == 11005)
                {
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int heroLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_hero", -1);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_hero", -1, heroLovePoint + int.Parse(rateCnt));
                    }
                }



                //	[민 호감도] 첫인사
                if (rIdx == 12002)
                {
                    // Ids 12002–12004 add compCnt to boy index 0, each at most once.
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int minLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", 0);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", 0, minLovePoint + int.Parse(rateCnt));
                    }
                }
                //	[민 호감도] 데이트 장소
                if (rIdx == 12003)
                {
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int minLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", 0);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", 0, minLovePoint + int.Parse(rateCnt));
                    }
                }
                //	[민 호감도] 진실게임
                if (rIdx == 12004)
                {
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int minLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", 0);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", 0, minLovePoint + int.Parse(rateCnt));
                    }
                }



                //	[현수 호감도] 첫인사
                if (rIdx == 13002)
                {
                    // Ids 13002–13004 add compCnt to boy index 1, each at most once.
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int hyunsooLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", 1);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", 1, hyunsooLovePoint + int.Parse(rateCnt));
                    }
                }
                //	[현수 호감도] 데이트 장소
                if (rIdx == 13003)
                {
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int hyunsooLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", 1);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", 1, hyunsooLovePoint + int.Parse(rateCnt));
                    }
                }
                //	[현수 호감도] 진실게임
                if (rIdx == 13004)
                {
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int hyunsooLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", 1);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", 1, hyunsooLovePoint + int.Parse(rateCnt));
                    }
                }


                //	[준 호감도] 첫인사
                if (rIdx == 14002)
                {
                    // Ids 14002–14004 add compCnt to boy index 2, each at most once. 14004 is
                    // skipped if the 99999 or 20000 branch already marked it owned.
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int junLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", 2);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", 2, junLovePoint + int.Parse(rateCnt));
                    }
                }
                //	[준 호감도] 데이트 장소
                if (rIdx == 14003)
                {
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int junLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", 2);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", 2, junLovePoint + int.Parse(rateCnt));
                    }
                }
                //	[준 호감도] 진실게임
                if (rIdx == 14004)
                {
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int junLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", 2);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", 2, junLovePoint + int.Parse(rateCnt));
                    }
                }

                //	[재현 호감도] 첫인사
                if (rIdx == 15002)
                {
                    // Ids 15002–15004 add compCnt to boy index 3, each at most once.
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int jaehyuenLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", 3);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", 3, jaehyuenLovePoint + int.Parse(rateCnt));
                    }
                }
                //	[재현 호감도] 데이트 장소
                if (rIdx == 15003)
                {
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int jaehyuenLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", 3);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", 3, jaehyuenLovePoint + int.Parse(rateCnt));
                    }
                }
                //	[재현 호감도] 진실게임
                if (rIdx == 15004)
                {
                    if (!UserInfoManager.instance().getSaveItem(rIdx.ToString()))
                    {
                        UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                        int jaehyuenLovePoint = UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", 3);
                        UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", 3, jaehyuenLovePoint + int.Parse(rateCnt));
                    }
                }

                //	[에필로그 해금]
                if (rIdx == 500)
                {
                    // Flag setters like this one only write true, so repeated redemptions leave
                    // the same state.
                    UserInfoManager.instance().setSaveBonusStory(true);
                }
                //	[감사이미지 해금]
                if (rIdx == 16005)
                {
                    UserInfoManager.instance().setSaveRewardIllust(true);
                }
                //	[까르네 아이템 지급]
                if (rIdx == 17001)
                {
                    // 17001 and 18001–18004 only mark the item as owned, with no points and no
                    // guard.
                    UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                }
                //	[유즈맵 - 사탕색 커튼]
                if (rIdx == 18001)
                {
                    UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                }
                //	[유즈맵 - 얼룩무늬 담요]
                if (rIdx == 18002)
                {
                    UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                }
                //	[유즈맵 - 캠퍼스 배경 벽지]
                if (rIdx == 18003)
                {
                    UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                }
                //	[유즈맵 - 유니콘 비눗방울 목욕세트]
                if (rIdx == 18004)
                {
                    UserInfoManager.instance().setSaveItem(rIdx.ToString(), true);
                }



                //	[하드엔딩 해금]
                if (rIdx == 19001)
                {
                    // 19001–19004 map to ending index 0–3 and set both the happy and the normal
                    // ending flags for that index.
                    UserInfoManager.instance().setSaveHappyEnding(0, true);
                    UserInfoManager.instance().setSaveNormalEnding(0, true);
                }
                //	[하드엔딩 해금]
                if (rIdx == 19002)
                {
                    UserInfoManager.instance().setSaveHappyEnding(1, true);
                    UserInfoManager.instance().setSaveNormalEnding(1, true);
                }
                //	[하드엔딩 해금]
                if (rIdx == 19003)
                {
                    UserInfoManager.instance().setSaveHappyEnding(2, true);
                    UserInfoManager.instance().setSaveNormalEnding(2, true);
                }
                //	[하드엔딩 해금]
                if (rIdx == 19004)
                {
                    UserInfoManager.instance().setSaveHappyEnding(3, true);
                    UserInfoManager.instance().setSaveNormalEnding(3, true);
                }

                //	[덕질 수호]
                if (rIdx == 20001)
                {
                    // 광고 제거 해주기
                    UserInfoManager.instance().setSaveADHide(true);
                    // Besides the saved ad-hide flag, this also calls the ad plugin's setAdFree;
                    // the 20000 branch sets only the flag.
                    SA.Common.Pattern.Singleton<BecomeAdPlugin>.Instance.setAdFree();
                }

                // One toast serves every id in this chain. An id matched by none of the ifs grants
                // nothing and still reaches this lookup.
                Scene_Base.Instance.showToast(string.Format("{0} 이(가) 지급되었습니다!", mDicCouponReward[rIdx.ToString()]));
            }
        }
        catch (System.Exception e)
        {
            // A throw stops the branch partway, but grants written before it stay saved.
            Debug.LogError("Popup_Coupon 지급보상 에러 : " + e.ToString());
        }
        EndLayer();
    }

    /// <summary>
    /// Builds the default text as the description, a newline, then the code in parentheses; for
    /// example des "X" with code "Y" gives "X\n(Y)". The popup is not ended, so another code can be
    /// tried.
    /// </summary>
    void Onfailed(string code, string des)
    {
        string shouldText = string.Format("{0}\n({1})", des, code);

        Debug.Log(shouldText);

        // The three codes are exact, case-sensitive matches that each swap in a fixed message; any
        // other code keeps the default text.
        if (code.Equals("CUA"))
        {
            shouldText = "중복된 쿠폰번호를 입력하였습니다.\n\n다시 한번 확인 부탁드립니다.";
        }
        if (code.Equals("IC"))
        {
            shouldText = "쿠폰 번호가 잘못 입력되었습니다.\n\n다시 한번 확인 부탁드립니다.";
        }
        if (code.Equals("CUBU"))
        {
            shouldText = "이미 보상을 지급받으셨습니다.\n1인당 1매 사용 가능합니다.";
        }
        Ray_Singleton<PopupManager>.Instance.openPopup_Toast(shouldText);
    }

    void getGold(int gold)
    {
        Debug.Log("골드 지급 : " + gold);
        UserInfoManager.instance().setAddGem(gold);
    }

    void getItem(string itemID)
    {
        Debug.Log("아이템 지급 : " + itemID);
    }

    void getItem(int set_index, int item_index)
    {
    }
    
    /// <summary>
    /// Calls the base teardown first and then destroys the popup object; Unity disables it before
    /// destroying it, so OnDisable unsubscribes the handlers.
    /// </summary>
    public override void EndLayer()
    {
        base.EndLayer();

        Destroy(this.gameObject);
    }
}
