/*
 * Keeps the player's progress and settings as named keys in SecurityPlayerPrefs, behind one shared
 * instance created on first use. Each value has a set/get pair that writes or reads one key. When
 * nothing was saved, a getter returns a fixed default: 0, false, an empty string, -1, 1f or the
 * asset bundle constant. Some keys are built from arguments such as a story index, an item id or a
 * character index, so one method pair covers many stored slots. Only a few setters change the
 * value on the way in: subtracting gems floors at zero, and the affection choice and sum totals
 * are capped per character.
 */
using UnityEngine;


/// <summary>
/// Has no instance fields, only the static instance, so every call goes straight to storage and any
/// two instances would see the same values.
/// </summary>
public class UserInfoManager
{
    /// <summary>
    /// Set by the first call to instance(); it is public, so other code can also read or replace
    /// it.
    /// </summary>
    public static UserInfoManager _instance;
	public const string SAVE_ITEM_NEW = "save_item_new";
	public const string SAVE_ITEM_MENU_NEW = "save_item_menu_new";
	/// <summary>
	/// Also the storage key read and written by setSaveTestHappy and getSaveTestHappy.
	/// </summary>
	public const string SAVE_TEST_HAPPY = "SAVE_TEST_HAPPY";

	// 인스턴스를 가져온다.
	public static UserInfoManager instance(){
		// The first call creates the object; every later call returns that same object.
		if(_instance == null){
			_instance = new UserInfoManager();
		}
		return _instance;
	}

	public void setSaveLoginCheck(string type){
		SecurityPlayerPrefs.SetString("login_check", type);
	}
	public string getSaveLoginCheck(){
		// Returns an empty string if no login type was ever saved.
		return SecurityPlayerPrefs.GetString("login_check", string.Empty);
	}

	//골드 계산
	public void setAddGem(int gold){
		// Reads the current total, or 0 if none is saved, and writes back the sum with no cap or
		// floor, so a negative argument lowers the total: 10 plus 5 stores 15.
		int a_gold = SecurityPlayerPrefs.GetInt("gem", 0);
		int n_gold = a_gold + gold;
		SecurityPlayerPrefs.SetInt("gem", n_gold);
	}
	public void setMinusGem(int minusGold){
		int a_gold = SecurityPlayerPrefs.GetInt("gem", 0);
		int n_gold = a_gold - minusGold;
		// Floors at zero: with 30 stored, setMinusGem(50) gives -20 and 0 is written; a result of
		// exactly zero takes the same branch.
		if(n_gold <= 0){
			SecurityPlayerPrefs.SetInt("gem", 0);
		}else{
			SecurityPlayerPrefs.SetInt("gem", n_gold);
		}
	}
	public int getGem(){
		return SecurityPlayerPrefs.GetInt("gem", 0);
	}

	public void setSaveDownload(bool flag){
		SecurityPlayerPrefs.SetBool("download", flag);
	}
	public bool getSaveDownload(){
		return SecurityPlayerPrefs.GetBool("download", false);
	}

	// 기본 설정 값 ( 마스터, 이펙트, 보이스 볼륨 100%, 별종류 기본, 모션 적용 )
	public void setSaveDefaultSetting(bool flag){
		SecurityPlayerPrefs.SetBool("Default_Setting", flag);
	}
	public bool getSaveDefaultSetting(){
		return SecurityPlayerPrefs.GetBool("Default_Setting", false);
	}

	public void setSaveAssetbundleVersion(int version){
		SecurityPlayerPrefs.SetInt("assetbundle_version", version);
	}
	public int getSaveAssetbundleVersion(){
		// Defaults to ASSETBUNDLE_VERSION, not 0, when no version was ever saved.
		return SecurityPlayerPrefs.GetInt("assetbundle_version", Integers.ASSETBUNDLE_VERSION);
	}

	public void setSaveEvent(string event_id, bool flag){
		// The key is "event_" followed by the id, so id "7" gives "event_7"; getSaveEvent builds
		// the same string, and an event never set reads false.
		SecurityPlayerPrefs.SetBool("event_"+event_id, flag);
	}
	public bool getSaveEvent(string event_id){
		return SecurityPlayerPrefs.GetBool("event_"+event_id, false);
	}

