/*
 * Adds rows to a UITable, one per onClickTest call. Each call instantiates a prefab under
 * Object_Table, names it with the step number, sets its label text and asks the table to lay out
 * again. test_index walks through five row kinds, and TestTalkType sends it back to 0 after the
 * fifth.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Popup_Katalk : BCLayer
{
	public GameObject mSprite_Bg;

	public GameObject mSprite_In_Bg;

	public GameObject Prefab_Notice;
	public GameObject Prefab_Kakao_L;
	public GameObject Prefab_Kakao_L_Img;
	public GameObject Prefab_Kakao_R;

	public GameObject Object_Scrollview;
	public GameObject Object_Table;


	/// <summary>
	/// SetPopup_Katalk creates this empty when it is null.
	/// </summary>
	List<xmlData> mListKaTalk;

	public GameObject[] Obejct_Offerwall;

	/// <summary>
	/// Step counter for onClickTest; TestTalkType keeps it in 0 to 4 between clicks.
	/// </summary>
	int test_index = 0;


	void Update()
	{
	}
	public void SetPopup_Katalk()
	{
		if(mListKaTalk == null)
		{
			mListKaTalk = new List<xmlData>();
		}
	}
	public override void StartLayer()
	{
		base.StartLayer();
		StartPopupAnimation();
	}
	void StartPopupAnimation() 
	{
		AnimationUtil.PopupAlphaIn(this.mSprite_Bg, StartInPopupAnimation , 0.3f);
	}
	void StartInPopupAnimation() 
	{
	
	}
	public void onClickNext()
	{

	}
	void NextCallback()
	{

	}
	public void onClickTest()
	{
		Debug.Log("onClickTest "+test_index);
		// Step 0 adds an entry notice, steps 1 to 3 add a right text row, a left text row and a
		// left image row, and step 4 adds an exit notice. Step 0 has its own if, apart from the
		// else-if chain.
		if(TestTalkType(test_index).Equals("A"))
		{
			GameObject mObject = Instantiate(Prefab_Notice);
			mObject.transform.parent = Object_Table.transform;
			mObject.transform.localScale = new Vector3(1f,1f,1f);
			mObject.name = string.Format("talk_notice_{0}",test_index);
			mObject.transform.Find("Label").GetComponent<UILabel>().text = "[EC5B8B]홍길동[-][636363FF] 님이 대화방에 입장하였습니다.[-]";
		}

		if(TestTalkType(test_index).Equals("B"))
		{
			GameObject mObject = Instantiate(Prefab_Kakao_R);
			mObject.transform.parent = Object_Table.transform;
			mObject.transform.localScale = new Vector3(1f,1f,1f);
			mObject.name = string.Format("talk_right_{0}",test_index);
			mObject.transform.Find("Talk_Bg").Find("Label_Talk").GetComponent<UILabel>().text ="AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA "+test_index;
		}else if(TestTalkType(test_index).Equals("C"))
		{
			GameObject mObject = Instantiate(Prefab_Kakao_L);
			mObject.transform.parent = Object_Table.transform;
			mObject.transform.localScale = new Vector3(1f,1f,1f);
			mObject.name = string.Format("talk_right_{0}",test_index);		
			mObject.transform.Find("Talk_Bg").Find("Label_Talk").GetComponent<UILabel>().text ="AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA "+test_index;

		}else if(TestTalkType(test_index).Equals("D"))
		{
			// Only the name is set on the image row; it has no label text.
			GameObject mObject = Instantiate(Prefab_Kakao_L_Img);
			mObject.transform.parent = Object_Table.transform;
			mObject.transform.localScale = new Vector3(1f,1f,1f);
			mObject.name = string.Format("talk_img_{0}",test_index);	
		}else if(TestTalkType(test_index).Equals("E"))
		{
			GameObject mObject = Instantiate(Prefab_Notice);
			mObject.transform.parent = Object_Table.transform;
			mObject.transform.localScale = new Vector3(1f,1f,1f);
			mObject.name = string.Format("talk_notice_{0}",test_index);
			mObject.transform.Find("Label").GetComponent<UILabel>().text = "[EC5B8B]홍길동[-][636363FF] 님이 대화방에 퇴장했습니다.[-]";
		}
		// Makes the table lay out its children again, so the new row takes its place.
		Object_Table.GetComponent<UITable>().repositionNow = true;
		test_index++;
		// The return value is unused; the call matters only once the index reaches 5, where
		// TestTalkType resets it to 0.
		TestTalkType(test_index);
	}

	public void onClickOfferwall(GameObject button)
	{
		if(button.name.Equals("Btn_Offerwall_1"))
		{
			
		}
		if(button.name.Equals("Btn_Offerwall_2"))
		{
			
		}
		if(button.name.Equals("Btn_Offerwall_3"))
		{
			
		}
		if(button.name.Equals("Btn_Offerwall_4"))
		{
			
		}
	}

	/// <summary>
	/// Maps 0 to A through 4 to E. Any other index sets test_index to 0 and returns an empty
	/// string, which no branch in onClickTest matches.
	/// </summary>
	string TestTalkType(int index)
	{
		if(index == 0)
		{
			return "A";
		}
		if(index == 1)
		{
			return "B";
		}
		if(index == 2)
		{
			return "C";
		}
		if(index == 3)
		{
			return "D";
		}
		if(index == 4)
		{
			return "E";
		}

		test_index = 0;
		return string.Empty;
	}

	public void onClickClose()
	{
		this.onClose();
	}
	void onClose()
	{
		this.EndLayer();
	}
	
	public override void EndLayer()
	{
		base.EndLayer();
		Destroy(this.gameObject);
	}
}
