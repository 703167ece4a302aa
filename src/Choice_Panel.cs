/*
 * Shows a story step's two or three choices, reveals them with a timed animation, and applies the
 * one picked. SetChoice_Panel must run first: it fills the labels, points and character types from
 * the story row at the given index, and it subscribes to the purchase-refresh and heart-end
 * events. StartLayer then runs the reveal coroutine, which can put a price tag on one option. A
 * click adds love points once per story choice, saves the index where the chosen branch starts,
 * and either shows a heart popup or ends at once. EndLayer reports the 1-based choice and
 * unsubscribes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class Choice_Panel : BCLayer
{
	/// <summary>
	/// Raised by EndLayer with the picked option as a 1-based number (mTag + 1), and only when a
	/// choice was made.
	/// </summary>
	public static event Action<int> Action_Choice_Next;

	[Header("호감도 상승 팝업")]
	public Hart_Panel Hart_Panel_;
	public GameObject[] mBtn_Choice;
	public UILabel[] Label_Point_Love;
	public UILabel[] Label_Point_Sum;

	[Header("선택지 3개 ")]
	public GameObject Object_Choice;

	[Header("힌트오브젝트들")]
	public GameObject Object_Hint;
	public GameObject Btn_Hint;

	/// <summary>
	/// Love points per option, copied from the story row in SetChoice_Panel and shown by
	/// HintAnimation.
	/// </summary>
	private int[] arrPoint = new int[3];
	/// <summary>
	/// Character type per option as text; it is parsed to an int to pick whose love points change
	/// and which sprite is shown, and an empty value means no character.
	/// </summary>
	private string[] arrCHType = new string[3];

	private int mPlus_Point = 0;
	private int mIngameIndex = 0; //선자지 다음 인게으니인덱스 번호
	private int mCh_Index = 0;
	private int mChoice_Cnt;
	private int tempPoint;

	private int hint_index = 0;
	public GameObject Object_Offerwall;

	private List<xmlData> mIngameList;

	private List<xmlItemData> mListChoiceLook;
	private int mStory_Index;

	/// <summary>
	/// Item id of the priced option, set from the row's purchase data; it stays empty when the step
	/// has none, and then every option is free in onClickChoice.
	/// </summary>
	private string mPrice_ID = string.Empty;
	/// <summary>
	/// Debounce flag for onClickOfferwall, cleared 0.5 seconds after each accepted click.
	/// </summary>
	private bool isActionBtn;
	private GameObject Object_Price;
	/// <summary>
	/// Set once a choice is accepted; after that it blocks further choices and all offerwall, back
	/// and gem buttons.
	/// </summary>
	private bool isActionChice = false;
	/// <summary>
	/// Zero-based index of the clicked option, parsed from the button name; it is -1 until a click,
	/// which keeps EndLayer from raising Action_Choice_Next.
	/// </summary>
	private int mTag = -1;

	public void SetChoice_Panel(List<xmlData> story_list, int ingame_index, int choice_cnt)
	{
		// Both static subscriptions are removed in EndLayer; without that, the events would keep
		// calling this panel after it is destroyed.
		Popup_Buy_Date.Action_Item_Refrash 	+= Action_Item_Refash;

		mStory_Index = UserInfoManager.instance().getSaveStoryIndex();
		mChoice_Cnt = choice_cnt;

		backKeyEnable = false;

		Hart_Panel.Action_Choice_End += Action_Choice_End;
		mIngameList = story_list;
		mIngameIndex = ingame_index;

		mBtn_Choice[0].transform.Find("Label_Choice_0").GetComponent<UILabel> ().text = mIngameList [mIngameIndex].choice_1;
		mBtn_Choice[1].transform.Find("Label_Choice_1").GetComponent<UILabel> ().text = mIngameList [mIngameIndex].choice_2;

		arrPoint [0] = mIngameList [mIngameIndex].choice_point_1;
		arrPoint [1] = mIngameList [mIngameIndex].choice_point_2;
		arrPoint [2] = mIngameList [mIngameIndex].choice_point_3;

		// With no third text the third button is hidden, and ChiceBtnAnimation and HintAnimation
		// check its activeSelf to handle the two-option case.
		if (mIngameList [mIngameIndex].choice_3.Equals (string.Empty) == true) {
			mBtn_Choice[2].SetActive (false);
		} else {
			mBtn_Choice[2].transform.Find("Label_Choice_2").GetComponent<UILabel> ().text = mIngameList [mIngameIndex].choice_3;
		}

		arrCHType[0] = mIngameList[mIngameIndex].choice_ch_type1;
		arrCHType[1] = mIngameList[mIngameIndex].choice_ch_type2;
		arrCHType[2] = mIngameList[mIngameIndex].choice_ch_type3;
	}

	public override void StartLayer()
	{
		base.StartLayer();

		StartCoroutine (ChiceBtnAnimation ());
	}

	//오퍼월 버튼
	public void onClickOfferwall(GameObject button) {
		if(isActionBtn == true) {
			return;
		}

		isActionBtn = true;

		// Invoke calls isActionBtn_ by its name string, so renaming that method stops the reset
		// and leaves these buttons locked.
		Invoke ("isActionBtn_", 0.5f);

		if(isActionChice == false) {
			if(button.name.Equals("Btn_Back") == true) {
				Debug.LogError("Btn_Back " );
				Ray_Singleton<PopupManager>.Instance.openPopup_Ingame_Back();
			}

			if(button.name.Equals("Btn_Offerwall_1") == true) {
				BecomeOfferwallAds.Instance.ShowOfferwall1 ();
			}

			if(button.name.Equals("Btn_Offerwall_2") == true) {
				BecomeOfferwallAds.Instance.ShowOfferwall2 ();
			}

			if(button.name.Equals("Btn_Offerwall_3") == true) {
				BecomeOfferwallAds.Instance.ShowOfferwall3 ();
			}

			if(button.name.Equals("Btn_Offerwall_4") == true) {
				BecomeOfferwallAds.Instance.ShowOfferwall4 ();
			}

			if(button.name.Equals("Btn_Gem") == true) {
				Ray_Singleton<PopupManager>.Instance.openPopup_Gold_Event(2);
			}
		}
	}

	private void isActionBtn_() {
		isActionBtn = false;
	}

	IEnumerator ChiceBtnAnimation() 
	{
		// Options stay unclickable for the whole reveal; the colliders come back at the end, about
		// 2.3 seconds later, or 2.8 seconds when an unowned price tag is shown.
		mBtn_Choice [0].GetComponent<BoxCollider2D> ().enabled = false;
		mBtn_Choice [1].GetComponent<BoxCollider2D> ().enabled = false;
		mBtn_Choice [2].GetComponent<BoxCollider2D> ().enabled = false;

		//선택지 표시 애니메이션
		Animation TempAnim_ = Object_Choice.GetComponent<Animation>();

		if (mBtn_Choice [2].activeSelf == true) {
			TempAnim_.Play ("ChoiceEnableAnim");
		} else {
			TempAnim_.Play ("ChoiceEnable2Anim");
		}

		yield return new WaitForSeconds (0.3f);

		if(mIngameList[mIngameIndex].choice_pur_data.Equals(string.Empty) == false) {
			// The item list is read once and reused; onClickChoice also passes it to the buy
			// popup.
			if(mListChoiceLook == null) {
				mListChoiceLook = new List<xmlItemData>();
				mListChoiceLook = XmlParser.Read<xmlItemData> ("Data/Xml/Choice/Item_Choice", false, false);
			}

			// Purchase data has four '@'-separated fields: character index, 1-based option number,
			// item id and price; for example "0@2@x@50" puts a price of 50 on mBtn_Choice[1].
			string[] arrColone = mIngameList[mIngameIndex].choice_pur_data.Split('@');
			int ch_index = int.Parse(arrColone[0]);
			int choice_index = int.Parse(arrColone[1]) - 1;
			mPrice_ID = arrColone[2];
			int price = int.Parse(arrColone[3]);

			Object_Price = mBtn_Choice[choice_index].transform.Find("Price").gameObject;
			UILabel Label_Price = mBtn_Choice[choice_index].transform.Find("Price").Find("Label_Price").GetComponent<UILabel>();
			UI2DSprite Sprite_Img = mBtn_Choice[choice_index].transform.Find("Price").Find("Item").Find("Img").GetComponent<UI2DSprite>();

			Debug.LogError("00 케릭터 인덱스 : " + ch_index + "/ 선택지 : " + choice_index + "/ ID : " + mPrice_ID + " /가격 : " + price);

			// An owned item hides the tag at once; otherwise the tag appears half a second later
			// with the price and a thumbnail chosen by the saved boy index.
			if(UserInfoManager.instance().getSaveItem(mPrice_ID) == true) {
				Object_Price.SetActive(false);
				Debug.LogError("11 케릭터 인덱스 : " + ch_index + "/ 선택지 : " + choice_index + "/ ID : " + mPrice_ID + " /가격 : " + price);
			} else {
				yield return new WaitForSeconds (0.5f);

				Object_Price.SetActive(true);
				Label_Price.text = price.ToString();
				Sprite_Img.sprite2D = Resources.Load<Sprite>("Images/Item_Look/Thum/Boy/" + mListChoiceLook[UserInfoManager.instance().getSaveSum_Boy()].look_thumbnail);
				Debug.LogError("22 케릭터 인덱스 : " + ch_index + "/ 선택지 : " + choice_index + "/ ID : " + mPrice_ID + " /가격 : " + price);
			}
		}

		yield return new WaitForSeconds (1.0f);

		Btn_Hint.SetActive (true);

		Animation TempAnim = Object_Hint.GetComponent<Animation>();

		// The hint pick animation plays only on steps without a priced option.
		if(mIngameList[mIngameIndex].choice_pur_data.Equals(string.Empty) == true) {
			TempAnim.Play ("ChicePickAnim");
		}

		yield return new WaitForSeconds (1.0f);

		mBtn_Choice [0].GetComponent<BoxCollider2D> ().enabled = true;
		mBtn_Choice [1].GetComponent<BoxCollider2D> ().enabled = true;
		mBtn_Choice [2].GetComponent<BoxCollider2D> ().enabled = true;
	}

	//버튼 클릭
	public void onClickChoice(GameObject button)
	{
		// The characters of the name from position 6 on are parsed as the option index, so names
		// need a six-character prefix followed by 0, 1 or 2; this runs before the lock check, so
		// later clicks still change mTag.
		mTag = int.Parse (button.name.Substring(6));

		if (isActionChice == true) {
			return;
		}

		if (mPrice_ID.Equals (string.Empty) == false) {
			// On a step with purchase data only the option tagged 1 is gated: it proceeds when
			// mPrice_ID is owned, and otherwise it opens the buy popup, whose refresh event later
			// hides the tag through Action_Item_Refash.
			if(mTag == 1) {
				if(UserInfoManager.instance().getSaveItem(mPrice_ID) == true) {
					isActionChice = true;
					mTag = int.Parse (button.name.Substring(6));
					// The chosen option's character type must be numeric here, because int.Parse
					// runs on it.
					mCh_Index = int.Parse (arrCHType [mTag]);
					StartCoroutine (ChoiceSelectAnimation (mTag));
				} else {
					Ray_Singleton<PopupManager>.Instance.openPopup_Buy_Date(mListChoiceLook, UserInfoManager.instance().getSaveSum_Boy());
				}
			} else {
				isActionChice = true;
				mTag = int.Parse (button.name.Substring(6));
				mCh_Index = int.Parse (arrCHType [mTag]);
				StartCoroutine (ChoiceSelectAnimation (mTag));
			}
		} else {
			isActionChice = true;
			mCh_Index = int.Parse (arrCHType [mTag]);
			StartCoroutine (ChoiceSelectAnimation (mTag));
		}
	}

	IEnumerator ChoiceSelectAnimation(int chice_index) 
	{
		Object_Hint.SetActive (false);

		// All colliders go off so no option can be clicked again while the result plays.
		for(int a = 0; a < mBtn_Choice.Length; a++) {
			mBtn_Choice [a].GetComponent<BoxCollider2D> ().enabled = false;
		}

		// Points are added only the first time this story's choice is made, so replaying does
		// not add them again.
		if (UserInfoManager.instance ().getSaveChoice (mStory_Index, mChoice_Cnt) == false) {
			mStory_Index = UserInfoManager.instance().getSaveStoryIndex();

			int[] arrPoint = new int[]{mIngameList[mIngameIndex].choice_point_1, mIngameList[mIngameIndex].choice_point_2, mIngameList[mIngameIndex].choice_point_3};

			mPlus_Point = arrPoint [chice_index];

			int total = 0;
			int source = 0;
			
			// Points follow the saved mode: in sum mode they go to the sum total, otherwise to the
			// per-character choice total; for example, a stored 10 and an option worth 5 store 15.
			if (UserInfoManager.instance().getSaveSum_Quter() == true) {
				source += UserInfoManager.instance().getSaveLovePoint_Sum (mCh_Index);
				total = source + mPlus_Point;

				if (UserInfoManager.instance().getSaveChoice (mStory_Index, mChoice_Cnt) == false) {
					UserInfoManager.instance().setSaveChoice(mStory_Index, mChoice_Cnt, true);
					UserInfoManager.instance ().setSaveLovePoint_Sum (mCh_Index, total);
				}
			} else {
				source += UserInfoManager.instance().getSaveLovePoint_Choice (mCh_Index);
				total = source + mPlus_Point;

				if (UserInfoManager.instance().getSaveChoice (mStory_Index, mChoice_Cnt) == false) {
					UserInfoManager.instance().setSaveChoice(mStory_Index, mChoice_Cnt, true);
					UserInfoManager.instance ().setSaveLovePoint_Choice (mCh_Index, total);
				}
			}
		}

		// Searches forward from this step for the first row of the chosen option's branch, which
		// is tagged with the option index + 1. If none matches, index stays 0.
		int index = 0;

		for (int a = 0; mIngameIndex + a < mIngameList.Count; a++) {
			if (mIngameList [mIngameIndex + a].tag == chice_index + 1) {
				Debug.LogError("tag 인덱스 : " + mIngameList [mIngameIndex + a].tag + "/ 선택지 인덱스 : " + chice_index
					+ "/ 여서시작 : " + (mIngameIndex + (a + 1)));

				index = mIngameIndex + a;
				break;
			}
		}

		// The saved index points at the tagged row itself, not at the row after it.
		SetSaveIngameIndex (index);

		yield return new WaitForSeconds(0.3f);

		// Steps with a priced option skip the heart popup and close at once, so Action_Choice_Next
		// fires right away.
		if(mIngameList[mIngameIndex].choice_pur_data.Equals(string.Empty) == true) {
			HartAnimation(mCh_Index, mPlus_Point);
		} else {
			EndLayer();
		}
	}

	//호감도 하트 애니메이션
	void HartAnimation(int ch_index, int plus_point)
	{
		// The heart is a copy of Hart_Panel_ placed on the clicked button; when it fades out it
		// raises Action_Choice_End, which fades this panel out over one second and then calls
		// EndLayer.
		Hart_Panel tmp_card = Instantiate(Hart_Panel_);
		tmp_card.transform.SetParent(mBtn_Choice[mTag].transform);
		tmp_card.transform.localScale = new Vector3(1f, 1f, 1f);
		tmp_card.transform.localPosition = new Vector2(-48f, -36f);
		tmp_card.gameObject.SetActive(true);

		Animation tmp_anim = tmp_card.GetComponent<Animation>();
		tmp_anim.Play("Choice_HartAnim");

		tmp_card.SetHart_Panel(ch_index, plus_point);
	}

	//힌트
	public void onClickHint() {
		// Owning this item shows the points under each option; otherwise the hint purchase popup
		// opens.
		if (UserInfoManager.instance ().getSaveItem ("17001")) {
			Object_Hint.SetActive (false);
			HintAnimation ();
		} else {
			Ray_Singleton<PopupManager>.Instance.openPopup_Buy_Hint ();
		}
	}

	public void HintAnimation() {
		mStory_Index = UserInfoManager.instance().getSaveStoryIndex();

		// Sum mode shows the Sum overlays and hides Love, and the other mode does the reverse, on
		// three buttons or, when the third is hidden, on two.
		if (mBtn_Choice [2].activeSelf == true) {
			if (UserInfoManager.instance().getSaveSum_Quter() == true) {
				mBtn_Choice[0].transform.Find("Sum").gameObject.SetActive(true);
				mBtn_Choice[1].transform.Find("Sum").gameObject.SetActive(true);
				mBtn_Choice[2].transform.Find("Sum").gameObject.SetActive(true);

				mBtn_Choice[0].transform.Find("Love").gameObject.SetActive(false);
				mBtn_Choice[1].transform.Find("Love").gameObject.SetActive(false);
				mBtn_Choice[2].transform.Find("Love").gameObject.SetActive(false);
			} else {
				mBtn_Choice[0].transform.Find("Sum").gameObject.SetActive(false);
				mBtn_Choice[1].transform.Find("Sum").gameObject.SetActive(false);
				mBtn_Choice[2].transform.Find("Sum").gameObject.SetActive(false);

				mBtn_Choice[0].transform.Find("Love").gameObject.SetActive(true);
				mBtn_Choice[1].transform.Find("Love").gameObject.SetActive(true);
				mBtn_Choice[2].transform.Find("Love").gameObject.SetActive(true);
			}
		} else {
			if (UserInfoManager.instance().getSaveSum_Quter() == true) {
				mBtn_Choice[0].transform.Find("Sum").gameObject.SetActive(true);
				mBtn_Choice[1].transform.Find("Sum").gameObject.SetActive(true);

				mBtn_Choice[0].transform.Find("Love").gameObject.SetActive(false);
				mBtn_Choice[1].transform.Find("Love").gameObject.SetActive(false);
			} else {
				mBtn_Choice[0].transform.Find("Sum").gameObject.SetActive(false);
				mBtn_Choice[1].transform.Find("Sum").gameObject.SetActive(false);

				mBtn_Choice[0].transform.Find("Love").gameObject.SetActive(true);
				mBtn_Choice[1].transform.Find("Love").gameObject.SetActive(true);
			}
		}

		// The loop covers all three entries even when the third button is hidden; a character type
		// of "2" selects the sprite talk_box_p7_03_03.
		for (int a = 0; a < arrCHType.Length; a++) {
			if (UserInfoManager.instance ().getSaveSum_Quter () == true) {
				if (arrCHType [a].Equals (string.Empty) == false) {
					mBtn_Choice[a].transform.Find("Sum").GetComponent<UISprite>().spriteName = string.Format("talk_box_p7_03_0{0}", int.Parse (arrCHType[a]) + 1);
				}
				mBtn_Choice[a].transform.Find("Sum").GetComponent<UISprite>().MakePixelPerfect();
				Label_Point_Sum[a].text = arrPoint [a].ToString ();
			} else {
				// In both branches an empty character type keeps the default sprite.
				if (arrCHType [a].Equals (string.Empty) == false) {
					mBtn_Choice[a].transform.Find("Love").GetComponent<UISprite>().spriteName = string.Format("talk_box_p7_03_0{0}", int.Parse (arrCHType[a]) + 1);
				}

				Label_Point_Love [a].text = arrPoint [a].ToString ();
				Debug.Log ("힌트 Love sprite " + a + " : " + Label_Point_Sum [a].name + " " + a + " : " + Label_Point_Sum [a].text + " // 케릭터 : " + arrCHType [a] + " // 포인트 : " + arrPoint [a]);
			}
		}
	}

	//구매 시 상품 갱신
	void Action_Item_Refash() {
		// Runs after a purchase popup refresh; the tag is hidden only if the priced item is now
		// owned.
		if (UserInfoManager.instance ().getSaveItem (mPrice_ID) == true) {
			Object_Price.SetActive (false);
		}
	}

	//현재 진행되고 있는 인게임 알려주기
	private void SetSaveIngameIndex(int ingameIndex)
	{
		// A story index of -1 saves nothing.
		if(UserInfoManager.instance().getSaveStoryIndex() == -1) {
			return;
		}

		// An index at or past the end of the list is moved back by one.
		if(ingameIndex >= mIngameList.Count) {
			ingameIndex --;
		}

		Debug.LogError("선택지에서 서장 ingameIndex : " + ingameIndex);

		UserInfoManager.instance().setSaveIngameIndex(ingameIndex);
	}

	void Action_Choice_End()
	{
		AnimationUtil.PopupAlphaOut(gameObject, EndLayer, 1f);
	}

	public override void EndLayer()
	{
		base.EndLayer();

		// mTag + 1 turns the zero-based option into the 1-based number that the story rows' tag
		// field uses.
		if(Action_Choice_Next != null && mTag != -1) {
			Action_Choice_Next(mTag + 1);
		}

		Popup_Buy_Date.Action_Item_Refrash 	-= Action_Item_Refash;
		Hart_Panel.Action_Choice_End -= Action_Choice_End;
		Destroy(gameObject);
	}
}
