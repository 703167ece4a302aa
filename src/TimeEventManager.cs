using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 일정기간 이벤트. 이벤트 서버에 진행중인 이벤트를 묻고, 이 유저가 아직 받지 않았으면 OnHasEvent 를 보낸다.
/// </summary>
public class TimeEventManager : Ray_Singleton<TimeEventManager>
{
	public const string URL_TIME_EVENT = "http://event.example/timeEvent/getEventList?userId=";

	public event System.Action<DataServerEvent> OnHasEvent;

	public void CheckEvent()
	{
		// 유저 아이디가 아직 없으면(첫 실행) 받은 뒤에 묻는다. 빈 아이디는 아래에서 이미 지급된 것으로 보인다.
		if (Ray_Singleton<CouponID>.Instance.UserID == string.Empty)
		{
			Ray_Singleton<CouponID>.Instance.getUserID(CheckEvent);
			return;
		}
		StartCoroutine(CheckEvent_process(Ray_Singleton<CouponID>.Instance.UserID));
	}

	IEnumerator CheckEvent_process(string userID)
	{
		WWW www = new WWW(URL_TIME_EVENT + WWW.EscapeURL(userID));
		yield return www;

		if (www.error != null)
		{
			Debug.Log("TimeEventManager error : " + www.error);
			yield break;
		}

		JSONObject json = new JSONObject(www.text);
		List<JSONObject> events = json["data"] == null ? null : json["data"].list;
		if (events == null)
			yield break;

		// 이미 이 유저에게 지급된 이벤트
		if (UserInfoManager.instance().getSaveTimeEvent().Equals(userID))
			yield break;

		for (int i = 0; i < events.Count; i++)
		{
			DataServerEvent evt = new DataServerEvent();
			evt.Parse(events[i]);
			if (OnHasEvent != null)
				OnHasEvent(evt);
		}
	}
}
