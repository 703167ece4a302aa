/*
 * Shows how a game receives coupon results. It subscribes to the OnReward and OnFailed events of
 * CouponManager while enabled, starts redemption from checkCoupon, and grants each reward by its
 * index through grant and popup methods that only log.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardSample : MonoBehaviour
{
    void OnEnable()
    {
        Ray_Singleton<CouponManager>.Instance.OnReward += getReward;
        Ray_Singleton<CouponManager>.Instance.OnFailed += Onfailed;
    }

    void OnDisable()
    {
        if (Ray_Singleton<CouponManager>.Instance != null)
        {
            Ray_Singleton<CouponManager>.Instance.OnReward -= getReward;
            Ray_Singleton<CouponManager>.Instance.OnFailed -= Onfailed;
        }
    }

	/// <summary>
	/// 쿠폰코드 확인
	/// </summary>
	public void checkCoupon(string code)
    {
        // Redemption starts only when the device is online and a user ID is stored; otherwise the
        // sample logs a message and does not fetch an ID.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // userId 가 없다는 것은 getUserID에 실패한 상황
            if(Ray_Singleton<CouponID>.Instance.UserID == string.Empty)
            {
                Debug.Log("통신이 실패 하였습니다. 잠시 후 다시 시도해 주세요.");
            }
            else
            {
                Ray_Singleton<CouponManager>.Instance.CouponCheck(code);
            }
        }
        else
        {
            Debug.Log("네트워크 환경이 원활하지 않습니다.");
        }
    }

	void getReward(CouponServerData.Reward[] rewards)
	{
		for (int i = 0; i < rewards.Length; i++)
		{
			getReward(rewards[i]);
		}
		closePopup();
	}

    void getReward(CouponServerData.Reward reward)
    {
		int compIdx = reward.compIdx;
		string itemId = string.Empty;
		int gold = 0;

		// Index 0 grants compCnt gold; index 1 grants a fixed item and 2000 gold whatever compCnt
		// says; any other index grants nothing.
		switch (compIdx)
		{
			case 0:
				gold = reward.compCnt;

				getGold(gold);
				Debug.Log(string.Format("{0} 엽전을 획득했습니다.", gold));
				break;
			case 1:
				itemId = "100024";
				gold = 2000;

				getItem(itemId);
				getGold(gold);
				Debug.Log(string.Format("축하합니다!\n보상이 지급되었습니다.\ngold : {0} item : {1}", gold, itemId));
				break;
        }
    }

    void Onfailed(string code, string des)
    {
        // For example, a connection failure yields the description line followed by
        // (ConnectionError).
        string msg = string.Format("{0}\n({1})", des, code);

		Debug.Log(msg);
		closePopup();
    }

	void getGold(int gold)
	{
		// 골드 획득 처리
		Debug.Log("골드 지급 : " + gold);
	}

    void getItem(string itemID)
    {
		// 아이템 획득 처리
		Debug.Log("아이템 지급 : " + itemID);
    }

	void closePopup()
	{
		// 팝업 종료 처리
		Debug.Log("close");
	}

}
