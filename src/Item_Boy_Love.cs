/*
 * Shows one boy's love progress. SetBoySetting reads the boy index from Object_Boy's name and
 * loads his name and pictures. It clamps his summed choice and common-date points to his maximum,
 * turns them into a 0–1 rate and swaps the select objects. It then starts CoroutineProgressBar,
 * which fills the bar by 0.01 every 0.02 s. boy_plus_point is never reset, so a later call resumes
 * from the last fill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Item_Boy_Love : MonoBehaviour
{
	/// <summary>
	/// The part of its name after the first four characters must parse to 0–3, the range of the
	/// four-entry image arrays; a name such as "Boy_2" gives index 2.
	/// </summary>
	public GameObject Object_Boy;

	//남주 이름
	[Header("남주 이름")]
	public UILabel Label_Name;

	//남주 이미지
	[Header("남주 이미지")]
	public UI2DSprite Sprite_Boy_Img;

	//남주 썸네일 이미지
	[Header("남주 썸네일 이미지")]
	public UI2DSprite Sprite_Boy_Thum;

	//남주 썸 선택 가능한지 유무
	[Header("남주 썸 선택 가능한지 유무")]
	public GameObject Object_Select_On;
	public GameObject Object_Select_Off;

	//프로그레스 오브젝트들
	[Header("프로그레스 오브젝트들")]
	public GameObject Object_Progress;
	public UILabel Label_Progress_Percent;

	//진행되는 값
	private float boy_plus_point;

	//--------------------------------------------------------------------------------------------------

	//남주 세팅
	public void SetBoySetting()
	{
		//남주 이미지
		string[] Str_Boy_Img = new string[4] {"box_p6_00_01", "box_p6_00_02", "box_p6_00_03", "box_p6_00_04"};
		//선택되지 않은
		string[] Str_Boy_Thum_Off = new string[4] {"progressbar_p6_01_01", "progressbar_p6_01_02", "progressbar_p6_01_03", "progressbar_p6_01_04"};
		
		//남주 번호
		int boy_index = int.Parse(Object_Boy.name.Substring(4));

		//남주 이름
		Label_Name.text = Localization.Get(Strings.BOY_NAME_LOCAL[boy_index]);
		//남주 이미지
		Sprite_Boy_Img.sprite2D = Resources.Load<Sprite>(string.Format("Images/0_default/SmallCh/{0}", Str_Boy_Img[boy_index]));
		//남주 썸네일
		Sprite_Boy_Thum.sprite2D = Resources.Load<Sprite>(string.Format("Images/0_default/SmallCh/{0}", Str_Boy_Thum_Off[boy_index]));

		//진행상황
		float boy_love_point = ((UserInfoManager.instance().getSaveLovePoint_Choice(boy_index) + UserInfoManager.instance().getSaveLovePoint_DateCommon(boy_index)) * 1.0f);

		//최대치 설정
		if (boy_love_point >= Integers.LOVE_MAX_POINT[boy_index])
		{
			// Clamping keeps the rate below at most 1.0; with a maximum of 100 and 130 points the
			// value becomes 100 and the rate 1.0.
			boy_love_point = Integers.LOVE_MAX_POINT_F[boy_index];
		}

		//한주당 최대치 설정
		float boy_love_rate = (boy_love_point / Integers.LOVE_MAX_POINT_F[boy_index]);

		Debug.Log("AA 남주 번호 : " + boy_index + " // 남주 선택지 포인트 : " + UserInfoManager.instance().getSaveLovePoint_Choice(boy_index) + 
		" // boy_love_point : " + boy_love_rate + "/ 공통데이트 " + boy_index + " : " + UserInfoManager.instance().getSaveLovePoint_DateCommon(boy_index));

		//값이 맥시멈이면 선택 가능한 상태
		if (boy_love_point >= Integers.LOVE_MAX_POINT[boy_index])
		{
			Object_Select_On.SetActive(true);
			Object_Select_Off.SetActive(false);
		}
		else
		{
			Object_Select_On.SetActive(false);
			Object_Select_Off.SetActive(true);
		}

		//단순 보여주기
		Label_Progress_Percent.text = "0%";

		//프로그레스바 시작
		StartCoroutine(CoroutineProgressBar(boy_index, boy_love_rate));

		Debug.Log("BB 남주 번호 : " + boy_index + " // boy_love_point : " + boy_love_rate);
	}
	//--------------------------------------------------------------------------------------------------
	//프로그레스바 시작 코루틴
	IEnumerator CoroutineProgressBar(int boy_index, float boy_point)
    {   
		// Once the running value reaches the target it is snapped to the exact rate, so overshoot
		// from the 0.01 steps never shows; a rate of 0 ends here on the first call with the bar at
		// 0 and "0%".
		if (boy_plus_point >= boy_point)
		{
			boy_plus_point = boy_point;
			Object_Progress.GetComponent<UIProgressBar>().value = boy_plus_point;
			Label_Progress_Percent.text = string.Format("{0:F0}%", boy_plus_point * 100.0f);
			// This branch starts no further step, which ends the chain.
			StopCoroutine(CoroutineProgressBar(boy_index, boy_point));
		}
		else
		{
			// The value grows before the wait and is drawn after it; a rate of 0.5 takes about
			// fifty steps, roughly one second.
			boy_plus_point += 0.01f;

			//잠시 기다렸다가
			yield return new WaitForSeconds(0.02f);
			Object_Progress.GetComponent<UIProgressBar>().value = boy_plus_point;
			//퍼센트
			Label_Progress_Percent.text = string.Format("{0:F0}%", boy_plus_point * 100.0f);
			// Each step starts a fresh coroutine instead of looping, and that call checks the
			// target again.
			StartCoroutine(CoroutineProgressBar(boy_index, boy_point));
		}
    }
}