	public void setSaveEvent_INSTA(string event_id, bool flag){
		// A separate key family with no underscore before the id: id "7" gives "event_insta7",
		// which is a different slot from "event_7" used by setSaveEvent.
		SecurityPlayerPrefs.SetBool("event_insta"+event_id, flag);
	}
	public bool getSaveEvent_INSTA(string event_id){
		return SecurityPlayerPrefs.GetBool("event_insta"+event_id, false);
	}

	public void setSaveNameFirst(string firstName){
		SecurityPlayerPrefs.SetString("name_fir", firstName);
	}
	public string getSaveNameFirst(){
		return SecurityPlayerPrefs.GetString("name_fir", string.Empty);
	}
	public void setSaveNameSecund(string sectName){
		SecurityPlayerPrefs.SetString("name_sec", sectName);
	}
	public string getSaveNameSecund(){
		return SecurityPlayerPrefs.GetString("name_sec", string.Empty);
	}
	public string getSaveUserFullName(){
		// Reads through the shared instance rather than this object; since the class keeps no
		// instance state, the values are the same either way.
		string first_name = instance().getSaveNameFirst();
		string secund_name = instance().getSaveNameSecund();

		// Joins the two parts with no separator, so "A" and "B" give "AB"; if neither part was
		// saved, the result is an empty string.
		return string.Format("{0}{1}", first_name, secund_name);
	}

	//쿠폰
	public void setSaveCoupon(bool flag){
		SecurityPlayerPrefs.SetBool("coupon", flag);
	}
	public bool getSaveCoupon(){
		return SecurityPlayerPrefs.GetBool("coupon", false);
	}

	// 일정기간 이벤트 ( 재분양하러 첫화면에 영웅의 이름 반복 변경 )
	public void setSaveTimeEvent(string userID){
		// Stores a user id string under "BecomeUserID"; the getter returns an empty string if
		// nothing was saved.
		SecurityPlayerPrefs.SetString("BecomeUserID", userID);
	}
	public string getSaveTimeEvent(){
		return SecurityPlayerPrefs.GetString("BecomeUserID", string.Empty);
	}

	// 추천 앱 확인
	public void setSaveADHide(bool flag){
		SecurityPlayerPrefs.SetBool("ad_hide", flag);
	}
	public bool getSaveADHide(){
		return SecurityPlayerPrefs.GetBool("ad_hide", false);
	}

	// 인게임 배경음 저장
	public void setSaveIngameBGM(string bgm = ""){
		// The default argument means a call with no value stores an empty string, which the getter
		// cannot tell apart from never having saved.
		SecurityPlayerPrefs.SetString("save_ingame_bgm", bgm);
	}
	public string getSaveIngameBGM(){
		return SecurityPlayerPrefs.GetString("save_ingame_bgm", string.Empty);
	}

	// 인게임 스토리 xml
	public void setSaveXmlPath(string path){
		SecurityPlayerPrefs.SetString("save_ingame_xml_path", path);
	}
	public string getSaveXmlPath(){
		return SecurityPlayerPrefs.GetString("save_ingame_xml_path", string.Empty);
	}

	// 인게임 배경
	public void setSaveIngameBackground(string bg){
		SecurityPlayerPrefs.SetString("save_ingame_background", bg);
	}
	public string getSaveIngameBackground(){
		return SecurityPlayerPrefs.GetString("save_ingame_background", string.Empty);
	}

	// 인게임 배경음 value 값 저장
	public void setSaveValueBGM(float value){
		SecurityPlayerPrefs.SetFloat("save_bgm_value", value);
	}
	public float getSaveValueBGM(){
		// Defaults to 1f when never saved, unlike the other numeric getters here, which default to
		// 0, -1 or a constant.
		return SecurityPlayerPrefs.GetFloat("save_bgm_value", 1f);
	}

