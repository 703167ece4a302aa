/*
 * Covers the heroine's room and the boy's room. The tests reach them by setting a story index and
 * pressing Start on the main menu, then waiting 1.5 s for the entrance. Outfit cards are found by
 * their Object_Item_n names, and One, Count and Sprite read the active popups and the sprite names
 * of character parts. Reenter goes to the boy room and back so the girl room is built again and
 * its arrival checks run on the changed save. Gems sets an exact balance before a purchase,
 * removing arrival rewards such as the time event's gems.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

/// <summary>여주 방과 남주 방: 도착, 옷 사기와 입기, 스토리 버튼, 보너스, 아이돌, 호감도/썸 확인, 룩 공유, 리뷰.</summary>
public class RoomTests : GameTest
{
	static UserInfoManager Save { get { return UserInfoManager.instance(); } }

	/// <summary>보석을 정확히 n 개로(메인의 접속 보상 등을 지운다).</summary>
	static void Gems(int n) { Save.setMinusGem(Save.getGem()); Save.setAddGem(n); }

	/// <summary>
	/// SingleOrDefault returns null when none is active and throws when two are, so it also checks
	/// that a popup opened only once.
	/// </summary>
	static T One<T>() where T : Component { return Host.ActiveComponents(typeof(T)).Cast<T>().SingleOrDefault(); }

	/// <summary>
	/// Counts active instances, so 0 means closed or never opened.
	/// </summary>
	static int Count<T>() { return Host.ActiveComponents(typeof(T)).Count(); }

	static Scene_Room_Girl Room { get { return One<Scene_Room_Girl>(); } }

	/// <summary>
	/// Single throws unless exactly one active card has that name.
	/// </summary>
	static Item_Girl Card(int i) { return Host.ActiveComponents(typeof(Item_Girl)).Cast<Item_Girl>().Single(c => c.name == "Object_Item_" + i); }

	/// <summary>
	/// Reads the sprite name of the named child part, such as Body.
	/// </summary>
	static string Sprite(GameObject o, string child) { return o.transform.Find(child).GetComponent<UI2DSprite>().sprite2D.name; }

	/// <summary>저장의 스토리 위치에서 메인의 시작 버튼으로 여주 방에 들어가 입장 연출이 끝나기를 기다린다.</summary>
	static void EnterRoom(int storyIndex)
	{
		ToMainMenu();
		// Set after ToMainMenu and before Start, since Start reads the story index to choose the
		// room.
		Save.setSaveStoryIndex(storyIndex);
		Do("Scene_Main.onClickMain Btn_Start");
		Host.Run(1.5f);
		Assert.Equal("Scene_Room_Girl", Scene);
	}

	/// <summary>남주 방에 갔다 돌아와 여주 방을 새로 연다(씬은 다시 맨 위가 되면 새로 만들어진다).</summary>
	static void Reenter()
	{
		// Leaving for the boy room and returning makes the girl room run its arrival logic again.
		Do("Scene_Room_Girl.onClickRobby Btn_Room_Boy");
		Do("Scene_Room_Boy.onClickMyRoom");
		Host.Run(1.5f);
		Assert.Equal("Scene_Room_Girl", Scene);
	}

	// ---------- 도착 ----------

	[Fact]
	public void ArrivingShowsTheRoomTheWornLookAndTheWardrobeAndAsksForTheMidAdAndThePackage()
	{
		EnterRoom(2);
		// Arrival asks for the mid ad and plays the room music.
		Assert.Contains("ReqADMid none", BC21ADLib.Requests);
		Assert.Equal("ingame_room", AudioController.CurrentMusic);
		Assert.Equal("Images/Character/Ch/g1/item_girl1_1", Sprite(Room.GIRL_.CH_HROE, "Body"));
		// The label shows the index plus one: story index 2 displays 3.
		Assert.Equal("3", Room.Label_EP_Cnt.text);
		// The bonus button starts locked.
		Assert.True(Room.Btn_Bouns.transform.Find("Lock").gameObject.activeSelf);
		// 0 번은 가진 기본 교복(입은 것), 1 번은 살 수 있는 옷
		Assert.Equal(new[] { "기본 교복", "봄 원피스", "데이트 룩", "여름 바캉스", "무대 드레스" }, Enumerable.Range(0, 5).Select(i => Card(i).Label_Item_Name.text));
		Assert.False(Card(0).Btn_Buy.activeSelf);
		Assert.True(Card(0).Item_Check_On.activeSelf);
		Assert.True(Card(1).Btn_Buy.activeSelf);
		// Card 1 costs 60 and carries 10 love points.
		Assert.Equal("60", Card(1).Label_Price.text);
		Assert.Equal("10", Card(1).Label_Sum_Point.text);
		// The package popup opens on arrival, while no love check or review opens at index 2.
		Assert.Equal(1, Count<Popup_Gold_Event>());
		Assert.Equal(0, Count<Popup_LoveCheck>() + Count<Popup_Review>());
	}

	[Fact]
	public void MilestonesOpenTheReviewOncePerStayAndTheLoveSummerAndIdolPopups()
	{
		EnterRoom(3);
		// Index 3 opens the review, and re-entering at the same index does not open it again.
		Assert.Equal(1, Count<Popup_Review>());
		Reenter();
		Assert.Equal(0, Count<Popup_Review>());
		Save.setSaveStoryIndex(4);
		Reenter();
		// Index 4 opens the love check.
		Assert.Equal(1, Count<Popup_LoveCheck>());
		Save.setSaveStoryIndex(10);
		Save.setSaveSum_Boy(1);
		Reenter();
		// Index 10 with summer boy 1 opens the summer check titled with his name.
		Assert.Equal(1, Count<Popup_SumCheck>());
		Assert.Equal("기재우의 속마음", One<Popup_SumCheck>().Label_Name_Top.text);
		Save.setSaveStoryIndex(12);
		Reenter();
		// Index 12 opens the idol popup instead of the summer check.
		Assert.Equal(1, Count<Popup_Idol>());
		Assert.Equal(0, Count<Popup_SumCheck>());
	}

	[Fact]
	public void HiddenAdsOwnedPacksAndTheDateAndEndingLabels()
	{
		ToMainMenu();
		Save.setSaveADHide(true);
		Save.setSaveItem("sideeffectboy_pck_5500", true);
		Save.setSaveItem("sideeffectboy_pck_7700", true);
		Save.setSavePlayGame("INGAME_TYPE_DATE");
		Save.setSaveStoryIndex(6);
		Do("Scene_Main.onClickMain Btn_Start");
		Host.Run(1.5f);
		// Hidden ads skip the mid ad.
		Assert.DoesNotContain("ReqADMid none", BC21ADLib.Requests);
		// Owning both packs hides the package button and its popup.
		Assert.False(Room.Btn_Package.activeSelf);
		Assert.Equal(0, Count<Popup_Gold_Event>());
		// The DATE play type shows DATE and a heart instead of an episode number.
		Assert.Equal("DATE", Room.Label_Story_Title.text);
		Assert.Equal("♥", Room.Label_EP_Cnt.text);
		Save.setSaveStoryIndex(14);
		Reenter();
		// Index 14 shows ENDING.
		Assert.Equal("ENDING", Room.Label_Story_Title.text);
	}

	// ---------- 옷 사기, 입기 ----------

	[Fact]
	public void BuyingAnOutfitTakesTheGemsSavesWearsAndAddsItsLoveAndOpensTheShare()
	{
		EnterRoom(1);
		Gems(100);
		Do("Item_Girl.onClickItem Object_Item_1/Btn_Buy");
		Assert.Equal("봄 원피스을(를) 구입하시겠어요?", One<Popup_Buy_Look>().Label_Item_Ment.text);
		Do("Popup_Buy_Look.onClickBuy Btn_Yes");
		// 100 - 60 = 40. Outfit 11002 is owned, adds 10 love points to the hero and is worn; the
		// mark moves from card 0 to card 1, and the share popup opens.
		Assert.Equal(40, Save.getGem());
		Assert.True(Save.getSaveItem("11002"));
		Assert.Equal(10, Save.getSaveLovePoint_Item("save_item_type_hero", -1));
		Assert.Equal("item_girl1_2", Save.getSaveEquipItem_Hero());
		Assert.Equal("Images/Character/Ch/g1/item_girl1_2", Sprite(Room.GIRL_.CH_HROE, "Body"));
		Assert.False(Card(1).Btn_Buy.activeSelf);
		Assert.True(Card(1).Item_Check_On.activeSelf);
		Assert.False(Card(0).Item_Check_On.activeSelf);
		Assert.Null(One<Popup_Buy_Look>());
		Assert.Equal(1, Count<Popup_Look_Share>());

		// 젬이 모자라면 빈 지갑 팝업만 열린다
		Do("Popup_Look_Share.onClickClose");
		// Card 2 costs more than the 40 left, so the purchase fails.
		Do("Item_Girl.onClickItem Object_Item_2/Btn_Buy");
		Do("Popup_Buy_Look.onClickBuy Btn_Yes");
		Assert.Equal(1, Count<Popup_Empty_Gold>());
		Assert.False(Save.getSaveItem("11003"));
		Assert.Equal(40, Save.getGem());
		// A failed purchase leaves the gems and items unchanged and opens no share popup.
		Assert.Equal(0, Count<Popup_Look_Share>());
	}

	[Fact]
	public void OwningTheFourOutfitsUnlocksTheBonusStoryOnce()
	{
		EnterRoom(1);
		// Owning outfits 11002 to 11004 means the card 4 purchase completes the set of four.
		foreach (string id in new[] { "11002", "11003", "11004" }) Save.setSaveItem(id, true);
		Gems(120);
		Do("Item_Girl.onClickItem Object_Item_4/Btn_Buy");
		Do("Popup_Buy_Look.onClickBuy Btn_Yes");
		Assert.True(Save.getSaveBonusStory());
		Assert.False(Room.Btn_Bouns.transform.Find("Lock").gameObject.activeSelf);
		// The set unlocks the bonus story, removes its lock and shows a got-item popup.
		Assert.Equal("보너스 스토리", One<Popup_Get_Item>().Label_Item_Name.text);
		Do("Popup_Get_Item.onClickClose");
		Do("Popup_Look_Share.onClickClose");
		// After closing one got-item popup none remains, so it opened only once.
		Assert.Equal(0, Count<Popup_Get_Item>());
	}

	[Fact]
	public void WearingAnOwnedOutfitChangesTheLookAndTheMarks()
	{
		ToMainMenu();
		// Owned before entering, so card 2 shows its toggle instead of a buy button.
		Save.setSaveItem("11003", true);
		Save.setSaveStoryIndex(1);
		Do("Scene_Main.onClickMain Btn_Start");
		Host.Run(1.5f);
		Do("Item_Girl.onClickItemOnOff Object_Item_2/Object_Item_Check/Btn_OnOff");
		Assert.Equal("item_girl1_3", Save.getSaveEquipItem_Hero());
		Assert.Equal("Images/Character/Ch/g1/item_girl1_3", Sprite(Room.GIRL_.CH_HROE, "Body"));
		Assert.True(Card(2).Item_Check_On.activeSelf);
		Assert.False(Card(0).Item_Check_On.activeSelf);
		// Wearing it moves the mark from card 0 to card 2 and plays ingame_sfx03.
		Assert.Contains("ingame_sfx03", AudioController.Played);
	}

	// ---------- 스토리 버튼, 보너스 ----------

	static void AssertPushed(string scene, string type)
	{
		Host.Run(1f);
		Assert.Equal(scene, Scene);
		// type is null for scenes that are not ingame, so only the scene is checked.
		if (type != null) Assert.Contains("INGAME_TYPE : " + type + " // mData_Type : " + type, Host.Log);
	}

	[Theory]
	[InlineData("", "Scene_Ingame", "INGAME_TYPE_STORY")]
	[InlineData("INGAME_TYPE_STORY", "Scene_Ingame", "INGAME_TYPE_STORY")]
	[InlineData("INGAME_TYPE_DATE_COMMON_STORY", "Scene_Ingame", "INGAME_TYPE_DATE_COMMON_STORY")]
	[InlineData("INGAME_TYPE_DATE", "Scene_Date", null)]
	[InlineData("INGAME_TYPE_DATE_PLAY", "Scene_Ingame", "INGAME_TYPE_DATE_PLAY")]
	[InlineData("INGAME_TYPE_SUM_SELECT", "Scene_Sum", null)]
	[InlineData("INGAME_TYPE_SUM_PLAY", "Scene_Ingame", "INGAME_TYPE_SUM_PLAY")]
	[InlineData("INGAME_TYPE_ENDING", "Scene_Room_Girl", null)]
	public void TheStoryButtonPushesWhatTheSavedPlayTypeSays(string playGame, string scene, string type)
	{
		// An empty play type falls back to STORY. DATE goes to Scene_Date, SUM_SELECT to Scene_Sum
		// and ENDING stays in the room; the other types push the ingame scene with that type.
		ToMainMenu();
		Save.setSavePlayGame(playGame);
		Save.setSaveStoryIndex(3);
		Do("Scene_Main.onClickMain Btn_Start");
		Host.Run(1.5f);
		Do("Scene_Room_Girl.onClickRobby Btn_Story");
		AssertPushed(scene, type);
		// The saved play type becomes the pushed ingame type, or stays as it was when none was
		// pushed; for example, "" becomes INGAME_TYPE_STORY.
		Assert.Equal(type ?? playGame, Save.getSavePlayGame());
	}

	[Fact]
	public void WithTheSummerBoyTheStoryButtonPlaysHisSummerStory()
	{
		ToMainMenu();
		// The summer flag with boy 2 at index 8 makes the story button play his summer story.
		Save.setSaveSum_Quter(true);
		Save.setSaveSum_Boy(2);
		Save.setSaveStoryIndex(8);
		Do("Scene_Main.onClickMain Btn_Start");
		Host.Run(1.5f);
		Do("Scene_Room_Girl.onClickRobby Btn_Story");
		AssertPushed("Scene_Ingame", "INGAME_TYPE_SUM_PLAY");
		Assert.Equal("INGAME_TYPE_SUM_PLAY", Save.getSavePlayGame());
	}

	[Theory]
	[InlineData(50, "INGAME_TYPE_ENDING@209", true)]
	[InlineData(49, "INGAME_TYPE_ENDING@210", false)]
	public void FromIndexFourteenTheStoryButtonPlaysTheHappyEndingOnlyWhenTheLoveTotalReachesTheMaximum(int sumPoints, string type, bool happy)
	{
		ToMainMenu();
		Save.setSaveSum_Quter(true);
		Save.setSaveSum_Boy(1);
		Save.setSaveStoryIndex(14);
		// 여주 옷 30 + 남주 옷 30 + 썸 포인트 = 110 이면 LOVE_MAX_SUM[1]
		Save.setSaveLovePoint_Item("save_item_type_hero", -1, 30);
		Save.setSaveLovePoint_Item("save_item_type_boy", 1, 30);
		// 50 gives 30 + 30 + 50 = 110 and the happy ending; 49 gives 109, one short, so the other
		// ending type plays.
		Save.setSaveLovePoint_Sum(1, sumPoints);
		Do("Scene_Main.onClickMain Btn_Start");
		Host.Run(1.5f);
		Do("Scene_Room_Girl.onClickRobby Btn_Story");
		AssertPushed("Scene_Ingame", type);
		Assert.Equal(happy, Save.getSaveHappyEnding(1));
		// Both cases save the normal ending.
		Assert.True(Save.getSaveNormalEnding(1));
	}

	[Fact]
	public void TheBonusButtonShowsTheLockToastUntilTheBonusIsUnlockedThenPlaysIt()
	{
		EnterRoom(5);
		Do("Scene_Room_Girl.onClickRobby Btn_Bouns");
		// Without the bonus flag the tap only toasts and the scene stays.
		Assert.Equal("의상 4벌을 모두 모으면 보너스 스토리가 열려요!", One<Popup_Toast>().Label_Toast_Message.text);
		Assert.Equal("Scene_Room_Girl", Scene);
		Save.setSaveBonusStory(true);
		Do("Scene_Room_Girl.onClickRobby Btn_Bouns");
		AssertPushed("Scene_Ingame", "INGAME_TYPE_BONUS");
	}

	[Fact]
	public void ARoomButtonLeavesThePackageButtonWorkingAndADoubleTapOnTheStoryPushesItOnce()
	{
		EnterRoom(5);
		Do("Popup_Gold_Event.onClickClose");
		// The locked bonus tap must not block the package button that follows.
		Do("Scene_Room_Girl.onClickRobby Btn_Bouns");
		Do("Scene_Room_Girl.onCikckPackage");
		Assert.Equal(1, Count<Popup_Gold_Event>());
		Do("Popup_Gold_Event.onClickClose");
		// 두 번째 탭은 화면 전환(페이드) 중에 온다
		GameObject story = new GameObject("Btn_Story");
		// Two direct calls with a fresh object named Btn_Story. The second comes during the fade,
		// and only one ingame push follows.
		Room.onClickRobby(story);
		Room.onClickRobby(story);
		AssertPushed("Scene_Ingame", "INGAME_TYPE_STORY");
	}

	// ---------- 아이돌 ----------

	[Fact]
	public void TheIdolPopupBuysABoysIdolLookThenPlaysHisIdolStory()
	{
		EnterRoom(5);
		Gems(200);
		Do("Scene_Room_Girl.onClickRobby Btn_Idol");
		Popup_Idol idol = One<Popup_Idol>();
		// Boy 2's idol look costs 150, and his story button does nothing before it is bought.
		Assert.Equal("150", idol.Label_Price[2].text);
		Do("Popup_Idol.onClickStory Btn_Epi_2");
		Assert.Equal("Scene_Room_Girl", Scene);
		Do("Popup_Idol.onClickBuyIdol Btn_Idol_2");
		Do("Popup_Buy_Look.onClickBuy Btn_Yes");
		// 200 - 150 = 50. Look 14004 is owned, adds 15 love points to boy 2 and dresses him.
		Assert.Equal(50, Save.getGem());
		Assert.True(Save.getSaveItem("14004"));
		Assert.Equal(15, Save.getSaveLovePoint_Item("save_item_type_boy", 2));
		Assert.Equal("item_boy3_4", Save.getSaveEquipItem_BOY(2));
		Do("Popup_Look_Share.onClickClose");
		// After the share popup closes, his story button shows, the buy button hides, and a
		// got-item popup names his idol story.
		Assert.True(idol.Btn_Story[2].activeSelf);
		Assert.False(idol.Btn_Buy_Look[2].activeSelf);
		Assert.Equal("여민제 아이돌 스토리", One<Popup_Get_Item>().Label_Item_Name.text);
		Do("Popup_Idol.onClickStory Btn_Epi_2");
		// The pushed type carries the boy index after @.
		AssertPushed("Scene_Ingame", "INGAME_TYPE_IDOL@2");
	}

	// ---------- 호감도, 썸 확인 ----------

	[Fact]
	public void TheLoveCheckShowsEachBoysGaugeAndItsButtonsCloseOrGoToTheBoyRoom()
	{
		ToMainMenu();
		Save.setSaveLovePoint_Choice(0, 25);
		Save.setSaveLovePoint_Choice(3, 10);
		Save.setSaveLovePoint_DateCommon(3, 10);
		Save.setSaveStoryIndex(4);
		Do("Scene_Main.onClickMain Btn_Start");
		// Six seconds let the entrance finish and the love check open at index 4.
		Host.Run(6f);
		Item_Boy_Love[] boys = One<Popup_LoveCheck>().BOY_;
		Assert.Equal("나영웅", boys[0].Label_Name.text);
		// Boy 0 with 25 choice points shows 50%, boy 1 with none 0%, and boy 3 with 10 choice and
		// 10 date-common points 100%. Only boy 3 is marked selected.
		Assert.Equal("50%", boys[0].Label_Progress_Percent.text);
		Assert.False(boys[0].Object_Select_On.activeSelf);
		Assert.Equal("0%", boys[1].Label_Progress_Percent.text);
		Assert.Equal("100%", boys[3].Label_Progress_Percent.text);
		Assert.True(boys[3].Object_Select_On.activeSelf);
		Do("Popup_LoveCheck.onClickYesNo Btn_Go_MyRoom");
		Assert.Equal(0, Count<Popup_LoveCheck>());
		// The heart button reopens the love check.
		Do("Scene_Room_Girl.onClickLoveHeart");
		Do("Popup_LoveCheck.onClickYesNo Btn_Go_BoyRoom");
		Host.Run(1f);
		Assert.Equal("Scene_Room_Boy", Scene);
	}

	[Fact]
	public void TheSummerCheckShowsTheGaugeAndTheLineWithTheNamesAndGoesToTheSummerBoysPlace()
	{
		ToMainMenu();
		Save.setSaveNameFirst("김");
		Save.setSaveNameSecund("하나");
		Save.setSaveSum_Quter(true);
		Save.setSaveSum_Boy(1);
		Save.setSaveLovePoint_Item("save_item_type_hero", -1, 30);
		Save.setSaveLovePoint_Item("save_item_type_boy", 1, 20);
		Save.setSaveStoryIndex(10);
		Do("Scene_Main.onClickMain Btn_Start");
		Host.Run(4f);
		Popup_SumCheck check = One<Popup_SumCheck>();
		// 50 / 110: 0.3 을 넘고 0.6 이하
		Assert.Equal("하나, 오늘 시간 있어?", check.Label_Talk_Ment.text);
		// 30 + 20 = 50 of 110 is about 0.4545: the middle line with only the second name, and the
		// off mark.
		Assert.InRange(check.Object_Progress.GetComponent<UIProgressBar>().value, 0.45f, 0.47f);
		Assert.True(check.Object_Sum_Off.activeSelf);
		Do("Popup_SumCheck.onClickYesNo Btn_Go_MyRoom");
		Assert.Equal(0, Count<Popup_SumCheck>());

		// Adding 60 summer points makes 110: the final line with both names, and the on mark.
		Save.setSaveLovePoint_Sum(1, 60);
		Do("Scene_Room_Girl.onClickLoveHeart");
		check = One<Popup_SumCheck>();
		Assert.Equal("김하나, 나랑 사귀자.", check.Label_Talk_Ment.text);
		Assert.True(check.Object_Sum_On.activeSelf);
		Do("Popup_SumCheck.onClickYesNo Btn_Go_BoyRoom");
		Host.Run(1f);
		// The boy room opens on boy 1 with his position and background.
		Scene_Room_Boy room = One<Scene_Room_Boy>();
		Assert.True(room.CH_BOY[1].activeSelf);
		Assert.False(room.CH_BOY[0].activeSelf);
		Assert.Equal(new Vector3(-336, -902, 0), room.Object_Ch.transform.localPosition);
		Assert.Equal("Images/00_background/bg59", room.msprite_Bg.sprite2D?.name);
	}

	// ---------- 룩 공유, 리뷰 ----------

	[Fact]
	public void SharingTheBoughtLookPaysTenGemsOnceOnTwitterAndOnceOnInstagram()
	{
		EnterRoom(1);
		// 열려 있는 패키지 팝업도 트윗 보상을 듣는다: 먼저 닫는다
		Do("Popup_Gold_Event.onClickClose");
		Gems(60);
		Do("Item_Girl.onClickItem Object_Item_1/Btn_Buy");
		Do("Popup_Buy_Look.onClickBuy Btn_Yes");
		// Buying with exactly 60 leaves 0, so each reward shows as a plain +10.
		Assert.Equal(0, Save.getGem());
		Popup_Look_Share share = One<Popup_Look_Share>();
		// 트위터는 첫 탭에 로그인만 하고, 다음 탭에 올린다
		Do("Popup_Look_Share.onClickSns Btn_Twitter");
		Assert.Empty(AndroidTwitterManager.Posts);
		Do("wait 1");
		Do("Popup_Look_Share.onClickSns Btn_Twitter");
		Assert.Single(AndroidTwitterManager.Posts);
		Assert.Equal(10, Save.getGem());
		// The reward is saved as an event under the outfit id, and the Twitter button hides.
		Assert.True(Save.getSaveEvent("11002"));
		Assert.False(share.Object_Twitter.activeSelf);
		Assert.Equal("10 큐빅", One<Popup_Get_Item>().Label_Item_Name.text);
		Do("wait 1");
		Do("Popup_Look_Share.onClickSns Btn_Twitter");
		// A third tap posts nothing more.
		Assert.Single(AndroidTwitterManager.Posts);
		Do("wait 1");
		Do("Popup_Look_Share.onClickSns Btn_Insta");
		Do("wait 1");
		Do("Popup_Look_Share.onClickSns Btn_Insta");
		Assert.Single(SPInstagram.Posts);
		// Instagram also takes two taps, posts once and pays 10 more: 20.
		Assert.Equal(20, Save.getGem());
		Assert.False(share.Object_Insta.activeSelf);
	}

	[Fact]
	public void TheReviewPromptsNoClosesAndYesSavesTheFlagAndOpensTheStore()
	{
		EnterRoom(3);
		Do("Popup_Review.onClickYesNo Btn_No");
		Assert.Equal(0, Count<Popup_Review>());
		// No closes the review without saving the flag or opening a URL.
		Assert.False(Save.getSaveReview());
		Assert.Empty(Application.OpenedURLs);
		Save.setSaveStoryIndex(5);
		Reenter();
		Save.setSaveStoryIndex(7);
		Reenter();
		// After re-entering at indices 5 and then 7, the review is open again.
		Do("Popup_Review.onClickYesNo Btn_Yes");
		Assert.Equal(0, Count<Popup_Review>());
		Assert.True(Save.getSaveReview());
		// Yes saves the flag and opens the store's review page once.
		Assert.Equal(new[] { "https://store.example/review" }, Application.OpenedURLs);
	}

	// ---------- 남주 방 ----------

	[Fact]
	public void TheBoyRoomSwitchesTheBoyDressesHimAndReturnsToTheHeroinesRoom()
	{
		EnterRoom(5);
		Gems(100);
		Do("Scene_Room_Girl.onClickRobby Btn_Room_Boy");
		Host.Run(1f);
		Scene_Room_Boy room = One<Scene_Room_Boy>();
		// The boy room starts on boy 0 in his first outfit.
		Assert.Equal("Images/Character/Ch/b1/item_boy1_1", Sprite(room.BOY_[0].CH_BOY[0], "Body"));
		Do("Scene_Room_Boy.onClickBoyOnOff Boy_2/Btn_Boy");
		Assert.True(room.Btn_Boy_On[2].activeSelf);
		Assert.False(room.Btn_Boy_On[0].activeSelf);
		Assert.True(room.CH_BOY[2].activeSelf);
		Assert.False(room.CH_BOY[0].activeSelf);
		// Switching to boy 2 changes the buttons, the character, its position and the background.
		Assert.Equal(new Vector3(-352, -920, 0), room.Object_Ch.transform.localPosition);
		Assert.Equal("Images/00_background/bg43", room.msprite_Bg.sprite2D.name);
		Assert.Equal("Images/Character/Ch/b3/item_boy3_1", Sprite(room.BOY_[2].CH_BOY[2], "Body"));
		// The cards show boy 2's wardrobe: card 0 worn, card 2 priced 80.
		Assert.True(Card(0).Item_Check_On.activeSelf);
		Assert.Equal("80", Card(2).Label_Price.text);

		Do("Item_Girl.onClickItem Object_Item_2/Btn_Buy");
		Do("Popup_Buy_Look.onClickBuy Btn_Yes");
		// 100 - 80 = 20. Outfit 14003 is owned, adds 10 love points to boy 2 and is worn.
		Assert.Equal(20, Save.getGem());
		Assert.True(Save.getSaveItem("14003"));
		Assert.Equal(10, Save.getSaveLovePoint_Item("save_item_type_boy", 2));
		Assert.Equal("Images/Character/Ch/b3/item_boy3_3", Sprite(room.BOY_[2].CH_BOY[2], "Body"));
		Assert.True(Card(2).Item_Check_On.activeSelf);
		Do("Popup_Look_Share.onClickClose");
		// Closing the share popup leaves no got-item popup open.
		Assert.Equal(0, Count<Popup_Get_Item>());

		Do("Item_Girl.onClickItemOnOff Object_Item_0/Object_Item_Check/Btn_OnOff");
		// Card 0's toggle puts boy 2 back into his first outfit and clears card 2's mark.
		Assert.Equal("item_boy3_1", Save.getSaveEquipItem_BOY(2));
		Assert.Equal("Images/Character/Ch/b3/item_boy3_1", Sprite(room.BOY_[2].CH_BOY[2], "Body"));
		Assert.False(Card(2).Item_Check_On.activeSelf);

		Do("Scene_Room_Boy.onClickMyRoom");
		// One second covers the return transition to the heroine's room.
		Host.Run(1f);
		Assert.Equal("Scene_Room_Girl", Scene);
	}
}
