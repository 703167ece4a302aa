/*
 * Redeems a coupon code through three chained server requests: a check, a use and a confirmation.
 * CouponCheck needs the package name and a stored user ID from CouponID, and fetches the ID first
 * when none is stored. Each request runs in a coroutine that stores the parsed reply and a success
 * flag on the singleton, and its finally block restarts the same request until retryTime retries
 * are used. A passing check starts useCoupon, a passing use raises OnReward and starts
 * confirmCoupon, and running out of retries at any stage raises OnFailed.
 */
using System;
using System.Collections;
using BecomeSDK;
using UnityEngine;
using UnityEngine.Networking;
using System.Text.RegularExpressions;

/// <summary>
/// OnReward receives the rewards parsed from the check reply, not from the use reply. OnFailed
/// receives the failing stage's last server code and desc, or ConnectionError and a fixed message
/// when no reply was parsed.
/// </summary>
public class CouponManager : Ray_Singleton<CouponManager>
{
	// 보상정보 가져오기 ( RewardSample script 참조 )
	public Action<CouponServerData.Reward[]> OnReward;

	// 실패 정보 ( RewardSample script 참조 )
	public Action<string, string> OnFailed;


	// 쿠폰 체크 여부
	bool CouponCheckSuccess = false;

    /// <summary>
    /// Last parsed check reply, kept so that exhausted retries can report the server's own code.
    /// </summary>
    JSONObject CouponCheckJson;

	// 쿠폰체크 재시도
	int CouponCheckRetry = 0;


	// 쿠폰사용 여부
	bool useCouponSuccess = false;

	/// <summary>
	/// Last parsed use reply, read for OnFailed when the use retries run out.
	/// </summary>
	JSONObject useCouponJson;

	// 쿠폰사용 재시도
	int useCouponRetry = 0;


    // 쿠폰 적용확인 여부
    bool confirmCouponSuccess = false;

    JSONObject confirmCouponJson;

    // 쿠폰적용확인 재시도
    int confirmCouponRetry = 0;

    /// <summary>
    /// Retries after the first attempt, per stage; with 3, a stage sends at most four requests
    /// before OnFailed.
    /// </summary>
    public int retryTime = 3;

    public void CouponCheck(string code)
	{
		// The code is escaped once here, and this escaped value is what all three requests put in
		// their URLs.
		var escapeCode	= WWW.EscapeURL(code);

		if(CouponID.Instance.packageName != string.Empty)
        {
			if (CouponID.Instance.UserID != string.Empty)
			{
				// Fresh check state: no success, no stale reply and a full retry budget.
				Ray_Singleton<CouponManager>.Instance.CouponCheckSuccess = false;
				Ray_Singleton<CouponManager>.Instance.CouponCheckJson = null;
				Ray_Singleton<CouponManager>.Instance.CouponCheckRetry = 0;

				// Stops a check started earlier by name, including its retries, so only one check
				// runs.
				StopCoroutine("CouponCheck_process");
				StartCoroutine("CouponCheck_process", escapeCode);
			}
			else
			{
                // The callback runs only after the ID request succeeds, and then calls CouponCheck
                // again with the stored ID; if the fetch never succeeds, no check runs and
                // OnFailed is not raised.
                CouponID.Instance.getUserID(() => 
                {
                    CouponCheck(code);
                });
			}
		}
        else
        {
            Debug.LogError(string.Format("CouponManager CouponCheck error. Empty package name."));
        }
	}