	// 호감도 아이템
	public void setSaveLovePoint_Item(string type, int ch_index, int point){
		// type
		// choice_love_1, choice_love_2, choice_love_3, action_love_1, action_love_2, action_love_3 ,fix_love_1
		// ch_index
		// -1 : 히어로캐주얼, -2 : 히어로까르냥
		SecurityPlayerPrefs.SetInt(""+type+ch_index, point);
	}
	/// <summary>
	/// The key is type followed directly by the index, matching the setter: "choice_love_1" with
	/// index -1 gives "choice_love_1-1". An unsaved pair reads 0.
	/// </summary>
	public int getSaveLovePoint_Item(string type, int ch_index){
		// ch_0 : 백은발, ch_1 : 붉은, ch_2 : 푸른, ch_3 : 흑발/캐주얼, ch_5 : 흑발/까르냥
		return SecurityPlayerPrefs.GetInt(""+type+ch_index, 0);
	}

	// 호감도 누적 선택지
	public void setSaveLovePoint_Choice(int ch_index, int love){
		// Caps love at Integers.LOVE_MAX_POINT[ch_index]; with a cap of 100, 130 is stored as 100
		// and 80 is stored unchanged. ch_index must be a valid index into that array, or the
		// access throws before anything is saved. No lower bound is applied.
		if(love >= Integers.LOVE_MAX_POINT[ch_index]){
			love = Integers.LOVE_MAX_POINT[ch_index];
		}
		SecurityPlayerPrefs.SetInt("save_love_point_" + ch_index, love);
	}
	public int getSaveLovePoint_Choice(int ch_index){
		return SecurityPlayerPrefs.GetInt("save_love_point_" + ch_index, 0);
	}

	// 호감도 요약정리 ( 선택지 + 단편스토리 )
	public void setSaveLovePoint_Sum(int ch_index, int love){
		// Caps the same way against LOVE_MAX_SUM under its own key family; index 2 writes
		// "save_love_sum_point_2".
		if(love >= Integers.LOVE_MAX_SUM[ch_index]){
			love = Integers.LOVE_MAX_SUM[ch_index];
		}
		SecurityPlayerPrefs.SetInt("save_love_sum_point_" + ch_index, love);
	}
	public int getSaveLovePoint_Sum(int ch_index){
		return SecurityPlayerPrefs.GetInt("save_love_sum_point_" + ch_index, 0);
	}

	// 무료 스토리 갯수 저장
	public void setSaveStoryIndex(int story_index){
		SecurityPlayerPrefs.SetInt("save_story_index", story_index);
	}
	public int getSaveStoryIndex(){
		// Returns -1, not 0, when nothing is saved, so callers can tell an unsaved value from a
		// saved 0.
		return SecurityPlayerPrefs.GetInt("save_story_index", -1);
	}


	// 함께하는 시간
	public void setSaveDate_Boy_Index(int ch_index){
		SecurityPlayerPrefs.SetInt("save_ch_date_index", ch_index);
	}
	public int getSaveDate_Boy_Index(){
		// Also defaults to -1 when no index was saved.
		return SecurityPlayerPrefs.GetInt("save_ch_date_index", -1);
	}

	// 서머퀘스트
	public void setSaveSum_Quter(bool flag){
		SecurityPlayerPrefs.SetBool("save_sum_quter", flag);
	}
	public bool getSaveSum_Quter(){
		return SecurityPlayerPrefs.GetBool("save_sum_quter", false);
	}
	// 서머
	public void setSaveSum_Boy(int ch_index){
		SecurityPlayerPrefs.SetInt("save_sum_ch", ch_index);
	}
	public int getSaveSum_Boy(){
		// Also defaults to -1 when no index was saved.
		return SecurityPlayerPrefs.GetInt("save_sum_ch", -1);
	}

