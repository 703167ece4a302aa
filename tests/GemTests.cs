/*
 * Drives the gem economy through the headless engine. Each test starts from GameTest's fresh save
 * and reaches a zeroed balance on the main menu. It clicks through Do input lines and lets time
 * pass with Host.Run. Button clicks only record requests. Payouts for purchases, offerwalls and
 * similar callbacks are raised directly on BecomeInappManager and BecomeOfferwallAds, and the
 * results are read back from the save singleton and from the request lists the plugin classes
 * keep. Save flags are written before the shop is opened whenever a test expects the shop to show
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using IgaworksUnityAOS;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

/// <summary>보석: 상점, 인앱, 오퍼월, 일일 동영상, SNS 이벤트, 보석 부족, 탑바, 패키지 오늘 체크, 통계.</summary>
public class GemTests : GameTest
{
	/// <summary>
	/// Shorthand for the save singleton. Balances and flags read through it persist across scene
	/// changes within one test.
	/// </summary>
	static UserInfoManager Save { get { return UserInfoManager.instance(); } }

	/// <summary>
	/// Returns the first active component of type T, or null when none is active; tests assert on
	/// null to prove a popup has closed.
	/// </summary>
	static T Active<T>() where T : Component { return (T)Host.ActiveComponents(typeof(T)).FirstOrDefault(); }

	/// <summary>깨끗한 저장에서 권한을 주고 메인까지 (약 15 초).</summary>
	static void ToMain()
	{
		ToMainMenu();
		// 첫 방문의 접속 이벤트 보상(메인 메뉴의 일)은 닫고 치워 두어, 잔액을 0 에서 센다
		Do("Popup_Get_Item.onClickClose");
		// Subtracting the current balance zeroes it. A 10-gem welcome reward becomes 10 - 10 = 0,
		// so every later gem assertion is an absolute amount.
		Save.setMinusGem(Save.getGem());
		// No layer may be left open, so later Active lookups only find popups the test itself
		// opened.
		Assert.Empty(Host.ActiveComponents(typeof(BCLayer)));
	}

	static Popup_Gold_Event OpenShopFromMain()
	{
		// Btn_Offerwall on the main scene is the shop's entry point; the NotNull check fails the
		// test at once if the click opened nothing.
		Do("Scene_Main.onClickMain Btn_Offerwall");
		Popup_Gold_Event shop = Active<Popup_Gold_Event>();
		Assert.NotNull(shop);
		return shop;
	}

	/// <summary>
	/// Sets the date that the loopback game server reports. The only caller reverts it in a finally
	/// block, so a failing assertion cannot leave later tests on a shifted date.
	/// </summary>
	static void ServerDate(string value)
	{
		// Wait blocks until the server has answered, so the new date is in effect before the next
		// click.
		using (var http = new HttpClient())
			http.GetStringAsync("http://" + Host.ServerAddress + "/stub/date?value=" + value).Wait();
	}

	[Fact]
	public void TheShopOpensOnItsFreeTabShowsPricesSharesAndPackagesFromTheSaveAndSwitchesTabs()
	{
		ToMain();
		// Share_2 is saved before opening, so the third share button (index 2) is expected hidden.
		// Owning the 7700 package likewise hides Package_0.
		Save.setSaveEvent("Share_2", true);
		Save.setSaveItem("sideeffectboy_pck_7700", true);
		Save.setSavePackageTodayCheck(true);
		Popup_Gold_Event shop = OpenShopFromMain();

		// Share prices are read from the labels in button order: the first share pays 10 and the
		// other four pay 5.
		Assert.Equal(new[] { "10", "5", "5", "5", "5" }, shop.Label_Price_Share.Select(l => l.text));
		Assert.Equal(new[] { true, true, false, true, true }, shop.Btn_Share.Select(b => b.activeSelf));
		Assert.False(shop.Btn_Package_0.activeSelf);
		Assert.True(shop.Btn_Package_1.activeSelf);
		Assert.True(shop.Sprite_ToDay_Check.activeSelf);
		Assert.Equal("오늘 본 동영상 0/5", shop.Label_Video_Cnt.text);
		// The shop opens on the free tab, and only that tab shows the video and offerwall block.
		// Switching to the premium tab hides the block, and the gem tab shows it again.
		Assert.True(shop.Btn_Event_Off.GetComponent<UIToggle>().startsActive);
		Assert.True(shop.Object_Video_Offerwall.activeSelf);

		Do("Popup_Gold_Event.onClickToggle Btn_Pri_Off");
		Assert.False(shop.Object_Video_Offerwall.activeSelf);
		Do("Popup_Gold_Event.onClickToggle Btn_Gem_Off");
		Assert.True(shop.Object_Video_Offerwall.activeSelf);
	}

	[Fact]
	public void ClosingTheShopUnusedNagsWithTheOfferwallPopupWhoseOfferwallButtonOpensTheOfferwallAndCloses()
	{
		ToMain();
		OpenShopFromMain();
		Do("Popup_Gold_Event.onClickClose");
		Assert.Null(Active<Popup_Gold_Event>());
		Assert.NotNull(Active<Popup_Move_Offerwall>());
		Do("Popup_Move_Offerwall.onClickYesNo Btn_Offerwall");
		// The filter keeps only offerwall-show requests, so exactly one ShowOfferwall1 proves the
		// nag's button opened the first offerwall and nothing else.
		Assert.Equal(new[] { "ShowOfferwall1" }, BecomeOfferwallAds.Requests.Where(r => r.StartsWith("ShowOfferwall")));
		Assert.Null(Active<Popup_Move_Offerwall>());

		// 닫기는 그냥 닫는다
		OpenShopFromMain();
		Do("Popup_Gold_Event.onClickClose");
		Do("Popup_Move_Offerwall.onClickClose");
		Assert.Null(Active<Popup_Move_Offerwall>());
		Assert.Null(Active<Popup_Gold_Event>());

		// 상점에서 무엇이든 했으면 닫아도 조르지 않는다
		OpenShopFromMain();
		// Any action in the shop, here opening the second offerwall, marks the visit as used, and
		// closing afterwards brings no nag.
		Do("Popup_Gold_Event.onClickFree Offerwall_2");
		Do("Popup_Gold_Event.onClickClose");
		Assert.Null(Active<Popup_Move_Offerwall>());
	}

	[Fact]
	public void AnInappButtonAsksBillingWhichPaysNothingAndARaisedPurchaseGrantsGemsAdRemovalStatisticsAndToast()
	{
		ToMain();
		OpenShopFromMain();
		// Each button is pressed with a short run between presses. The order matters because the
		// request list is compared position by position.
		foreach (string button in new[] { "Inapp_0", "Inapp_1", "Inapp_2", "Inapp_3", "Package_1", "Package_0" })
		{
			Do("Popup_Gold_Event.onClickInapp " + button);
			Host.Run(0.1f);
		}
		// The SKUs arrive in click order. This shows Package_1 asks for pck_5500 and Package_0 for
		// pck_7700.
		Assert.Equal(new[] { "sideeffectboy_3300", "sideeffectboy_5500", "sideeffectboy_9900", "sideeffectboy_16500", "sideeffectboy_pck_5500", "sideeffectboy_pck_7700" }, BecomeInappManager.Requests);
		Host.Run(2f);
		// Two seconds after the requests, the balance is still 0 and Adbrix has logged nothing, so
		// asking billing alone pays out nothing.
		Assert.Equal(0, Save.getGem());
		Assert.Empty(IgaworksUnityPluginAOS.Adbrix.Requests);

		// Product carries id, gem amount and price. Raising success for the 5500 pack grants its
		// 60 gems, turns on both the saved ad hiding and the plugin's ad-free flag, and logs a
		// single Adbrix purchase with price 5500.
		BecomeInappManager.RaisePurchaseSucceed(new BecomeInappManager.Product("sideeffectboy_5500", 60, 5500));
		Host.Run(0.5f);
		Assert.Equal(60, Save.getGem());
		Assert.True(Save.getSaveADHide());
		Assert.True(BecomeAdPlugin.Instance.getAdFree());
		Assert.Equal(new[] { "purchase 큐빅_5500 5500 1" }, IgaworksUnityPluginAOS.Adbrix.Requests);
		Assert.Contains("showToast 60 큐빅이 지급되었습니다.\n지급까지는 몇분정도 소요될 수 있습니다.", BecomeAdPlugin.Requests);
	}

	[Fact]
	public void GemPacksRemoveAdsOnlyFromFiftyFiveHundredUpAndPackagesGrantTheirContentsOnce()
	{
		ToMain();
		Popup_Gold_Event shop = OpenShopFromMain();
		BecomeInappManager.RaisePurchaseSucceed(new BecomeInappManager.Product("sideeffectboy_3300", 30, 3300));
		Host.Run(0.5f);
		Assert.Equal(30, Save.getGem());
		// The 3300 pack pays 30 gems but leaves ad hiding off, so ad removal starts with the 5500
		// tier.
		Assert.False(Save.getSaveADHide());

		// 의상 패키지: 의상과 호감도 한 번, 광고 숨김(광고 제거 호출 없음)
		for (int i = 0; i < 2; i++)
		{
			BecomeInappManager.RaisePurchaseSucceed(new BecomeInappManager.Product("sideeffectboy_pck_7700", 100, 7700));
			Host.Run(0.5f);
		}
		// Gems are paid on every raise: 30 + 100 + 100 = 230. The outfits and the love points
		// (hero 40, boy slot 3 at 25) are checked at single-grant values even though the package
		// was raised twice.
		Assert.Equal(230, Save.getGem());
		Assert.All(new[] { "sideeffectboy_pck_7700", "11002", "11005", "12002", "12004", "15004" }, id => Assert.True(Save.getSaveItem(id), id));
		Assert.False(Save.getSaveItem("12003"));
		Assert.Equal(40, Save.getSaveLovePoint_Item("save_item_type_hero", -1));
		Assert.Equal(25, Save.getSaveLovePoint_Item("save_item_type_boy", 3));
		Assert.True(Save.getSaveADHide());
		// The outfit package hides ads in the save without calling the plugin's ad removal, which
		// is why getAdFree stays false.
		Assert.False(BecomeAdPlugin.Instance.getAdFree());
		Assert.False(shop.Btn_Package_0.activeSelf);
		Assert.Contains("showToast 의상이 지급되었습니다.\n지급까지는 몇분정도 소요될 수 있습니다.", BecomeAdPlugin.Requests);

		BecomeInappManager.RaisePurchaseSucceed(new BecomeInappManager.Product("sideeffectboy_pck_5500", 50, 5500));
		Host.Run(0.5f);
		Assert.True(Save.getSaveItem("sideeffectboy_pck_5500"));
		Assert.True(BecomeAdPlugin.Instance.getAdFree());
		Assert.False(shop.Btn_Package_1.activeSelf);
		// Only three Adbrix entries appear although the 7700 package was raised twice, so the
		// repeated package purchase is not logged again.
		Assert.Equal(new[] { "purchase 큐빅_3300 3300 1", "purchase 패키지_의상 7700 1", "purchase 패키지_광고제거 5500 1" }, IgaworksUnityPluginAOS.Adbrix.Requests);
	}

	[Fact]
	public void TheFourOfferwallsOpenAndARaisedOfferwallPaymentAddsItsPointsAndShowsThem()
	{
		ToMain();
		OpenShopFromMain();
		for (int i = 1; i <= 4; i++) Do("Popup_Gold_Event.onClickFree Offerwall_" + i);
		// Offerwalls 1 to 4 each send their own show request in click order, and opening them pays
		// nothing.
		Assert.Equal(new[] { "ShowOfferwall1", "ShowOfferwall2", "ShowOfferwall3", "ShowOfferwall4" }, BecomeOfferwallAds.Requests.Where(r => r.StartsWith("ShowOfferwall")));
		Assert.Equal(0, Save.getGem());

		BecomeOfferwallAds.RaiseOfferwallSuccess(30);
		Host.Run(0.5f);
		Assert.Equal(30, Save.getGem());
		// The reward popup's label is the amount followed by the localized gem name, e.g. "30 "
		// plus STRING_GEM.
		Assert.Equal("30 " + Localization.Get("STRING_GEM"), Active<Popup_Get_Item>().Label_Item_Name.text);
	}

	[Fact]
	public void FiveDailyVideosPayFiveFiveFiveFiveFifteenThenTheToastUntilTheServerDateChanges()
	{
		ToMain();
		Popup_Gold_Event shop = OpenShopFromMain();
		var paid = new List<int>();
		for (int i = 0; i < 5; i++)
		{
			int before = Save.getGem();
			Do("Popup_Gold_Event.onClickEventVideo");
			Host.Run(0.5f);
			// Each payout is measured as a delta around one video click, so earlier rewards do not
			// affect it.
			paid.Add(Save.getGem() - before);
		}
		// Four videos pay 5 and the fifth pays 15, for 35 in total. That is why the sixth click
		// below leaves the balance at 35.
		Assert.Equal(new[] { 5, 5, 5, 5, 15 }, paid);
		Assert.Equal("오늘 본 동영상 5/5", shop.Label_Video_Cnt.text);
		int shows = GoogleMobileAds.Api.RewardBasedVideoAd.Requests.Count(r => r == "Show");

		Do("Popup_Gold_Event.onClickEventVideo");
		Host.Run(0.5f);
		Assert.Equal(35, Save.getGem());
		// The unchanged Show count proves that no ad was played once the daily limit was reached.
		// The toast appears instead.
		Assert.Equal(shows, GoogleMobileAds.Api.RewardBasedVideoAd.Requests.Count(r => r == "Show"));
		Assert.Equal(Localization.Get("TOAST_LABEL_3"), Active<Popup_Toast>().Label_Toast_Message.text);

		// 같은 날 메인으로 돌아와도 그대로, 서버 날짜가 바뀐 뒤 메인의 날짜 확인이 횟수를 되돌린다
		Do("key Escape");
		Do("Scene_Main.onClickMain Btn_Record");
		Host.Run(1f);
		Do("key Escape");
		Host.Run(2f);
		Assert.Equal("Scene_Main", Scene);
		// Leaving to the record scene and returning on the same server date keeps the count at 5.
		Assert.Equal(5, Save.getSaveVideoCnt());
		try
		{
			// Moves the server date one day ahead in yyyy-MM-dd form. The main scene's date check
			// on the next return resets the count to 0.
			ServerDate(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"));
			Do("Scene_Main.onClickMain Btn_Record");
			Host.Run(1f);
			Do("key Escape");
			Host.Run(2f);
		}
		finally { ServerDate(""); }
		Assert.Equal(0, Save.getSaveVideoCnt());
		OpenShopFromMain();
		int gems = Save.getGem();
		Do("Popup_Gold_Event.onClickEventVideo");
		Host.Run(0.5f);
		// The first video of the new day pays the base 5 again.
		Assert.Equal(gems + 5, Save.getGem());
	}

	[Fact]
	public void TheNagsVideoButtonPaysAndCountsLikeTheShops()
	{
		ToMain();
		// With four videos already counted, the nag's video button plays the fifth one and pays
		// 15, matching the shop.
		Save.setSaveVideoCnt(4);
		OpenShopFromMain();
		Do("Popup_Gold_Event.onClickClose");
		Do("Popup_Move_Offerwall.onClickYesNo Btn_Video");
		Host.Run(0.5f);
		Assert.Equal(15, Save.getGem());
		Assert.Equal("오늘 본 동영상 5/5", Active<Popup_Move_Offerwall>().Label_Video_Cnt.text);
		Do("Popup_Move_Offerwall.onClickYesNo Btn_Video");
		Assert.NotNull(Active<Popup_Toast>());
		// At the limit the nag shows the toast and pays nothing, so the balance stays at 15.
		Assert.Equal(15, Save.getGem());
	}

	[Fact]
	public void TheTwitterShareLogsInPostsAndPaysTenOnceAndALinkOutPaysFiveOnceOnResume()
	{
		ToMain();
		Popup_Gold_Event shop = OpenShopFromMain();
		Do("Popup_Gold_Event.onClickShare Btn_Share_0");
		// The first press of the first share posts nothing and shows the TOAST_LABEL_4 toast. Only
		// the second press posts, pays 10 and hides the button.
		Assert.Empty(AndroidTwitterManager.Posts);
		Assert.Contains("showToast " + Localization.Get("TOAST_LABEL_4"), BecomeAdPlugin.Requests);
		Do("Popup_Gold_Event.onClickShare Btn_Share_0");
		Assert.Single(AndroidTwitterManager.Posts);
		Assert.Equal(Strings.TWITTER_MENT + " " + Strings.TWITTER_HASH, AndroidTwitterManager.Posts[0].message);
		Assert.Equal(10, Save.getGem());
		Assert.False(shop.Btn_Share[0].activeSelf);
		Do("Popup_Gold_Event.onClickShare Btn_Share_0");
		// A third press adds no post, so the reward and the post happen once.
		Assert.Single(AndroidTwitterManager.Posts);

		Do("Popup_Gold_Event.onClickShare Btn_Share_1");
		Assert.Equal(new[] { "https://twitter.example/studio" }, Application.OpenedURLs);
		// The link-out share pays nothing on the click itself. The pause/resume pair pays 5 (10 +
		// 5 = 15) and saves the Share_1 event.
		Assert.Equal(10, Save.getGem());
		Do("pause");
		Do("resume");
		Assert.Equal(15, Save.getGem());
		Assert.True(Save.getSaveEvent("Share_1"));
		Assert.False(shop.Btn_Share[1].activeSelf);
		Do("Popup_Gold_Event.onClickShare Btn_Share_1");
		Do("pause");
		Do("resume");
		Assert.Equal(15, Save.getGem());

		for (int i = 2; i <= 4; i++) Do("Popup_Gold_Event.onClickShare Btn_Share_" + i);
		// Skip(2) drops the two URLs opened by the two Share_1 presses. The second press still
		// opened its link although it paid nothing.
		Assert.Equal(new[] { "http://plus.kakao.example/home/@studio", "https://www.facebook.example/studio/", "https://story.kakao.example/ch/studio" }, Application.OpenedURLs.Skip(2));
	}

	[Fact]
	public void AnOutfitShortOfGemsOpensTheEmptyGoldPopupWhoseYesOpensThePremiumShopAndWithEnoughItIsBoughtAndReported()
	{
		ToMain();
		Save.setSaveStoryIndex(0);
		// The today-check is saved so that entering the room does not open the premium shop by
		// itself, which the room test below covers.
		Save.setSavePackageTodayCheck(true);
		Save.setAddGem(59);
		EnterRoom();
		Do("Item_Girl.onClickItem Object_Item_1/Btn_Buy");
		Do("Popup_Buy_Look.onClickBuy Btn_Yes");
		Assert.Null(Active<Popup_Buy_Look>());
		Assert.NotNull(Active<Popup_Empty_Gold>());
		// The outfit costs more than 59, so the buy popup gives way to the empty-gold popup, and
		// neither gems nor the item change.
		Assert.Equal(59, Save.getGem());
		Assert.False(Save.getSaveItem("11002"));
		Do("Popup_Empty_Gold.onClickYesNo Btn_Yes");
		Assert.Null(Active<Popup_Empty_Gold>());
		// Yes on the empty-gold popup opens the shop on the premium tab, shown by the hidden video
		// and offerwall block.
		Assert.False(Active<Popup_Gold_Event>().Object_Video_Offerwall.activeSelf);

		BecomeOfferwallAds.RaiseOfferwallSuccess(1);
		Do("Item_Girl.onClickItem Object_Item_1/Btn_Buy");
		Do("Popup_Buy_Look.onClickBuy Btn_Yes");
		Assert.True(Save.getSaveItem("11002"));
		// One more gem makes 60, and buying leaves 0, so the outfit costs exactly 60. The purchase
		// also sends a retention event.
		Assert.Equal(0, Save.getGem());
		Assert.Contains("SendRetention 여주의상_2", BecomeOfferwallAds.Requests);
	}

	[Fact]
	public void TheOtherBuyPopupsShortOfGemsGiveWayToTheEmptyGoldPopupWhoseNoCloses()
	{
		ToMain();
		Save.setAddGem(99);
		// 각 씬이 넘기는 목록 대신 같은 행들 (가격 100, 엔딩 200, 힌트 120)
		var list = Enumerable.Range(0, 9).Select(i => new xmlItemData { look_id = "18001", look_price = "100", look_sum_point = "10", look_name = "이용권" }).ToList();
		// Each entry pairs the call that opens a buy popup with the input line for its confirm
		// button.
		var popups = new (Action open, string yes)[]
		{
			(() => PopupManager.Instance.openPopup_Buy_Date(list, 0), "Popup_Buy_Date.onClickYesNo Btn_Yes"),
			(() => PopupManager.Instance.openPopup_Buy_Hint(), "Popup_Buy_Hint.onClickHint Btn_Yes"),
			(() => PopupManager.Instance.openPopup_Sum_Buy(list, 0), "Popup_Buy_Sum.onClickYesNo Btn_Yes"),
			(() => PopupManager.Instance.openPopup_Buy_Ending(0, list), "Popup_Buy_Ending.onClickBuy Btn_Yes"),
		};
		foreach (var popup in popups)
		{
			popup.open();
			Host.Run(0.5f);
			Do(popup.yes);
			Assert.NotNull(Active<Popup_Empty_Gold>());
			// A single layer means the buy popup closed when the empty-gold popup opened, rather
			// than the two being stacked.
			Assert.Single(Host.ActiveComponents(typeof(BCLayer)));
			Do("Popup_Empty_Gold.onClickYesNo Btn_No");
			Assert.Empty(Host.ActiveComponents(typeof(BCLayer)));
		}
		Assert.Equal(99, Save.getGem());
		// After all four refusals the balance is still 99, and no date item, hint item or ending
		// was granted.
		Assert.False(Save.getSaveItem("18001") || Save.getSaveItem("17001") || Save.getSaveHappyEnding(0));
	}

	[Fact]
	public void TheTopBarShowsTheSavedBalanceFollowsRefreshOpensTheShopAndGoesBack()
	{
		ToMain();
		Save.setAddGem(1234);
		Do("Scene_Main.onClickMain Btn_Record");
		Host.Run(1f);
		Assert.Equal("Scene_Record", Scene);
		UILabel label = Active<Label_Gold>().Label_Gold_;
		// The top bar formats the saved balance with a thousands separator: 1234 shows as "1,234".
		Assert.Equal("1,234", label.text);

		BecomeOfferwallAds.RaiseOfferwallSuccess(1000);
		// The label follows a payout at once, with no frame step in between: 1234 + 1000 gives
		// "2,234".
		Assert.Equal("2,234", label.text);

		Do("TopbarScript.onClickGold");
		Popup_Gold_Event shop = Active<Popup_Gold_Event>();
		// The top bar's gold button opens the shop on the premium tab, unlike the main button,
		// which opens the free tab.
		Assert.True(shop.Btn_Primium_Off.GetComponent<UIToggle>().startsActive);
		Assert.False(shop.Object_Video_Offerwall.activeSelf);
		Do("Popup_Gold_Event.onClickInapp Inapp_0");
		Do("Popup_Gold_Event.onClickClose");

		Do("TopbarScript.onClickBack");
		Host.Run(1f);
		Assert.Equal("Scene_Main", Scene);
	}

	/// <summary>
	/// Enters the girl's room with the main start button and waits 1.5 s for the scene change. This
	/// assumes a name and story index are already saved.
	/// </summary>
	static void EnterRoom()
	{
		Do("Scene_Main.onClickMain Btn_Start");
		Host.Run(1.5f);
		Assert.Equal("Scene_Room_Girl", Scene);
	}

	[Fact]
	public void TheRoomOpensThePremiumShopByItselfUntilTodaysPackageCheckIsSavedAndItsPackageButtonStillOpensIt()
	{
		ToMain();
		Save.setSaveStoryIndex(0);
		EnterRoom();
		// Without today's package check saved, entering the room opens the shop on the premium tab
		// by itself, with the check sprite off.
		Popup_Gold_Event shop = Active<Popup_Gold_Event>();
		Assert.False(shop.Object_Video_Offerwall.activeSelf);
		Assert.False(shop.Sprite_ToDay_Check.activeSelf);

		Do("Popup_Gold_Event.onClickPackageDayCheck");
		// The day-check click writes the flag to the save and shows its sprite at once.
		Assert.True(Save.getSavePackageTodayCheck());
		Assert.True(shop.Sprite_ToDay_Check.activeSelf);
		Do("Popup_Gold_Event.onClickClose");
		Do("Popup_Move_Offerwall.onClickClose");
		Do("key Escape");
		Host.Run(2f);
		Assert.Equal("Scene_Main", Scene);
		EnterRoom();
		// With the check saved, a second visit opens no shop, but the room's package button still
		// opens it with the check shown.
		Assert.Null(Active<Popup_Gold_Event>());

		Do("Scene_Room_Girl.onCikckPackage");
		Assert.True(Active<Popup_Gold_Event>().Sprite_ToDay_Check.activeSelf);
		// 체크를 다시 풀면 다음 방문에 또 열린다
		Do("Popup_Gold_Event.onClickPackageDayCheck");
		Assert.False(Save.getSavePackageTodayCheck());
	}

	[Fact]
	public void StoryStatisticsSendTheNameLookedUpInAdbrixItemAndBothTablesLoadWhole()
	{
		ToMain();
		// Each episode key is mapped through the Adbrix name table before it is sent, and the sent
		// names are the ones compared below.
		Ray_Singleton<Ray_StatisticsManager>.Instance.SendRetention_Adbrix("episode004_1");
		Ray_Singleton<Ray_StatisticsManager>.Instance.SendRetention_Adbrix("episode409");
		Assert.Equal(new[] { "SendFirstTimeExperience 스토리_공통데이트", "SendFirstTimeExperience 스토리_커플엔딩_오용운" }, BecomeOfferwallAds.Requests.Where(r => r.StartsWith("SendFirst")));
		// Neither table logs an error line while loading, which shows both tables were read in
		// full.
		Assert.DoesNotContain(Host.Log, l => l.Contains("TableAdbrixDic Error") || l.Contains("TableInapp Error"));
	}
}