	IEnumerator CouponCheck_process(string code)
	{
		string userId = CouponID.Instance.UserID;
		string packageName = CouponID.Instance.packageName;
		string url = string.Format("http://coupon.example/becomeCoupon/couponUs/excuteChkCoupon.ctv?userId={0}&packageNm={1}&couponNum={2}", userId, packageName, code);

		// Every exit, including each yield break on an error, reaches finally, which decides
		// whether to retry.
		try
		{
            WWW www = new WWW(url);
			yield return www;

			if (www.error != null)
			{
				Debug.Log("www error:" + www.error);
				yield break;
			}

            if (www.text == null)
			{
				Debug.Log("null text");
				yield break;
			}

            string returnTxt = Regex.Unescape( www.text );

			JSONObject json = new JSONObject(returnTxt);

			if (json == null)
			{
				Debug.Log("Failed Result:" + returnTxt);
				yield break;
			}

            // Stored before the code is examined, so a rejected coupon's code and desc can reach
            // OnFailed.
            Ray_Singleton<CouponManager>.Instance.CouponCheckJson = json;

            string result = json["code"].str;

            // NUC and CTBU both count as a passing check; any other code leaves the flag false, so
            // the same request is repeated before the rejection is reported.
            switch (result)
			{
			// 쿠폰체크 성공
			case "NUC":
				Ray_Singleton<CouponManager>.Instance.CouponCheckSuccess = true;
				// The check reply is parsed into rewards here and carried into the use request.
				useCoupon(code, new CouponServerData(json));
				break;

			case "CTBU":
				Ray_Singleton<CouponManager>.Instance.CouponCheckSuccess = true;
				useCoupon(code, new CouponServerData(json));
				break;

			}
		}
		finally
		{
			if (CouponCheckSuccess == false)
			{
				// 재 시도 setting 만큼
                if (Ray_Singleton<CouponManager>.Instance.CouponCheckRetry < Ray_Singleton<CouponManager>.Instance.retryTime)
				{
					Ray_Singleton<CouponManager>.Instance.CouponCheckRetry++;
					// Retries are started by name so that the StopCoroutine call in CouponCheck
					// can stop them too.
					StartCoroutine("CouponCheck_process", code);
				}
				else
				{
					Debug.LogError("CouponManager CouponCheck. over retry");

					if (Ray_Singleton<CouponManager>.Instance.OnFailed != null)
					{
                      if (CouponCheckJson != null)
                        {
                            Ray_Singleton<CouponManager>.Instance.OnFailed(
                                CouponCheckJson["code"].str,
                                CouponCheckJson["desc"].str);
                        }
                        else
                        {
                            Ray_Singleton<CouponManager>.Instance.OnFailed(
                                "ConnectionError",
                                "통신 중 오류가 발생했습니다.");
                        }
					}
                }
			}
		}
	}

	/// <summary>
	/// Resets the use state. When the check reply had no data list, no request is made and the case
	/// is only logged, without OnFailed.
	/// </summary>
	void useCoupon(string code, CouponServerData rewardData)
	{
		Ray_Singleton<CouponManager>.Instance.useCouponSuccess = false;
		Ray_Singleton<CouponManager>.Instance.useCouponJson = null;
		Ray_Singleton<CouponManager>.Instance.useCouponRetry = 0;

		if (rewardData.data != null)
		{
			StartCoroutine(useCoupon_process(code, rewardData));
		}
		else
		{
			Debug.LogError("CouponManager useCoupon. rewardData.data is null");
		}
	}

	IEnumerator useCoupon_process(string code, CouponServerData rewardData)
	{
		string userId = CouponID.Instance.UserID;
		string packageName = CouponID.Instance.packageName;
        string url = string.Format("http://coupon.example/becomeCoupon/couponUs/excuteUseCoupon.ctv?userId={0}&packageNm={1}&couponNum={2}&certFlag=Y", userId, packageName, code);

		try
		{
			WWW www = new WWW(url);
			yield return www;

			if (www.error != null)
			{
				Debug.Log("www error:" + www.error);
				yield break;
			}

            if (www.text == null)
			{
				Debug.Log("null text");
				yield break;
			}

            string returnTxt = Regex.Unescape( www.text );

            JSONObject json = new JSONObject(returnTxt);

			if (json == null)
			{
				Debug.Log("Failed Result:" + returnTxt);
				yield break;
			}

            Ray_Singleton<CouponManager>.Instance.useCouponJson = json;

            string result = json["code"].str;

            switch(result)
			{
			// 쿠폰사용 성공
			case "Y":
				// Code Y is the only success; an empty reward list is logged but still confirmed
				// and counted as a success.
				if (rewardData.data.Length > 0)
				{
					if (Ray_Singleton<CouponManager>.Instance.OnReward != null)
					{
                        Ray_Singleton<CouponManager>.Instance.OnReward(rewardData.data);
					}
				}
                else
                {
                    Debug.LogError("CouponManager useCoupon_process. empty rewardData.data");
                }

                // 총판에게 정상지급됨/확인을 위한 api
                confirmCoupon(code);

				Ray_Singleton<CouponManager>.Instance.useCouponSuccess = true;
				break;

			}
		}
		finally
		{
			// Retries pass the same rewardData, so the granted rewards always come from the check
			// reply.
			if (Ray_Singleton<CouponManager>.Instance.useCouponSuccess == false)
			{
				// 재 시도 setting 만큼
                if (Ray_Singleton<CouponManager>.Instance.useCouponRetry < Ray_Singleton<CouponManager>.Instance.retryTime)
				{
					Ray_Singleton<CouponManager>.Instance.useCouponRetry++;
					StartCoroutine(useCoupon_process(code, rewardData));
				}
				else
				{
					Debug.LogError("CouponManager useCoupon. over retry");

					if (Ray_Singleton<CouponManager>.Instance.OnFailed != null)
					{
                        if (useCouponJson != null)
                        {
                            Ray_Singleton<CouponManager>.Instance.OnFailed(
                                useCouponJson["code"].str,
                                useCouponJson["desc"].str);
                        }
                        else
                        {
                            Ray_Singleton<CouponManager>.Instance.OnFailed(
                                "ConnectionError",
                                "통신 중 오류가 발생했습니다.");
                        }
					}
                }
			}
		}
	}