	// 어드벤처
	// 선택지 저장
	public void setSaveChoice(int story_index, int choice_cnt, bool flag){
		// The key holds both numbers with an underscore between them: story 3, choice 2 gives
		// "save_choice_3_2", and the separator keeps story 1, choice 12 apart from story 11,
		// choice 2.
		SecurityPlayerPrefs.SetBool("save_choice_"+story_index+"_"+choice_cnt, flag);
	}
	public bool getSaveChoice(int story_index, int choice_cnt){
		return SecurityPlayerPrefs.GetBool("save_choice_"+story_index+"_"+choice_cnt, false);
	}
	
	// 아이템
	public void setSaveItem(string id, bool flag){
		// The key is "save_item_" plus the id; an item never set reads false.
		SecurityPlayerPrefs.SetBool("save_item_" + id, flag);
	}
	public bool getSaveItem(string id){
		return SecurityPlayerPrefs.GetBool("save_item_" + id, false);
	}

	// 코디 장착
	// 히어로
	public void setSaveEquipItem_Hero(string img){
		// The hero slot has a single key with no index, separate from the per-character keys
		// below.
		SecurityPlayerPrefs.SetString("save_equip_item", img);
	}
	public string getSaveEquipItem_Hero(){
		return SecurityPlayerPrefs.GetString("save_equip_item", string.Empty);
	}
	// 보이
	public void setSaveEquipItem_BOY(int ch, string img){
		// One slot per character: ch 2 writes "save_equip_item_2".
		SecurityPlayerPrefs.SetString("save_equip_item_" + ch, img);
	}
	public string getSaveEquipItem_BOY(int ch){
		return SecurityPlayerPrefs.GetString("save_equip_item_" + ch, string.Empty);
	}

	// 히어로해피엔딩
	public void setSaveHappyEnding(int ch_index, bool flag){
		// ch_index
		// -1 : 히어로캐주얼, -2 : 히어로까르냥
		SecurityPlayerPrefs.SetBool(Strings.SAVE_ENDING_HAPPY+"_"+ch_index, flag);
	}
	/// <summary>
	/// The key is Strings.SAVE_ENDING_HAPPY, then an underscore, then the index, so index -1 gives
	/// a key ending in "_-1"; the setter builds the same string.
	/// </summary>
	public bool getSaveHappyEnding(int ch_index){
		// ch_0 : 백은발, ch_1 : 붉은, ch_2 : 푸른, ch_3 : 흑발/캐주얼, ch_5 : 흑발/까르냥
		return SecurityPlayerPrefs.GetBool(Strings.SAVE_ENDING_HAPPY+"_"+ch_index, false);
	}
	// 노멀
	public void setSaveNormalEnding(int ch_type, bool flag){
		// ch_type
		// 0 : 백은발, 1 : 붉은, 2 : 푸른, 3 : 흑발/캐주얼, 4 : 흑발/까르냥, 5 : 앨리스, 6 : 길드원, 7 : 라이더, 8 : 샐러맨더맨, 9 : 홍교주
		SecurityPlayerPrefs.SetBool(Strings.SAVE_ENDING_NOMAL+"_"+ch_type, flag);
	}
	/// <summary>
	/// Same key shape as the happy ending, but with the Strings.SAVE_ENDING_NOMAL prefix.
	/// </summary>
	public bool getSaveNormalEnding(int ch_type){
		// ch_? : -2~9
		return SecurityPlayerPrefs.GetBool(Strings.SAVE_ENDING_NOMAL+"_"+ch_type, false);
	}

	// 리뷰 여부
	public void setSaveReview(bool flag){
		SecurityPlayerPrefs.SetBool("review", flag);
	}
	public bool getSaveReview(){
		return SecurityPlayerPrefs.GetBool("review", false);
	}

	// 출석체크
	public void setSaveDayCheck(string day){
		SecurityPlayerPrefs.SetString("day_check", day);
	}
	public string getSaveDayCheck(){
		return SecurityPlayerPrefs.GetString("day_check", string.Empty);
	}
	/// <summary>
	/// The day string and this counter are kept under separate keys; nothing here updates one when
	/// the other changes.
	/// </summary>
	public void setSaveDayCheckNumber(int day){
		SecurityPlayerPrefs.SetInt("day_check_number", day);
	}
	public int getSaveDayCheckNumber(){
		return SecurityPlayerPrefs.GetInt("day_check_number", 0);
	}

