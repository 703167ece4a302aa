/*
 * Gets a user ID for coupon redemption from the coupon server and keeps it in PlayerPrefs, where
 * UserID reads and writes it. Awake fetches it when AutoGetID is set, the device is online and no
 * ID is stored. getUserID fetches on demand and runs its callback only once the server answers
 * with code Y. A failed or rejected request is retried from the finally block.
 */
using System.Collections;
using BecomeSDK;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Events;
using System.Text.RegularExpressions;

public class CouponID : Ray_Singleton<CouponID>
{
	const string BecomeUserIDKey = "BecomeUserID";
	bool getUserIDSuccess = false;
	/// <summary>
	/// Incremented once per retry; with retryTime 3, retries stop after the third, so at most four
	/// requests go out.
	/// </summary>
	int getUserIDRetry = 0;

	/// <summary> gameObject Awake 실행 여부 </summary>
	public bool AutoGetID = true;

	/// <summary> getUserIDSuccess 재시도 횟수 </summary>
	public int retryTime = 3;

	/// <summary> 발급된 패키지명 </summary>
	public string packageName  = string.Empty;

	/// <summary> 저장된 값 or 받아온 값 </summary>
	public string UserID
	{
		get
		{
            if (PlayerPrefs.HasKey(BecomeUserIDKey))
            {
                return PlayerPrefs.GetString(BecomeUserIDKey);
            }

			// string.Empty when nothing is stored; callers compare against it to decide whether an
			// ID is missing.
			return string.Empty;
		}
		set
		{
			PlayerPrefs.SetString (BecomeUserIDKey, value);
		}
	}

	public void DeleteBecomeUserID()
	{
		PlayerPrefs.DeleteKey( BecomeUserIDKey );
	}

	void Awake()
    {
        // Network connection check
        if (AutoGetID)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.LogError("CouponID Offline");
            }
            else
            {
                if (!PlayerPrefs.HasKey(BecomeUserIDKey))
                {
                    StartCoroutine(getUserID_process(null));
                }
            }
        }
	}

	public void getUserID(UnityAction callback)
	{
		// Stops any running fetch, including a pending retry, before starting one that carries the
		// new callback.
		StopAllCoroutines();
		StartCoroutine(getUserID_process(callback));
	}

    IEnumerator getUserID_process( UnityAction SuccessCallback = null )
    {
		try
		{
			string url = "http://coupon.example/becomeCoupon/init/excuteGenerateUser.ctv?packageNm=" + packageName;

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

			string returnTxt = Regex.Unescape(www.text);

			JSONObject json = new JSONObject(returnTxt);

			if (json == null)
			{
				Debug.Log("Failed Result:" + returnTxt);
				yield break;
			}

			// 성공
			string success = json["code"].str;
			// Only code Y counts; any other code leaves the flag false, so the finally block
			// retries.
			getUserIDSuccess = success == "Y" ? true : false;

			if (getUserIDSuccess)
			{
                // 해쉬아이디 값.
				string desc = json["desc"].str;
				PlayerPrefs.SetString(BecomeUserIDKey, desc);

				if (SuccessCallback != null)
				{
					SuccessCallback();
				}
			}
		}
		finally
		{
			if (getUserIDSuccess == false)
            {
                // 재 시도 setting 만큼
                if (getUserIDRetry < retryTime)
                {
                    getUserIDRetry++;
                    StartCoroutine(getUserID_process(SuccessCallback));
                }
                else
                {
                    Debug.LogError("CouponID getUserID. over retry");
                }
			}
		}
	}
}