    /// <summary>
    /// 총판에게 정상지급됨/확인을 위한 api
    /// </summary>
    /// <param name="code"></param>
    void confirmCoupon(string code)
    {
        // Resets the confirm state so this confirmation gets its own retry budget.
        Ray_Singleton<CouponManager>.Instance.confirmCouponSuccess = false;
        Ray_Singleton<CouponManager>.Instance.confirmCouponJson = null;
        Ray_Singleton<CouponManager>.Instance.confirmCouponRetry = 0;

        StartCoroutine(confirmCoupon_process(code));
    }

    /// <summary>
    /// 총판에게 정상지급됨/확인을 위한 api
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    IEnumerator confirmCoupon_process(string code)
    {
        string userId = CouponID.Instance.UserID;
        string packageName = CouponID.Instance.packageName;
        string url = string.Format("http://coupon.example/becomeCoupon/couponUs/excuteUseCouponConf.ctv?userId={0}&packageNm={1}&couponNum={2}", userId, packageName, code);

        try
        {
            WWW www = new WWW(url);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("www error:" + www.error);
                yield break;
            }

            if (www.text == null)
            {
                Debug.Log("null text");
                yield break;
            }

            string returnTxt = Regex.Unescape( www.text );

            JSONObject json = new JSONObject(returnTxt);

            if (json == null)
            {
                Debug.Log("Failed Result:" + returnTxt);
                yield break;
            }

            Ray_Singleton<CouponManager>.Instance.confirmCouponJson = json;

            string result = json["code"].str;

            // Success here is only logged; no event tells the caller that the confirmation went
            // through.
            switch (result)
            {
                // 쿠폰 적용확인 성공
                case "Y":
                    Debug.Log("CouponManager confirmCoupon. Y : 성공 하였습니다.");
                    Ray_Singleton<CouponManager>.Instance.confirmCouponSuccess = true;
                    break;

            }
        }
        finally
        {
            // Failure is reported through OnFailed even though OnReward already fired for this
            // code, so a listener can receive both.
            if (Ray_Singleton<CouponManager>.Instance.confirmCouponSuccess == false)
            {
                // 재 시도 setting 만큼
                if (Ray_Singleton<CouponManager>.Instance.confirmCouponRetry < Ray_Singleton<CouponManager>.Instance.retryTime)
                {
                    Ray_Singleton<CouponManager>.Instance.confirmCouponRetry++;
                    StartCoroutine(confirmCoupon_process(code));
                }
                else
                {
                    Debug.LogError("CouponManager confirmCoupon. over retry");

                    if (Ray_Singleton<CouponManager>.Instance.OnFailed != null)
                    {
                        if (confirmCouponJson != null)
                        {
                            Ray_Singleton<CouponManager>.Instance.OnFailed(
                                confirmCouponJson["code"].str,
                                confirmCouponJson["desc"].str);
                        }
                        else
                        {
                            Ray_Singleton<CouponManager>.Instance.OnFailed(
                                "ConnectionError",
                                "통신 중 오류가 발생했습니다.");
                        }
                    }
                }
            }
        }
    }
}