	// 매일보상형 광고
	public void setSaveVideoCnt(int cnt){
		// The key comes from a Strings constant; the count reads 0 when never saved.
		SecurityPlayerPrefs.SetInt(Strings.SAVE_VIDEO_DAY_CNT, cnt);
	}
	public int getSaveVideoCnt(){
		return SecurityPlayerPrefs.GetInt(Strings.SAVE_VIDEO_DAY_CNT, 0);
	}

	// 스토리 스킵 여부
	public void setSaveSkip(bool flag){
		SecurityPlayerPrefs.SetBool("skip_", flag);
	}
	public bool getSaveSkip(){
		return SecurityPlayerPrefs.GetBool("skip_", false);
	}
	public void setSaveTestSkip(bool flag){
		// Kept apart from the "skip_" flag above, so the two flags can differ.
		SecurityPlayerPrefs.SetBool(Strings.SAVE_TEST_SKIP, flag);
	}
	public bool getSaveTestSkip(){
		return SecurityPlayerPrefs.GetBool(Strings.SAVE_TEST_SKIP, false);
	}

	// 인게임 플레이중인 게임
	public void setSavePlayGame(string play_game = ""){
		// Called with no argument, this stores an empty string, which reads back the same as never
		// having saved.
		SecurityPlayerPrefs.SetString("save_play_game", play_game);
	}
	public string getSavePlayGame(){
		return SecurityPlayerPrefs.GetString("save_play_game", string.Empty);
	}

	// 히어로스토리 부스터
	public void setSaveIngameIndex(int ingame_index){
		SecurityPlayerPrefs.SetInt("ingame_index", ingame_index);
	}
	public int getSaveIngameIndex(){
		// Defaults to 0 when no index is saved, unlike the -1 default of the story index.
		return SecurityPlayerPrefs.GetInt("ingame_index", 0);
	}

	// 프롤로그 시청
	public void setSavePROLOGUE(bool flag){
		SecurityPlayerPrefs.SetBool("prologue", flag);
	}
	public bool getSavePROLOGUE(){
		return SecurityPlayerPrefs.GetBool("prologue", false);
	}

	// 오늘 패키지 이미지 확인
	public void setSavePackageTodayCheck(bool flag){
		SecurityPlayerPrefs.SetBool("save_package_today", flag);
	}
	public bool getSavePackageTodayCheck(){
		return SecurityPlayerPrefs.GetBool("save_package_today", false);
	}

	// 보너스스토리 개방조건 확인
	public void setSaveBonusStory(bool flag){
		SecurityPlayerPrefs.SetBool("buonus_story", flag);
	}
	public bool getSaveBonusStory(){
		return SecurityPlayerPrefs.GetBool("buonus_story", false);
	}

	// 보상형 광고 감사 기념 일러스트
	public void setSaveRewardIllust(bool flag){
		SecurityPlayerPrefs.SetBool("SAVE_REWARD_ILLUST", flag);
	}
	public bool getSaveRewardIllust(){
		return SecurityPlayerPrefs.GetBool("SAVE_REWARD_ILLUST", false);
	}

	// 해피 엔딩 테스트
	public void setSaveTestHappy(bool flag){
		SecurityPlayerPrefs.SetBool(SAVE_TEST_HAPPY, flag);
	}
	public bool getSaveTestHappy(){
		return SecurityPlayerPrefs.GetBool(SAVE_TEST_HAPPY, false);
	}




	// 카카오톡 공통데이트 포인트
	public void setSaveLovePoint_DateCommon(int ch_index, int point){
		// Stored as given, with no cap, unlike the choice and sum totals.
		SecurityPlayerPrefs.SetInt("save_love_point_date_common_"+ch_index, point);
	}
	public int getSaveLovePoint_DateCommon(int ch_index){
		return SecurityPlayerPrefs.GetInt("save_love_point_date_common_"+ch_index, 0);
	}
}
