/*
 * Drives the main menu through the headless host. Each test reaches Scene_Main from a clean save
 * with ToMainMenu, presses buttons and keys by name through Do, then checks several things: the
 * save held by UserInfoManager, the ad requests recorded by BC21ADLib, the audio state, and the
 * active scene or popups. Revisit and Pop come back to the menu so that its arrival logic runs
 * again. Server calls a hook on the test server to change the date it reports. Dispose resets that
 * server before the shared teardown, so a date set by one test does not reach the next.
 */
using System;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

/// <summary>The main menu (Scene_Main) as the start reaches it from a clean save, and what it calls.</summary>
public class MainMenuTests : GameTest
{
	/// <summary>
	/// Calls instance() on every access rather than keeping the result in a field.
	/// </summary>
	static UserInfoManager User { get { return UserInfoManager.instance(); } }

	/// <summary>A hook of the servers stand-in (/stub/date, /stub/reset).</summary>
	static void Server(string pathAndQuery)
	{
		// Blocks on the request so the server has applied the change before the next step runs.
		// The body is discarded, and a failing status throws from GetStringAsync and fails the
		// test.
		using (var http = new HttpClient())
			http.GetStringAsync("http://" + Host.ServerAddress + pathAndQuery).GetAwaiter().GetResult();
	}

	/// <summary>Leaves the main menu for the record and comes back with the back key: a new visit.</summary>
	static void Revisit()
	{
		Do("Scene_Main.onClickMain Btn_Record");
		Assert.Equal("Scene_Record", Scene);
		// Cleared after leaving and before coming back, so afterwards the list holds only what the
		// menu requested on this new arrival. The first test compares that list exactly.
		BC21ADLib.Requests.Clear();
		Do("key Escape");
		// Three seconds of host time let the back transition finish before the scene name is read.
		Host.Run(3f);
		Assert.Equal("Scene_Main", Scene);
	}

	/// <summary>
	/// First active component of T, or null when none is active; the cast passes null through.
	/// </summary>
	static T Active<T>() where T : Component { return (T)Host.ActiveComponents(typeof(T)).FirstOrDefault(); }

