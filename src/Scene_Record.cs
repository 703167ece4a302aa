/*
 * Builds the episode record screen from five XML lists, one common and one per boy, loaded once
 * per scene object. Thumbnails unlock when the player owns an entry's look_id item or has seen the
 * matching ending. The clear illustration unlocks once all four happy endings are seen and stays
 * unlocked through a saved flag. Each boy's buy button shows only between his friend and couple
 * endings, and Popup_Buy_Ending's refresh event reruns this logic through SetEndungBtnUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_Record : Scene_Base {

	/// <summary>
	/// Tap guard for profile and buy taps; isActionBtn_ clears it 0.5 s later through Invoke.
	/// </summary>
	bool isActionBtn = false;

	[Header("클리어보상")]
	public GameObject 	 Btn_Clear_Ill;

	[Header("공통스토리EP")]
	public GameObject[]  Object_EP_Common; // 공통 스토리

	[Header("케릭터별 EP")]
	public GameObject[]  Object_0_EP; // 시로이성 
	public GameObject[]  Object_1_EP; // 정원사 
	public GameObject[]  Object_2_EP;
	public GameObject[]  Object_3_EP;

	[Header("케릭터별 커플앤딩 구매버튼")]
	public GameObject[]  Btn_ED_Friend;
	public GameObject[]  Btn_ED_Couple;

	public UILabel[] Label_Price;
	List<xmlItemData> mListRecord; // 공통 스토리 
	List<xmlItemData> mListRecord_Boy_0;
	List<xmlItemData> mListRecord_Boy_1;
	List<xmlItemData> mListRecord_Boy_2;
	List<xmlItemData> mListRecord_Boy_3;
	public GameObject[] Btn_ED_Buy;

	/// <summary>
	/// Boy index parsed from the tapped profile button's name.
	/// </summary>
	int mBoy_Index = -1;
	string[] mStrCouple_ID = new string[4];

	/// <summary>
	/// Reused for every replay; INGAME_TYPE is overwritten before each push.
	/// </summary>
	Dictionary<string, object>  data = new Dictionary<string,object>();

	private void OnEnable() {
		Scene_Base.Instance.showTopbar(true, string.Empty);
		Popup_Buy_Ending.Action_ED_Item_Refrash += SetEndungBtnUI;
	}

	private void OnDisable() {
		Popup_Buy_Ending.Action_ED_Item_Refrash -= SetEndungBtnUI;
	}

	// Use this for initialization
	void Start () {
		Scene_Base.Instance.PlayBgm("BGM", "ingame_room");
		// xml 리스트 넣기
		if(mListRecord == null) {

			mListRecord = new List<xmlItemData>();
			mListRecord_Boy_0 = new List<xmlItemData>();
			mListRecord_Boy_1 = new List<xmlItemData>();
			mListRecord_Boy_2 = new List<xmlItemData>();
			mListRecord_Boy_3 = new List<xmlItemData>();

			mListRecord = XmlParser.Read<xmlItemData>("Data/Xml/Record/Record_Data");
			mListRecord_Boy_0 = XmlParser.Read<xmlItemData>("Data/Xml/Record/Record_Data_Boy_0");
			mListRecord_Boy_1 = XmlParser.Read<xmlItemData>("Data/Xml/Record/Record_Data_Boy_1");
			mListRecord_Boy_2 = XmlParser.Read<xmlItemData>("Data/Xml/Record/Record_Data_Boy_2");
			mListRecord_Boy_3 = XmlParser.Read<xmlItemData>("Data/Xml/Record/Record_Data_Boy_3");
		}

		// Numbers episodes from 1, so entry 0 reads 1, and hides the lock when the item for
		// look_id is owned.
		for(int i=0;i<mListRecord.Count;i++) {
			UILabel label = Object_EP_Common[i].transform.Find("Label").GetComponent< UILabel >();
			label.text = string.Format("{0}",(i+1));
			if(UserInfoManager.instance().getSaveItem(mListRecord[i].look_id)) {
				GameObject Lock = Object_EP_Common[i].transform.Find("Lock").gameObject;
				Lock.SetActive(false);
			}
		}

		for(int i=0;i<Label_Price.Length;i++){
			// Every price label shows the same fixed ending price with thousands separators.
			Label_Price[i].text = string.Format("{0:N0}",Integers.PRICE_ENDING);
		}
			
		SetEPUISetting(mListRecord_Boy_0,Object_0_EP);
		SetEPUISetting(mListRecord_Boy_1,Object_1_EP);
		SetEPUISetting(mListRecord_Boy_2,Object_2_EP);
		SetEPUISetting(mListRecord_Boy_3,Object_3_EP);


		// Lit when all four happy endings are saved or the reward was already stored; once stored,
		// the flag alone keeps the button lit on later visits.
		if(( UserInfoManager.instance().getSaveHappyEnding(0) 
			&& UserInfoManager.instance().getSaveHappyEnding(1) 
			&& UserInfoManager.instance().getSaveHappyEnding(2) 
			&& UserInfoManager.instance().getSaveHappyEnding(3) ) || UserInfoManager.instance().getSaveRewardIllust() ) {
			if(!UserInfoManager.instance().getSaveRewardIllust()) {
				UserInfoManager.instance().setSaveRewardIllust( true );
			}
			if(UserInfoManager.instance().getSaveRewardIllust()) {
				Btn_Clear_Ill.GetComponent< UIButton >().normalSprite2D = Resources.Load<Sprite>("Images/10_Record/photo_p10_00_on");
			}
		}

		SetEDBuyBtnSetting();
			
		Debug.LogError("0 친구 : "+UserInfoManager.instance().getSaveNormalEnding(0)+"/ 커플 : "+UserInfoManager.instance().getSaveHappyEnding(0));
		Debug.LogError("1 친구 : "+UserInfoManager.instance().getSaveNormalEnding(1)+"/ 커플 : "+UserInfoManager.instance().getSaveHappyEnding(1));
		Debug.LogError("2 친구 : "+UserInfoManager.instance().getSaveNormalEnding(2)+"/ 커플 : "+UserInfoManager.instance().getSaveHappyEnding(2));
		Debug.LogError("3 친구 : "+UserInfoManager.instance().getSaveNormalEnding(3)+"/ 커플 : "+UserInfoManager.instance().getSaveHappyEnding(3));
	}

	/// <summary>
	/// Shows boy i's buy button only when his friend ending is seen and his couple ending is not.
	/// For example, friend true and couple false shows it, while both true hides it.
	/// </summary>
	private void SetEDBuyBtnSetting() {
		for(int i=0;i<Btn_ED_Buy.Length;i++){
			if(UserInfoManager.instance().getSaveNormalEnding(i)){
				if(!UserInfoManager.instance().getSaveHappyEnding(i)){
					Btn_ED_Buy[i].SetActive(true);
				}else{
					Btn_ED_Buy[i].SetActive(false);
				}
			}else{
				Btn_ED_Buy[i].SetActive(false);
			}					 
		}
	}

	/// <summary>
	/// Entries 0 to 7 unlock by owning their look_id item. Entry 8 unlocks and shows its Puzzle
	/// when the happy ending for its idx is saved, and entry 9 unlocks when the normal ending is
	/// saved. Entries past 9 are not touched.
	/// </summary>
	private void SetEPUISetting(List<xmlItemData> list, GameObject[] object_) {
		for(int i=0;i<list.Count;i++){
			if(i < 8){
				GameObject Lock = object_[i].transform.Find("Lock").gameObject;
				if(UserInfoManager.instance().getSaveItem(list[i].look_id)){
					Lock.SetActive(false);
				}
			}else{
				if(i == 8 && UserInfoManager.instance().getSaveHappyEnding(list[i].idx) ){
					// Marks the friend ending seen whenever the couple ending is, so happy implies
					// normal for the buy button and the replay checks.
					UserInfoManager.instance().setSaveNormalEnding(list[i].idx,true);
					GameObject Lock = object_[i].transform.Find("Lock").gameObject;
					Lock.SetActive(false);
					GameObject Puzzle = object_[i].transform.Find("Puzzle").gameObject;
					Puzzle.SetActive(true);
				}
				if(i == 9 && UserInfoManager.instance().getSaveNormalEnding(list[i].idx)){ // 친구 엔딩을 보면 잠금 해제
					GameObject Lock = object_[i].transform.Find("Lock").gameObject;
					Lock.SetActive(false);
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
	}

	public void onClickClearIll() {
		if(UserInfoManager.instance().getSaveRewardIllust()) {
			Ray_Singleton<PopupManager>.Instance.openPopup_Illust("0_default_and",string.Empty);
		}else{
			Ray_Singleton<PopupManager>.Instance.openPopup_Toast(Localization.Get("TOAST_LABEL_1"));
		}
	}

	public void onClickProfile(GameObject button) {
		if(isActionBtn){
			return;
		}else{
			isActionBtn = true;
			// The name must hold the boy index from character 12 to its end; a shorter name or a
			// non-numeric tail throws before the popup opens.
			mBoy_Index = int.Parse(button.name.Substring(12));
			Ray_Singleton<PopupManager>.Instance.openPopup_Profile(mBoy_Index);
			Invoke("isActionBtn_",0.5f);
		}
	}

	public void onClickEnding( GameObject button ){
		// The grandparent's name is the boy index. The replay code is that index plus one followed
		// by 10 for the friend ending or 09 for the couple ending: boy 0 gives 110 or 109, so
		// INGAME_TYPE becomes INGAME_TYPE_REPLAY@110 for the friend replay.
		int boy_Index = int.Parse(button.transform.parent.parent.name);
		string ep = string.Empty;
		if(button.name.Equals("Btn_ED_Friend")) {	
			if(UserInfoManager.instance().getSaveNormalEnding(boy_Index)){
				ep = string.Format("{0}10",(boy_Index+1)); // 친구 엔딩
				data["INGAME_TYPE"] = string.Format("{0}@{1}","INGAME_TYPE_REPLAY",ep);
				BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);   
			}else{
				Ray_Singleton<PopupManager>.Instance.openPopup_Toast(Localization.Get("TOAST_LABEL_10"));
			}
		}
		// A couple tap without a saved happy ending does nothing, whereas the friend branch shows
		// a toast.
		if(button.name.Equals("Btn_ED_Couple")) {
			if(UserInfoManager.instance().getSaveHappyEnding(boy_Index)){
				ep = string.Format("{0}09",(boy_Index+1)); // 커플 엔딩
				data["INGAME_TYPE"] = string.Format("{0}@{1}","INGAME_TYPE_REPLAY",ep);
				BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);   
			}
		}
	}

	public void onClickBuyEnding( GameObject button ) {
		if(isActionBtn) {
			return;
		}else{
			isActionBtn = true;
		}
		// The boy index comes from the great-grandparent's name, one level higher than in
		// onClickEnding.
		int boy_Index = int.Parse(button.transform.parent.parent.parent.name);
		if(UserInfoManager.instance().getSaveNormalEnding(boy_Index)) { // 친구 엔딩 보고 나서만 커플 엔딩 버튼 활성화됨
			Ray_Singleton<PopupManager>.Instance.openPopup_Buy_Ending(boy_Index,returnList(boy_Index));
		}else{
			Ray_Singleton<PopupManager>.Instance.openPopup_Toast(Localization.Get("TOAST_LABEL_12"));
		}
		Invoke("isActionBtn_",0.5f);
	}

	/// <summary>
	/// Maps 0 to 3 onto the per-boy lists; any other index yields null.
	/// </summary>
	List<xmlItemData> returnList(int idx){
		List<xmlItemData> list;
		if(idx == 0) {
			list = mListRecord_Boy_0;
		}else if(idx == 1 ){
			list = mListRecord_Boy_1;
		}else if(idx == 2 ){
			list = mListRecord_Boy_2;
		}else if(idx == 3 ){
			list = mListRecord_Boy_3;
		}else{
			list = null;
		}
		return list;
	}

	private void isActionBtn_(){
		isActionBtn = false;
	}
	// 엔딩 극장 >> 리스트 갱신
	void SetEndungBtnUI(int boy_Index){
		for(int i=0;i<4;i++){
			if(UserInfoManager.instance().getSaveHappyEnding(i)){ // 앤딩이 풀려있음
				UserInfoManager.instance().setSaveNormalEnding(i,true);
				GameObject Lock = Btn_ED_Couple[i].transform.Find("Lock").gameObject;
				Lock.SetActive(false);
				GameObject Puzzle = Btn_ED_Couple[i].transform.Find("Puzzle").gameObject;
				Puzzle.SetActive(true); // 이렇게 되는 순간 커플 앤딩 버튼이 생긴다.
			}
			if(UserInfoManager.instance().getSaveNormalEnding(i)) { // 친구 엔딩 보고 나서만 커플 엔딩 버튼 활성화됨
				GameObject Lock = Btn_ED_Friend[i].transform.Find("Lock").gameObject;
				Lock.SetActive(false);
			}
		}

		if(( UserInfoManager.instance().getSaveHappyEnding(0) 
			&& UserInfoManager.instance().getSaveHappyEnding(1) 
			&& UserInfoManager.instance().getSaveHappyEnding(2) 
			&& UserInfoManager.instance().getSaveHappyEnding(3) ) || UserInfoManager.instance().getSaveRewardIllust() ) {
			if(!UserInfoManager.instance().getSaveRewardIllust()) {
				UserInfoManager.instance().setSaveRewardIllust( true );
			}
			Btn_Clear_Ill.GetComponent< UIButton >().normalSprite2D = Resources.Load<Sprite>("Images/10_Record/photo_p10_00_on");
		}

		SetEDBuyBtnSetting();
	}
}
