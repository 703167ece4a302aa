/*
 * Runs the main menu. OnEnable applies the saved volumes and subscribes to popup, HTTP and
 * time-event callbacks, which OnDisable removes. Start requests the server time, shows the notice
 * popup, requests front and icon ads according to the saved ad-hide and ad-free flags, seeds
 * first-run inventory and reveals the menu in timed steps. Taps are routed by GameObject name, and
 * isActionBtn drops further taps until a 0.3 s Invoke clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BecomeSDK;

public class Scene_Main : Scene_Base {

	public GameObject  Btn_Sound;
	public GameObject  Btn_Coupon;
	public GameObject  Object_Top;
	public GameObject  Object_Title;

	public GameObject  Object_Btn;
	public GameObject  Btn_Record;
	public GameObject  Btn_Start;

	public Animation   Anim_Candy_1;
	public Animation   Anim_Candy_2;

	private string toDayDate = string.Empty;

	/// <summary>
	/// Tap guard shared by onClickMain and Action_Afther_NameInput; isActionBtn_ clears it when
	/// Invoke fires 0.3 s after each onClickMain call.
	/// </summary>
	bool isActionBtn = false;

	/// <summary>
	/// Static, so it outlives this scene object; Start fills it once from ClosedAdFrontDel, and
	/// later Starts pass that same delegate instance to ReqADFront.
	/// </summary>
	static BC21ADLib.Del adFrontClosed;

	/// <summary>
	/// Subscriptions made here are paired with the ones removed in OnDisable; the HTTP handler also
	/// removes itself in onHttpRequest.
	/// </summary>
	private void OnEnable() {

		Scene_Base.ISACTION_ROOM_BACKKEY = false;

		AudioController.SetCategoryVolume("BGM", UserInfoManager.instance().getSaveValueBGM());
		// SFX also takes the saved BGM value, so one stored setting drives both categories;
		// SetSound writes the same value to both.
		AudioController.SetCategoryVolume("SFX", UserInfoManager.instance().getSaveValueBGM());

		Scene_Base.Instance.showTopbar(false, string.Empty);
		WWWManager.Instance.OnHttpRequest += onHttpRequest;
		Popup_Gold_Event.ActionIconAD_Enable   	   	   += ActionIconAD_Enable;
		Popup_Move_Offerwall.Action_Enable_IconAd  	   	   += ActionIconAD_Enable;
		Ray_Singleton<TimeEventManager>.Instance.OnHasEvent	    += onTimeEvent;
		Popup_Input_Name.Action_Afther_NameInput   += Action_Afther_NameInput;
	}

	private void OnDisable() {
		WWWManager.Instance.OnHttpRequest -= onHttpRequest;
		Popup_Gold_Event.ActionIconAD_Enable     -= ActionIconAD_Enable;
		Popup_Move_Offerwall.Action_Enable_IconAd     -= ActionIconAD_Enable;
		Ray_Singleton<TimeEventManager>.Instance.OnHasEvent  -= onTimeEvent;
		Popup_Input_Name.Action_Afther_NameInput -= Action_Afther_NameInput;
	}

	IEnumerator Start() {
		BC21ADLib.Init(BC21ADLib.Domain._7DAY, BC21ADLib.Orientation.portrait, new Vector2(720, 1280),false,false);
		Scene_Base.Instance.PlayBgm("BGM", "ingame_intro");
		Ray_Singleton<TimeEventManager>.Instance.CheckEvent();
		// 서버시간에 따른 팝업젬 지급
		WWWManager.Instance.get(1, "http://server.example/GetServerTimeToDate");
		// 공지팝업
		BecomeOfferwallAds.Instance.ShowPopup ("noticepopup");
		// A front ad is requested only when the plugin initialized, the first-run defaults exist
		// and neither ad-hide nor ad-free is set. SetDefaultSetting runs further down, so on the
		// very first launch the defaults flag is still false here and no front ad is requested.
		if( SA.Common.Pattern.Singleton<PelraRaPlugin>.Instance.isInitSuccess ){ 
			if( UserInfoManager.instance().getSaveDefaultSetting() ){
				if( !UserInfoManager.instance().getSaveADHide() && !SA.Common.Pattern.Singleton<PelraRaPlugin>.Instance.getAdFree()){
					if( adFrontClosed == null ){
						adFrontClosed = ClosedAdFrontDel;
					}
					//전면배너 광고 호출
					BC21ADLib.ReqADFront( adFrontClosed, true );	
				}
			}
		}
		// Same rule as ActionIconAD_Enable: hide the icon when ad-hide or ad-free is set,
		// otherwise request it.
		if(UserInfoManager.instance().getSaveADHide() || SA.Common.Pattern.Singleton<PelraRaPlugin>.Instance.getAdFree() ) {
			BC21ADLib.HideADIcon();
		}else{
			BC21ADLib.ReqADIcon(true);
		}

		// 사운드 버튼 기본 라벨 UI
		if(UserInfoManager.instance().getSaveValueBGM() >= 1.0f){
			Btn_Sound.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Images/01_Intro_Main/btn_p1_03_on");
		}else{
			Btn_Sound.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Images/01_Intro_Main/btn_p1_03_off");
		}

		SetDefaultSetting();

		// Reveal order: top bar after 1.0 s, title one frame later, button animation after 0.3 s,
		// Record and Start after 0.5 s, candies after another 0.5 s, about 2.3 s in all.
		yield return new WaitForSeconds(1.0f);
		Object_Top.SetActive(true);
		yield return new WaitForEndOfFrame();
		Object_Title.SetActive(true);	
		yield return new WaitForSeconds(0.3f);
		Object_Btn.GetComponent<Animation>().Play("Btn_Anim");
		yield return new WaitForSeconds(0.5f);
		Btn_Record.SetActive(true);
		Btn_Start.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		Anim_Candy_1.Play("Candy_Anim_1");
		Anim_Candy_2.Play("Candy_Anim_2");
	}

	/// <summary>
	/// Adds a UIButtonScale that presses to 0.9 and retargets the TweenScale from 1 to 0.9;
	/// Btn_Record must already carry a TweenScale.
	/// </summary>
	public void removeRecordScale(){
		Btn_Record.AddComponent<UIButtonScale>();
		Btn_Record.GetComponent<UIButtonScale>().hover = Vector3.one;
		Btn_Record.GetComponent<UIButtonScale>().pressed = new Vector3(0.9f,0.9f,0.9f);
		Btn_Record.GetComponent<TweenScale>().from = Vector3.one;
		Btn_Record.GetComponent<TweenScale>().to   = new Vector3(0.9f,0.9f,0.9f);
	}

	public void removeStartScale(){
		Btn_Start.AddComponent<UIButtonScale>();
		Btn_Start.GetComponent<UIButtonScale>().hover = Vector3.one;
		Btn_Start.GetComponent<UIButtonScale>().pressed = new Vector3(0.9f,0.9f,0.9f);
		Btn_Start.GetComponent<TweenScale>().from = Vector3.one;
		Btn_Start.GetComponent<TweenScale>().to   = new Vector3(0.9f,0.9f,0.9f);
	}

	// Update is called once per frame
	void Update () {
		// With any layer open, Escape closes them all and re-applies the ad icon rule, since paths
		// such as Btn_Offerwall hide the icon before opening a popup; with none open it calls
		// ReqADEnd.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(LayerCount() != 0) {
				Scene_Base.Instance.RemoveLayerAll();
				ActionIconAD_Enable();
			}else{
				BC21ADLib.ReqADEnd();
			}
		}
	}

	/// <summary>
	/// First-run seeding, guarded by the saved defaults flag, which is set first so this runs once.
	/// It unlocks one hero item and equips a hero look, then for slots 0 to 3 unlocks item_id[i]
	/// and equips look_id[i]. Both arrays must keep four entries to match the loop.
	/// </summary>
	private void SetDefaultSetting(){
		if(!UserInfoManager.instance().getSaveDefaultSetting()){
			UserInfoManager.instance().setSaveDefaultSetting(true);
			UserInfoManager.instance().setSaveItem("11001",true);
			UserInfoManager.instance().setSaveEquipItem_Hero("item_girl1_1");
			string[] item_id = {"12001","13001","14001","15001"};
			string[] look_id = {"item_boy1_1","item_boy2_1","item_boy3_1","item_boy4_1"};
			for(int i=0;i<4;i++){
				UserInfoManager.instance().setSaveItem(item_id[i],true);
				UserInfoManager.instance().setSaveEquipItem_BOY(i,look_id[i]);
			}
		}
	}

	/// <summary>
	/// Pushes Scene_Ingame as the prologue. It runs from the name-input popup event, or directly
	/// from Btn_Start when both name parts are already saved.
	/// </summary>
	private void Action_Afther_NameInput() {
		BC21ADLib.HideADIcon();
		isActionBtn = true;
		var data = new Dictionary<string,object>();
		data.Add("INGAME_TYPE","INGAME_TYPE_PROLOGUE");
		BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", data);   
	}

	public void onClickMain(GameObject button) {
		if(isActionBtn){
			return;
		}else{
			isActionBtn = true;
		}
		if(button.name.Equals("Btn_Sound")) {
			SetSound();
		}

		if(button.name.Equals("Btn_Coupon")) { 
			Ray_Singleton<PopupManager>.Instance.openPopup_Coupon();
		}
		if(button.name.Equals("Btn_Offerwall")) { 
			BC21ADLib.HideADIcon();
			Ray_Singleton<PopupManager>.Instance.openPopup_Gold_Event(1);
		}

		if(button.name.Equals("Btn_Start")) { 
			// A saved story index of -1 leads to the prologue, first opening name input if either
			// name part is empty; any other index pushes Scene_Room_Girl.
			if(UserInfoManager.instance().getSaveStoryIndex() == -1){
				if(UserInfoManager.instance().getSaveNameFirst().Equals(string.Empty) || UserInfoManager.instance().getSaveNameSecund().Equals(string.Empty)){
					Ray_Singleton<PopupManager>.Instance.openPopup_Input_Name();
				}else{
					Action_Afther_NameInput();
				}
			}else{
				BC21ADLib.HideADIcon();
				BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_PUSH, "Scene_Room_Girl");   
			}
		}

		if(button.name.Equals("Btn_Record")) { 
			BC21ADLib.HideADIcon();
			BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_PUSH, "Scene_Record");   
		}

		// Runs after every branch, including unmatched names, so the guard reopens 0.3 s later.
		Invoke("isActionBtn_",0.3f);
	}

	private void isActionBtn_(){
		isActionBtn = false;
	}

	/// <summary>
	/// Toggles between 1 and 0. Muting stores 0 in both categories and stops all audio; unmuting
	/// stores 1 and restarts the intro music.
	/// </summary>
	private void SetSound() {
		if(UserInfoManager.instance().getSaveValueBGM() >= 1.0f) {
			Btn_Sound.GetComponent< UIButton >().normalSprite2D = Resources.Load<Sprite>("Images/01_Intro_Main/btn_p1_03_off");
			UserInfoManager.instance().setSaveValueBGM( 0.0f );
			AudioController.SetCategoryVolume("BGM", UserInfoManager.instance().getSaveValueBGM ());
			AudioController.SetCategoryVolume("SFX", UserInfoManager.instance().getSaveValueBGM ());
			AudioController.StopAll();
		}
		else {
			Btn_Sound.GetComponent< UIButton >().normalSprite2D = Resources.Load<Sprite>("Images/01_Intro_Main/btn_p1_03_on");
			UserInfoManager.instance().setSaveValueBGM(1.0f);
			AudioController.SetCategoryVolume("BGM", UserInfoManager.instance().getSaveValueBGM ());
			AudioController.SetCategoryVolume("SFX", UserInfoManager.instance().getSaveValueBGM ());
			Scene_Base.Instance.PlayBgm("BGM", "ingame_intro");
		}
	}

	/// <summary>
	/// Handles every WWWManager reply without checking id. It reads Item[0].servertime, and if that
	/// differs from the saved day check, stores it and resets the saved video count to 0. For
	/// example, saved A and server B gives count 0 and day B, and a later reply with B changes
	/// nothing.
	/// </summary>
	private void onHttpRequest(int id, WWW www) {
		// On error the handler stays subscribed until OnDisable, so a later response can still be
		// handled.
		if(www.error != null) {
			Debug.Log("[Error] " + www.error);
			return;
		}
		try{
			JSONObject serverObject = new JSONObject(www.text, -2, false, false);
			JSONObject serverObjectItem = serverObject.GetField("Item");
			// An empty Item list throws here; the catch only logs, and the handler is still
			// removed below.
			JSONObject item = serverObjectItem.list[0];
			toDayDate = item.GetField("servertime").str;

			// 팝업 젬
			int today_ = UserInfoManager.instance().getSaveDayCheckNumber();
			Debug.Log("Today PopupGem 오늘 날짜 : "+toDayDate + " 저장된 날짜 : "+UserInfoManager.instance().getSaveDayCheck() + " // int today_ : "+today_);
			if(UserInfoManager.instance().getSaveDayCheck().Equals(toDayDate) == false) {
				UserInfoManager.instance().setSaveDayCheck( toDayDate );
				UserInfoManager.instance().setSaveVideoCnt( 0 );
			}
		}catch(System.Exception e){
			Debug.Log(e.Message);
		}
		WWWManager.Instance.OnHttpRequest -= onHttpRequest;
	}
		
	/// <summary>
	/// Invoked by the gold-event and offerwall popup events and after Escape closes layers, so the
	/// icon follows the current ad-hide and ad-free flags.
	/// </summary>
	private void ActionIconAD_Enable(){
		if(UserInfoManager.instance().getSaveADHide() || SA.Common.Pattern.Singleton<PelraRaPlugin>.Instance.getAdFree()) {
			BC21ADLib.HideADIcon();
		}else{
			BC21ADLib.ReqADIcon(true);
		}
	}

	/// <summary>
	/// Each component with index 10001 is granted separately: it records the event for the coupon
	/// user ID, adds compCnt gems, refreshes the shared UI and shows a popup with that count. Other
	/// indices are skipped.
	/// </summary>
	public void onTimeEvent( DataServerEvent Event ){
		for( int i = 0 ; i < Event.compList.Length ; i ++ ){
			int compIdx = Event.compList[i].compIdx;
			if(compIdx == 10001) { // 젬 보상
				int pCount = Event.compList[i].compCnt;
				string gUserID = Ray_Singleton<CouponID>.Instance.UserID;
				UserInfoManager.instance().setSaveTimeEvent(gUserID);
				UserInfoManager.instance().setAddGem(Event.compList[i].compCnt);
				Scene_Base.refresh();
				Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_GOLD","",pCount.ToString()); // 아이템 획득해네요.
			}
		}
	}

	static void ClosedAdFrontDel(){
		// 여기는 무조건 닫음 
		bool _isSuccess = true;   	
		if(_isSuccess){
		}
	}

	/// <summary>
	/// Test shortcuts that push scenes by button name, without the tap guard or hiding the ad icon.
	/// </summary>
	public void onClickTest( GameObject button ){
		if(button.name.Equals("Btn_Test")) { 
			Ray_Singleton<PopupManager>.Instance.openPopup_Test();
		}

		if(button.name.Equals("Btn_Robby")) { 
			BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_PUSH, "Scene_Room_Girl");   
		}

		if(button.name.Equals("Btn_Ingame")) { 
			BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame");  
		}

		if(button.name.Equals("Btn_DateSelect")) { 
			BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_PUSH, "Scene_Date");   
		}

		if(button.name.Equals("Btn_SumSelect")) { 
			BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_PUSH, "Scene_Sum");   
		}

		if(button.name.Equals("Btn_Record")) { 
			BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_PUSH, "Scene_Record"); 
		}
	}
}