	/// <summary>Back to the main menu as the top bar's back button does.</summary>
	static void Pop()
	{
		// Pops the scene stack directly instead of pressing a button, so it returns from any
		// pushed scene, Scene_Ingame included.
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP);
		Host.Run(3f);
		Assert.Equal("Scene_Main", Scene);
	}

	/// <summary>
	/// Only valid while a Scene_Main is active, since Active returns null otherwise.
	/// </summary>
	static string SoundSprite { get { return Active<Scene_Main>().Btn_Sound.GetComponent<UI2DSprite>().sprite2D.name; } }

	public override void Dispose()
	{
		// Puts the server's date back before the base teardown runs.
		Server("/stub/reset");
		base.Dispose();
	}

	[Fact]
	public void ArrivalSavesTheServerDateGivesTheStarterOutfitsOnceAndAsksForAds()
	{
		// Set before ToMainMenu because the menu reads the server date on arrival and writes it to
		// the save's day check.
		Server("/stub/date?value=2030-05-06");
		ToMainMenu();
		Assert.Equal("2030-05-06", User.getSaveDayCheck());
		// The first arrival grants five starter outfits. The hero wears the first girl outfit, and
		// each boy index 0 to 3 wears his first one; for example, b = 2 expects item_boy3_1.
		foreach (string item in new[] { "11001", "12001", "13001", "14001", "15001" })
			Assert.True(User.getSaveItem(item), item);
		Assert.Equal("item_girl1_1", User.getSaveEquipItem_Hero());
		for (int b = 0; b < 4; b++)
			Assert.Equal("item_boy" + (b + 1) + "_1", User.getSaveEquipItem_BOY(b));
		// The on sprite shows because the fresh save's music volume is not zero.
		Assert.Equal("Images/01_Intro_Main/btn_p1_03_on", SoundSprite);
		// 첫 실행: 기본 설정 전이라 전면 광고는 없다
		Assert.Contains("ReqADIcon True", BC21ADLib.Requests);
		Assert.DoesNotContain("ReqADFront", BC21ADLib.Requests);

		// 두 번째 방문: 입은 옷을 바꿔도 기본 옷을 다시 입히지 않고, 전면 광고를 묻는다
		User.setSaveEquipItem_Hero("item_girl1_2");
		Revisit();
		Assert.Equal("item_girl1_2", User.getSaveEquipItem_Hero());
		// The order is exact on a later visit: the ad library is initialised, then the front ad is
		// requested, then the icon ad.
		Assert.Equal(new[] { "Init _7DAY portrait", "ReqADFront", "ReqADIcon True" }, BC21ADLib.Requests);

		// 광고 제거, 소리 끔
		User.setSaveADHide(true);
		User.setSaveValueBGM(0f);
		Revisit();
		// With ads hidden, the visit only initialises and hides the icon ad. A music volume of 0
		// also sets the SFX category to 0 and switches the button to its off sprite.
		Assert.Equal(new[] { "Init _7DAY portrait", "HideADIcon" }, BC21ADLib.Requests);
		Assert.Equal("Images/01_Intro_Main/btn_p1_03_off", SoundSprite);
		Assert.Equal(0f, AudioController.CategoryVolumes["SFX"]);
	}

	[Fact]
	public void ANewServerDateResetsTheDailyVideoCountAndTheSameDateKeepsIt()
	{
		ToMainMenu();
		string today = User.getSaveDayCheck();
		// Without a date hook the day check is the local date in yyyy-MM-dd form.
		Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), today);
		User.setSaveVideoCnt(3);
		Revisit();
		// Same date on the revisit, so the daily video count of 3 survives.
		Assert.Equal(3, User.getSaveVideoCnt());

		Server("/stub/date?value=2031-01-02");
		Revisit();
		// A different date overwrites the day check and zeroes the count.
		Assert.Equal("2031-01-02", User.getSaveDayCheck());
		Assert.Equal(0, User.getSaveVideoCnt());
	}

	[Fact]
	public void TheTimeEventPaysItsGemsOnTheFirstArrivalAndOncePerUser()
	{
		ToMainMenu();
		Assert.Equal(10, User.getGem());
		// The event pays 10 gems on the first arrival and stores the coupon user id as the one who
		// received them; the got-item popup shows the amount.
		Assert.Equal(Ray_Singleton<CouponID>.Instance.UserID, User.getSaveTimeEvent());
		Popup_Get_Item popup = Active<Popup_Get_Item>();
		Assert.NotNull(popup);
		Assert.Equal("10 큐빅", popup.Label_Item_Name.text);

		Revisit();
		// Same user id on the revisit: the balance stays 10 and no popup opens.
		Assert.Equal(10, User.getGem());
		Assert.Null(Active<Popup_Get_Item>());

		// 다른 유저(쿠폰 유저 아이디)는 다시 받는다
		PlayerPrefs.SetString("BecomeUserID", "another-user");
		Revisit();
		// After BecomeUserID changes, the stored receiver no longer matches, so the event pays
		// again: 10 + 10 = 20.
		Assert.Equal(20, User.getGem());
		Assert.Equal("another-user", User.getSaveTimeEvent());
	}

	[Fact]
	public void TheSoundButtonSwitchesTheSavedVolumeBothCategoriesAndTheMusic()
	{
		ToMainMenu();
		Assert.Equal("ingame_intro", AudioController.CurrentMusic);
		// One tap saves 0, sets both the BGM and SFX categories to 0, stops the music and shows
		// the off sprite.
		Do("Scene_Main.onClickMain Btn_Sound");
		Assert.Equal(0f, User.getSaveValueBGM());
		Assert.Equal(0f, AudioController.CategoryVolumes["BGM"]);
		Assert.Equal(0f, AudioController.CategoryVolumes["SFX"]);
		Assert.Null(AudioController.CurrentMusic);
		Assert.Equal("Images/01_Intro_Main/btn_p1_03_off", SoundSprite);

		Do("Scene_Main.onClickMain Btn_Sound");
		// The second tap restores everything to 1 and resumes ingame_intro.
		Assert.Equal(1f, User.getSaveValueBGM());
		Assert.Equal(1f, AudioController.CategoryVolumes["BGM"]);
		Assert.Equal(1f, AudioController.CategoryVolumes["SFX"]);
		Assert.Equal("ingame_intro", AudioController.CurrentMusic);
		Assert.Equal("Images/01_Intro_Main/btn_p1_03_on", SoundSprite);
	}

	[Fact]
	public void StartAsksForBothNamesThenPlaysThePrologue()
	{
		ToMainMenu();
		Do("Scene_Main.onClickMain Btn_Start");
		Assert.NotNull(Active<Popup_Input_Name>());
		Do("Popup_Input_Name.onClickYesNo Btn_Yes");
		Do("Popup_Input_Name.First_Name 성");
		Do("Popup_Input_Name.Snd_Name 이름");
		Do("Popup_Input_Name.onClickYesNo Btn_Yes");
		Do("Popup_Input_Name.First_Name 김 하");
		// A second name of only a space is stripped to empty. Yes therefore keeps the popup open
		// on the main menu, while the first name is already saved as 김하 with its space removed.
		Do("Popup_Input_Name.Snd_Name  ");
		Do("Popup_Input_Name.onClickYesNo Btn_Yes");
		Assert.Equal("Scene_Main", Scene);
		Assert.NotNull(Active<Popup_Input_Name>());
		Assert.Equal("김하", User.getSaveNameFirst());

		Do("Popup_Input_Name.Snd_Name 민 지");
		// With a non-empty second name, Yes saves it without spaces and starts the prologue, which
		// also hides the icon ad.
		Do("Popup_Input_Name.onClickYesNo Btn_Yes");
		Assert.Equal("민지", User.getSaveNameSecund());
		Assert.Equal("Scene_Ingame", Scene);
		Assert.Contains("INGAME_TYPE : INGAME_TYPE_PROLOGUE // mData_Type : INGAME_TYPE_PROLOGUE", Host.Log);
		Assert.Contains("HideADIcon", BC21ADLib.Requests);
	}

	[Fact]
	public void NameInputDropsLineBreaksAndSpaces()
	{
		ToMainMenu();
		Do("Scene_Main.onClickMain Btn_Start");
		Popup_Input_Name popup = Active<Popup_Input_Name>();
		// Calls the setters directly. Both the save and the shown fields receive the text without
		// spaces or line breaks; for example, " 김\n하 " becomes 김하.
		popup.First_Name(" 김\n하 ");
		popup.Snd_Name("민\n 지\n");
		Assert.Equal("김하", User.getSaveNameFirst());
		Assert.Equal("민지", User.getSaveNameSecund());
		Assert.Equal("김하", popup.Input_Fir_Name.value);
		Assert.Equal("민지", popup.Label_Sec_Name.text);
	}

	[Fact]
	public void StartWithNamesGoesToThePrologueAndWithAStoryToTheRoom()
	{
		ToMainMenu();
		User.setSaveNameFirst("김");
		User.setSaveNameSecund("하");
		Do("Scene_Main.onClickMain Btn_Start");
		// With both names saved, Start skips the name popup. The fresh story index is -1, so the
		// prologue plays.
		Assert.Null(Active<Popup_Input_Name>());
		Assert.Equal("Scene_Ingame", Scene);
		Assert.Contains("INGAME_TYPE : INGAME_TYPE_PROLOGUE // mData_Type : INGAME_TYPE_PROLOGUE", Host.Log);
		Pop();

		// After Pop, a story index of 0 sends Start to the girl's room instead of the prologue.
		User.setSaveStoryIndex(0);
		Do("Scene_Main.onClickMain Btn_Start");
		Assert.Equal("Scene_Room_Girl", Scene);
	}

	[Fact]
	public void ASecondTapWithinThreeTenthsOfASecondIsIgnored()
	{
		ToMainMenu();
		Scene_Main main = Active<Scene_Main>();
		main.onClickMain(main.Btn_Sound);
		// 0.25 s is inside the 0.3 s window, so this second tap is ignored and the volume stays 0.
		Host.Run(0.25f);
		main.onClickMain(main.Btn_Sound);
		Assert.Equal(0f, User.getSaveValueBGM());
		// 0.25 + 0.1 = 0.35 s since the accepted tap, so the third tap switches the volume back to
		// 1.
		Host.Run(0.1f);
		main.onClickMain(main.Btn_Sound);
		Assert.Equal(1f, User.getSaveValueBGM());
	}

	[Fact]
	public void RecordCouponAndOfferwallButtonsOpenTheirSceneAndPopups()
	{
		ToMainMenu();
		Do("Scene_Main.onClickMain Btn_Coupon");
		Assert.NotNull(Active<Popup_Coupon>());
		// Cleared so that index 0 is the first request made by the offerwall button, which hides
		// the icon ad.
		BC21ADLib.Requests.Clear();
		Do("Scene_Main.onClickMain Btn_Offerwall");
		Assert.NotNull(Active<Popup_Gold_Event>());
		Assert.Equal("HideADIcon", BC21ADLib.Requests[0]);
		Do("Scene_Main.onClickMain Btn_Record");
		Assert.Equal("Scene_Record", Scene);
	}

	[Fact]
	public void BackClosesAnOpenPopupAndBringsTheIconAdBackOrElseAsksForTheExitAd()
	{
		ToMainMenu();
		Assert.NotNull(Active<Popup_Get_Item>());
		BC21ADLib.Requests.Clear();
		Do("key Escape");
		// On arrival the time event popup is open. The first Escape closes it and asks for the
		// icon ad again.
		Assert.Null(Active<Popup_Get_Item>());
		Assert.Equal(new[] { "ReqADIcon True" }, BC21ADLib.Requests);

		Do("key Escape");
		// With nothing open, Escape requests the exit ad, and the scene stays on the menu.
		Assert.Equal(new[] { "ReqADIcon True", "ReqADEnd" }, BC21ADLib.Requests);
		Assert.Equal("Scene_Main", Scene);
	}

	[Fact]
	public void TheTestButtonsOfTheMainMenuAndTheTestPopupOpenWhatTheyName()
	{
		ToMainMenu();
		// Each pair is a test button and the scene it pushes; Pop returns to the menu before the
		// next pair.
		var scenes = new[] { ("Btn_Robby", "Scene_Room_Girl"), ("Btn_Ingame", "Scene_Ingame"), ("Btn_DateSelect", "Scene_Date"), ("Btn_SumSelect", "Scene_Sum"), ("Btn_Record", "Scene_Record") };
		foreach (var (button, scene) in scenes)
		{
			Do("Scene_Main.onClickTest " + button);
			Assert.Equal(scene, Scene);
			Pop();
		}
		// The test popup has no Btn_Ingame but adds Btn_Download, so the same list is reused
		// without that pair and with the download pair appended. The popup is reopened each round.
		foreach (var (button, scene) in scenes.Where(s => s.Item1 != "Btn_Ingame").Append(("Btn_Download", "Scene_DownLoad")))
		{
			Do("Scene_Main.onClickTest Btn_Test");
			Do("Popup_Test.onClickTest " + button);
			Assert.Equal(scene, Scene);
			Pop();
		}

		Do("Scene_Main.onClickTest Btn_Test");
		var popups = new[] { ("Btn_Profile", typeof(Popup_Profile)), ("Btn_Idol", typeof(Popup_Idol)), ("Btn_LoveCheck", typeof(Popup_LoveCheck)), ("Btn_SumCheck", typeof(Popup_SumCheck)), ("Btn_Coupon", typeof(Popup_Coupon)), ("Btn_Input_Name", typeof(Popup_Input_Name)), ("Btn_ShareLook", typeof(Popup_Look_Share)), ("Btn_Gem", typeof(Popup_Gold_Event)), ("Btn_Move_Offerwall", typeof(Popup_Move_Offerwall)) };
		foreach (var (button, type) in popups)
		{
			Do("Popup_Test.onClickTest " + button);
			// Each button opens exactly one instance of its popup while the test popup stays open.
			Assert.Single(Host.ActiveComponents(type));
		}
		Do("Popup_Test.onClickTest Btn_Test");
		// Btn_Test inside the test popup opens a second test popup, so two are active.
		Assert.Equal(2, Host.ActiveComponents(typeof(Popup_Test)).Count());
	}

	[Fact]
	public void TheTopBarsGemLabelListensToRefreshOnceHoweverOftenTheBarIsShown()
	{
		ToMainMenu();
		for (int i = 0; i < 3; i++)
			Revisit();
		Do("Scene_Main.onClickMain Btn_Record");
		// Reads the static RefreshNotification delegate on Scene_Base by reflection. After three
		// revisits and a push to the record, it must still hold exactly one listener.
		var listeners = (Delegate)typeof(Scene_Base).GetField("RefreshNotification", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
		Assert.Single(listeners.GetInvocationList());
	}

	[Fact]
	public void TheTestPopupEditsTheSaveAndShowsTheValues()
	{
		ToMainMenu();
		Do("Scene_Main.onClickTest Btn_Test");
		Popup_Test test = Active<Popup_Test>();
		// A fresh save's story index is -1.
		Assert.Equal("Story : -1", test.Label_Story_Plus.text);

		Do("Popup_Test.onClickTest Btn_Gold_Plus");
		// Gold plus adds 10000 to the 10 gems from the time event: 10010.
		Assert.Equal(10010, User.getGem());

		Do("Popup_Test.onClickTest Btn_Story_Plus");
		Assert.Equal("Story : 0", test.Label_Story_Plus.text);
		User.setSaveStoryIndex(14);
		Do("Popup_Test.onClickTest Btn_Story_Plus");
		// Story plus goes from -1 to 0, and from 14 it wraps back to 0.
		Assert.Equal(0, User.getSaveStoryIndex());

		User.setSaveSum_Boy(2);
		Do("Popup_Test.onClickTest Btn_Sum_Boy");
		Assert.Equal("썸 남주 : 3", test.Label_Sum_Buy.text);
		Do("Popup_Test.onClickTest Btn_Sum_Boy");
		// Sum boy counts 2 to 3, then the next press wraps to 0.
		Assert.Equal(0, User.getSaveSum_Boy());

		Do("Popup_Test.onClickTest Btn_Skip");
		Do("Popup_Test.onClickTest Btn_Sum_Flag");
		Do("Popup_Test.onClickTest Btn_All_Happy");
		// Skip, summer branch and all-happy are toggles: one press sets each flag and its label,
		// and a second press of Skip clears it.
		Assert.True(User.getSaveTestSkip() && User.getSaveSum_Quter() && User.getSaveTestHappy());
		Assert.Equal("SKIP : True", test.Label_Skip.text);
		Assert.Equal("썸분기 : True", test.Label_Sum_Flag.text);
		Assert.Equal("모든남주해피 : True", test.Label_All_Happy.text);
		Do("Popup_Test.onClickTest Btn_Skip");
		Assert.False(User.getSaveTestSkip());
		Assert.Equal("SKIP : False", test.Label_Skip.text);

		User.setSaveIngameIndex(7);
		Do("Popup_Test.onClickTest Btn_Story_Init");
		Assert.Equal(0, User.getSaveIngameIndex());

		// 7700 패키지 내용을 한 번만: 이미 가진 옷은 점수를 더하지 않는다
		User.setSaveItem("12002", true);
		Do("Popup_Test.onClickTest Btn_TestTest");
		Do("Popup_Test.onClickTest Btn_TestTest");
		Assert.True(User.getSaveItem("sideeffectboy_pck_7700") && User.getSaveItem("11005") && User.getSaveItem("15004"));
		// The totals stay at one grant: hero 40, boy index 0 15, boy index 3 25.
		Assert.Equal(40, User.getSaveLovePoint_Item("save_item_type_hero", -1));
		Assert.Equal(15, User.getSaveLovePoint_Item("save_item_type_boy", 0));
		Assert.Equal(25, User.getSaveLovePoint_Item("save_item_type_boy", 3));

		// Data delete wipes the gems, owned items and the coupon user id.
		Do("Popup_Test.onClickTest Btn_Data_Del");
		Assert.Equal(0, User.getGem());
		Assert.False(User.getSaveItem("11001"));
		Assert.Equal("", Ray_Singleton<CouponID>.Instance.UserID);
	}
}
