/*
 * Reads stories in Scene_Ingame. ToRoom saves a heroine's name and a story index and enters the
 * room. Read saves the play type and pushes Scene_Ingame with an INGAME_TYPE parameter. The story
 * advances through onClickNext, the choice panel, the hint and skip buttons, and Escape or the
 * back popup. Each outcome is checked both in visible labels and sprites and in the save
 * singleton, whose story index, row index, love points and items carry over between reads. Timed
 * waits let covers and panels finish before the next input.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

/// <summary>스토리 읽기: Scene_Ingame 과 선택지, 힌트, 스킵, 에피소드 끝, 나가기, 엔딩 일러스트</summary>
public class IngameTests : GameTest
{
	/// <summary>
	/// Save singleton. It is shared by every read in a test, so progress written by one Read is
	/// what the next Read resumes from.
	/// </summary>
	static UserInfoManager U { get { return UserInfoManager.instance(); } }
	/// <summary>
	/// Single throws unless exactly one Scene_Ingame is active, so any use outside a read fails
	/// loudly.
	/// </summary>
	static Scene_Ingame Ingame { get { return (Scene_Ingame)Host.ActiveComponents(typeof(Scene_Ingame)).Single(); } }
	static bool IsOpen<T>() { return Host.ActiveComponents(typeof(T)).Any(); }
	/// <summary>선택지 패널이 열렸다: 씬의 Choice_Panel_ 틀 말고 그 복사본이 떠 있다</summary>
	static bool ChoiceOpen { get { return Host.ActiveComponents(typeof(Choice_Panel)).Count() > 1; } }
	/// <summary>
	/// Takes the last listed active component of type T. The tests use it to reach the popup or
	/// panel copy they have just opened.
	/// </summary>
	static T Top<T>() where T : Component { return (T)Host.ActiveComponents(typeof(T)).Last(); }
	/// <summary>
	/// Name of the background's sprite, compared against resource paths such as the background
	/// images.
	/// </summary>
	static string Background { get { return Ingame.mSprite_Background.GetComponent<UI2DSprite>().sprite2D.name; } }

	/// <summary>깨끗한 저장에서 메인까지, 그리고 메인의 시작 버튼으로 방에 들어간다 (이름과 진행은 그 전에 저장된 것으로)</summary>
	static void ToRoom(int storyIndex)
	{
		ToMainMenu();
		// Both name parts are saved before entering the room, so no name popup appears and lines
		// show this name.
		U.setSaveNameFirst("김");
		U.setSaveNameSecund("하나");
		U.setSaveStoryIndex(storyIndex);
		Do("Scene_Main.onClickMain Btn_Start");
		Assert.Equal("Scene_Room_Girl", Scene);
	}

	/// <summary>방의 버튼이 하듯이 놀이 종류를 저장하고 Scene_Ingame 을 그 데이터로 올린다</summary>
	static void Read(string type, string playGame)
	{
		// The play type is saved before the push, as the room's buttons do. Bonus, idol and replay
		// reads pass an empty play type.
		U.setSavePlayGame(playGame);
		// The type string is passed unchanged, including suffixes such as "@209" that select a
		// particular ending or entry.
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Ingame", new Dictionary<string, object> { { "INGAME_TYPE", type } });
		// Steps single frames, at most 60, until the scene is active, then runs one more second.
		// If it never opens, the later Ingame lookup fails.
		for (int i = 0; i < 60 && !IsOpen<Scene_Ingame>(); i++) Host.Step();
		Host.Run(1f);
	}

	/// <summary>Next 로 끝까지 읽는다; 선택지가 열리면 첫 번째를 고른다</summary>
	static void ReadToEnd()
	{
		// Stops after 30 rounds, when the scene is no longer Scene_Ingame, or when an ending
		// illustration opens, which is how a happy ending finishes.
		for (int i = 0; i < 30 && Scene == "Scene_Ingame" && !IsOpen<Popup_Illust>(); i++)
		{
			// Uses the same 2.5 s before a pick and 4 s after it as the choice tests. The first
			// option is always taken.
			if (ChoiceOpen) { Host.Run(2.5f); Do("Choice_Panel.onClickChoice Btn_C_0"); Host.Run(4f); }
			else Do("Scene_Ingame.onClickNext");
		}
	}

	[Fact]
	public void TheProloguePassesItsCoverShowsTheNamedHeroineAndReplacesItselfWithTheRoom()
	{
		ToMainMenu();
		Do("Scene_Main.onClickMain Btn_Start");
		Do("Popup_Input_Name.First_Name 김");
		Do("Popup_Input_Name.Snd_Name 하나");
		Do("Popup_Input_Name.onClickYesNo Btn_Yes");
		Host.Run(1f);
		Assert.Equal("Scene_Ingame", Scene);
		Assert.True(IsOpen<Cover_Ingame>());
		// The message stays empty while the cover is shown. The first line appears after the
		// six-second run.
		Assert.Equal("", Ingame.Label_Message.text);

		Host.Run(6f);
		Assert.False(IsOpen<Cover_Ingame>());
		// The full name is the two saved parts joined without a space, and lines insert the given
		// name.
		Assert.Equal("김하나", Ingame.Label_Name.text);
		Assert.Equal("오늘부터 새 학교야. 다들 나를 하나(이)라고 불러.", Ingame.Label_Message.text);
		Assert.Equal("Images/00_background/bg01", Background);
		Assert.Equal("ingame_story01", AudioController.CurrentMusic);
		Assert.Equal("Images/Character/Ch/g1/g1_face1", Ingame.Ch_Pivot_C.transform.GetChild(0).GetComponent<CharcaterManager>().CH_HROE.transform.Find("Face").GetComponent<UI2DSprite>().sprite2D.name);

		// 프롤로그의 나가기 팝업은 프롤로그 문구이고, 예는 머문다
		Host.PressKey(KeyCode.Escape);
		Host.Run(0.5f);
		Assert.Equal("프롤로그를 계속 볼까요?\n그만두면 다음에 처음부터 다시 봐요.", Top<Popup_Ingame_Back>().Label_Ment.text);
		// In the prologue, Yes on the back popup stays in the story, and the next Next continues
		// from the same line.
		Do("Popup_Ingame_Back.onClickYesNo Btn_Yes");
		Assert.False(IsOpen<Popup_Ingame_Back>());

		Do("Scene_Ingame.onClickNext");
		Assert.Equal("하나, 혹시 길 잃었어? 교무실은 저쪽이야.", Ingame.Label_Message.text);
		Do("Scene_Ingame.onClickNext");
		Do("Scene_Ingame.onClickNext");
		Host.Run(0.5f);
		Assert.Equal("Scene_Room_Girl", Scene);
		// Two scenes remain after the prologue's last line, so the room replaced Scene_Ingame
		// instead of being pushed on top of it.
		Assert.Equal(2, BCSceneManager.Instance.SceneCount());
		Assert.Equal(0, U.getSaveStoryIndex());
		Assert.True(U.getSaveItem("episode000"));
	}

	[Fact]
	public void AStoryEpisodeSavesTheRowOnNextAndResumesThereWithoutACoverAfterLeaving()
	{
		ToRoom(0);
		Read("INGAME_TYPE_STORY", "INGAME_TYPE_STORY");
		Assert.Equal("EP.1", Top<Cover_Ingame>().Label_EP_Cnt.text);
		Host.Run(6f);
		Assert.Equal("기재우", Ingame.Label_Name.text);
		Assert.Equal("안녕, 전학생? 난 기재우야.", Ingame.Label_Message.text);
		Assert.Equal("Images/00_background/bg02", Background);
		Assert.Equal("ingame_story01", AudioController.CurrentMusic);
		Assert.Equal("CH_HERO(Clone)", Ingame.Ch_Pivot_L.transform.GetChild(0).name);
		Assert.Equal("CH_BOY_1(Clone)", Ingame.Ch_Pivot_R.transform.GetChild(0).name);
		// The saved row index moves with each line: 1 on the first line and 2 after one Next. A
		// later read resumes from it.
		Assert.Equal(1, U.getSaveIngameIndex());

		Do("Scene_Ingame.onClickNext");
		Assert.Equal("김하나", Ingame.Label_Name.text);
		Assert.Equal("반가워. 나는 김하나(이)야.", Ingame.Label_Message.text);
		Assert.Equal(2, U.getSaveIngameIndex());

		Host.PressKey(KeyCode.Escape);
		Host.Run(0.5f);
		Assert.Equal("스토리를 계속 읽을까요?\n그만두면 읽은 곳까지 저장돼요.", Top<Popup_Ingame_Back>().Label_Ment.text);
		Do("Popup_Ingame_Back.onClickYesNo Btn_No");
		Assert.Equal("Scene_Room_Girl", Scene);

		Read("INGAME_TYPE_STORY", "INGAME_TYPE_STORY");
		// Resuming after leaving skips the cover and restores the saved row's line, background and
		// music straight away.
		Assert.False(IsOpen<Cover_Ingame>());
		Assert.Equal("반가워. 나는 김하나(이)야.", Ingame.Label_Message.text);
		Assert.Equal("Images/00_background/bg02", Background);
		Assert.Equal("ingame_story01", AudioController.CurrentMusic);

		Do("Scene_Ingame.onClickIngameBack");
		Assert.True(IsOpen<Popup_Ingame_Back>());
	}

	[Fact]
	public void AChoiceAddsItsPointsOnceShowsTheHeartAndGoesOnInItsBranchAlsoAfterLeaving()
	{
		ToRoom(0);
		Read("INGAME_TYPE_STORY", "INGAME_TYPE_STORY");
		Host.Run(6f);
		Do("Scene_Ingame.onClickNext");
		Do("Scene_Ingame.onClickNext");
		Choice_Panel panel = Top<Choice_Panel>();
		// Two Nexts reach row 3, the choice row. It has two options, and the third button is
		// hidden.
		Assert.Equal(3, U.getSaveIngameIndex());
		Assert.Equal("나영웅과 먹는다", panel.mBtn_Choice[0].transform.Find("Label_Choice_0").GetComponent<UILabel>().text);
		Assert.Equal("기재우와 먹는다", panel.mBtn_Choice[1].transform.Find("Label_Choice_1").GetComponent<UILabel>().text);
		Assert.False(panel.mBtn_Choice[2].activeSelf);

		Host.Run(2.5f);
		Do("Choice_Panel.onClickChoice Btn_C_1");
		// Picking the second option adds 5 to its love slot (1) and leaves slot 0 at 0. The heart
		// panel shows the same 5.
		Assert.Equal(5, U.getSaveLovePoint_Choice(1));
		Assert.Equal(0, U.getSaveLovePoint_Choice(0));
		// 고른 선택지(2번)의 갈래 첫 줄이 이어 읽을 줄이다
		Assert.Equal(6, U.getSaveIngameIndex());
		Hart_Panel heart = Top<Hart_Panel>();
		Assert.Equal("5", heart.Label_Point.text);
		Assert.Equal("img_love_p7_02", heart.Object_Heart_Ch.GetComponent<UISprite>().spriteName);

		Host.Run(4f);
		Assert.False(ChoiceOpen);
		Assert.Equal("좋아, 매점에 가자.", Ingame.Label_Message.text);

		// 고른 바로 뒤에 나갔다 돌아와도 그 갈래에서 이어진다
		Host.PressKey(KeyCode.Escape);
		Host.Run(0.5f);
		Do("Popup_Ingame_Back.onClickYesNo Btn_No");
		Read("INGAME_TYPE_STORY", "INGAME_TYPE_STORY");
		Assert.Equal("좋아, 매점에 가자.", Ingame.Label_Message.text);
		Do("Scene_Ingame.onClickNext");
		Assert.Equal("즐거운 점심시간이었어.", Ingame.Label_Message.text);
		Do("Scene_Ingame.onClickNext");
		Assert.Equal("Scene_Room_Girl", Scene);
		// Two lines after the branch start end the episode, and the story index advances from 0 to
		// 1.
		Assert.Equal(1, U.getSaveStoryIndex());

		// 같은 이야기의 같은 선택지를 다시 지나면 점수는 더해지지 않는다
		U.setSaveStoryIndex(0);
		Read("INGAME_TYPE_STORY", "INGAME_TYPE_STORY");
		Host.Run(6f);
		ReadToEnd();
		// Replaying the episode with the first option picked changes neither slot: slot 0 stays 0
		// and slot 1 stays 5.
		Assert.Equal(0, U.getSaveLovePoint_Choice(0));
		Assert.Equal(5, U.getSaveLovePoint_Choice(1));
	}

	[Fact]
	public void ASummerOptionLockedBehindTheItemOpensTheBuyPopupAndIsPickedOnceBought()
	{
		ToRoom(6);
		U.setSaveSum_Quter(true);
		U.setSaveSum_Boy(0);
		U.setMinusGem(U.getGem());
		// The balance is set to exactly 20, below the option's price of 30, so the first attempt
		// must fail.
		U.setAddGem(20);
		Read("INGAME_TYPE_SUM_PLAY", "INGAME_TYPE_SUM_PLAY");
		Assert.Equal("나영웅", Top<Cover_Sum>().Label_Nema.text);
		Host.Run(8f);
		Assert.Equal("여름 1일째, 오늘은 뭐 할까?", Ingame.Label_Message.text);
		Do("Scene_Ingame.onClickNext");
		Host.Run(3f);
		Choice_Panel panel = Top<Choice_Panel>();
		GameObject price = panel.mBtn_Choice[1].transform.Find("Price").gameObject;
		Assert.True(price.activeSelf);
		Assert.Equal("30", price.transform.Find("Label_Price").GetComponent<UILabel>().text);

		Do("Choice_Panel.onClickChoice Btn_C_1");
		Assert.Contains("나영웅", Top<Popup_Buy_Date>().Label_Ment.text);
		Do("Popup_Buy_Date.onClickYesNo Btn_Yes");
		Assert.True(IsOpen<Popup_Empty_Gold>());
		// A failed purchase leaves the gems at 20 and the item unowned, and the empty-gold popup
		// opens instead.
		Assert.Equal(20, U.getGem());
		Assert.False(U.getSaveItem("12005"));
		Do("Popup_Empty_Gold.onClickClose");

		U.setAddGem(100);
		Do("Choice_Panel.onClickChoice Btn_C_1");
		Do("Popup_Buy_Date.onClickYesNo Btn_Yes");
		// After adding 100, the balance of 120 minus the price of 30 leaves 90. The item is saved,
		// equipped for boy 0, and its price badge hidden.
		Assert.Equal(90, U.getGem());
		Assert.True(U.getSaveItem("12005"));
		Assert.Equal("item_boy1_5", U.getSaveEquipItem_BOY(0));
		Assert.False(price.activeSelf);
		Do("Popup_Look_Share.onClickClose");

		Do("Choice_Panel.onClickChoice Btn_C_1");
		// Picking the bought option adds its 15 summer points. Only the template heart panel stays
		// active, so this pick opens no heart copy.
		Assert.Equal(15, U.getSaveLovePoint_Sum(0));
		Host.Run(1f);
		Assert.Single(Host.ActiveComponents(typeof(Hart_Panel))); // 틀의 것만
		Assert.False(ChoiceOpen);
		Assert.Equal("불꽃놀이라니, 최고야!", Ingame.Label_Message.text);
	}

	[Fact]
	public void TheHintOnATwoOptionSummerChoiceShowsBothOptionsSummerPoints()
	{
		ToRoom(6);
		U.setSaveSum_Quter(true);
		U.setSaveSum_Boy(0);
		// The hint item is owned beforehand, so the hint click shows points directly without a buy
		// popup.
		U.setSaveItem("17001", true);
		Read("INGAME_TYPE_SUM_PLAY", "INGAME_TYPE_SUM_PLAY");
		Host.Run(8f);
		Do("Scene_Ingame.onClickNext");
		Host.Run(3f);
		Choice_Panel panel = Top<Choice_Panel>();
		Do("Choice_Panel.onClickHint");
		Assert.Equal("talk_box_p7_03_01", panel.mBtn_Choice[1].transform.Find("Sum").GetComponent<UISprite>().spriteName);
		Assert.Equal("15", panel.Label_Point_Sum[1].text);
		// The two summer options show 15 and 0, and the log check shows the point labels did not
		// fail to format.
		Assert.Equal("0", panel.Label_Point_Sum[2].text);
		Assert.DoesNotContain(Host.Log, l => l.Contains("FormatException"));
	}

	[Fact]
	public void TheHintIsBoughtForItsGemsOrAskedForMoreAndThenShowsEachOptionsPoints()
	{
		ToRoom(1);
		U.setMinusGem(U.getGem());
		U.setAddGem(100);
		Read("INGAME_TYPE_STORY", "INGAME_TYPE_STORY");
		Host.Run(6f);
		Do("Scene_Ingame.onClickNext");
		Host.Run(0.5f);
		Do("Scene_Ingame.onClickNext");
		Host.Run(2.5f);
		Choice_Panel panel = Top<Choice_Panel>();

		Do("Choice_Panel.onClickHint");
		Do("Popup_Buy_Hint.onClickHint Btn_Yes");
		// The balance of 100 is below the hint's 120, so buying opens the empty-gold popup and
		// grants no hint item.
		Assert.True(IsOpen<Popup_Empty_Gold>());
		Assert.False(U.getSaveItem("17001"));
		Do("Popup_Empty_Gold.onClickClose");

		U.setAddGem(100);
		Do("Choice_Panel.onClickHint");
		Do("Popup_Buy_Hint.onClickHint Btn_Yes");
		// After adding 100, the balance of 200 minus 120 leaves 80.
		Assert.Equal(80, U.getGem());
		Assert.True(U.getSaveItem("17001"));
		Assert.Equal("선택지 힌트을(를) 받았습니다!", Top<Popup_Get_Item>().Label_Item_Ment.text);
		Do("Popup_Get_Item.onClickClose");
		// Closing the reward popup does not reveal the points by itself. A further hint click is
		// needed.
		Assert.NotEqual("10", panel.Label_Point_Love[1].text);

		Do("Choice_Panel.onClickHint");
		string[] points = { "5", "10", "5" };
		for (int i = 0; i < 3; i++)
		{
			Assert.True(panel.mBtn_Choice[i].transform.Find("Love").gameObject.activeSelf);
			Assert.Equal("talk_box_p7_03_0" + (i + 2), panel.mBtn_Choice[i].transform.Find("Love").GetComponent<UISprite>().spriteName);
			Assert.Equal(points[i], panel.Label_Point_Love[i].text);
		}
		// Using the owned hint shows all three options' love points and charges nothing more; the
		// balance stays 80.
		Assert.Equal(80, U.getGem());
	}

	[Fact]
	public void SkipIsOfferedForAFinishedEpisodeOrTheTestFlagAndRunsToTheNextChoiceOrTheEnd()
	{
		ToRoom(0);
		Read("INGAME_TYPE_STORY", "INGAME_TYPE_STORY");
		// A first read of an unfinished episode, without the test flag, hides the skip button.
		Assert.False(Ingame.Btn_Skip.activeSelf);
		Host.Run(6f);
		Do("Scene_Ingame.onClickIngameBack");
		Do("Popup_Ingame_Back.onClickYesNo Btn_No");

		U.setSaveTestSkip(true);
		Read("INGAME_TYPE_STORY", "INGAME_TYPE_STORY");
		Host.Run(6f);
		Assert.True(Ingame.Btn_Skip.activeSelf);
		Do("Scene_Ingame.onClickSkip");
		Assert.True(ChoiceOpen);
		// Skip stops at the next choice, row 3, and does not jump past it.
		Assert.Equal(3, U.getSaveIngameIndex());
		Host.Run(2.5f);
		Do("Choice_Panel.onClickChoice Btn_C_0");
		Host.Run(4f);
		Do("Scene_Ingame.onClickSkip");
		// Skipping after the choice runs to the episode end, returning to the room with the story
		// index at 1.
		Assert.Equal("Scene_Room_Girl", Scene);
		Assert.Equal(1, U.getSaveStoryIndex());

		// 다 읽은 에피소드(끝 줄이 save_item_<id> 를 남긴다)는 테스트 표시 없이도 스킵을 보인다
		U.setSaveTestSkip(false);
		U.setSaveStoryIndex(0);
		Read("INGAME_TYPE_STORY", "INGAME_TYPE_STORY");
		Assert.True(Ingame.Btn_Skip.activeSelf);
	}

	[Fact]
	public void EpisodeEndsLeadToDateCommonModeTheDateAndTheSummerChoice()
	{
		ToRoom(3);
		Read("INGAME_TYPE_STORY", "INGAME_TYPE_STORY");
		Host.Run(6f);
		ReadToEnd();
		Assert.Equal("Scene_Room_Girl", Scene);
		Assert.Equal("INGAME_TYPE_DATE_COMMON_STORY", U.getSavePlayGame());
		// The episode end switches the play type to date-common mode, keeps the story index at 3,
		// resets the row to 0 and saves the episode item.
		Assert.Equal(3, U.getSaveStoryIndex());
		Assert.Equal(0, U.getSaveIngameIndex());
		Assert.True(U.getSaveItem("episode004"));

		Read("INGAME_TYPE_DATE_COMMON_STORY", "INGAME_TYPE_DATE_COMMON_STORY");
		Assert.Equal("DATE", Top<Cover_Ingame>().Label_EP_Cnt.text);
		Host.Run(6f);
		ReadToEnd();
		// The end of the date-common story pushes Scene_Date and saves the date play type.
		Assert.Equal("Scene_Date", Scene);
		Assert.Equal("INGAME_TYPE_DATE", U.getSavePlayGame());

		// Pops Scene_Date to return to the room before the next read.
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POP);
		Host.Run(1f);
		U.setSaveStoryIndex(5);
		Read("INGAME_TYPE_STORY", "INGAME_TYPE_STORY");
		Host.Run(6f);
		ReadToEnd();
		// Story 5 ends in the summer selection scene instead of the room.
		Assert.Equal("Scene_Sum", Scene);
		Assert.Equal("INGAME_TYPE_SUM_SELECT", U.getSavePlayGame());
		Assert.True(U.getSaveItem("episode006"));
	}

	[Fact]
	public void ANormalEndingResetsTheRunAndReturnsToTheMainMenu()
	{
		ToRoom(14);
		U.setSaveSum_Quter(true);
		U.setSaveSum_Boy(1);
		// The choice flag, summer points and choice points are all set beforehand so that each
		// reset below can be seen.
		U.setSaveChoice(7, 0, true);
		U.setSaveLovePoint_Sum(1, 40);
		U.setSaveLovePoint_Choice(1, 30);
		U.setSaveItem("18002", true);
		Read("INGAME_TYPE_ENDING@210", "INGAME_TYPE_ENDING");
		Assert.Equal("노멀 엔딩", Top<Cover_Ending>().Label_Title.text);
		Host.Run(7f);
		Assert.Equal("우리, 앞으로도 좋은 친구로 지내자.", Ingame.Label_Message.text);
		ReadToEnd();
		Assert.Equal("Scene_Main", Scene);
		Assert.Equal(-1, U.getSaveStoryIndex());
		Assert.Equal(-1, U.getSaveSum_Boy());
		Assert.False(U.getSaveSum_Quter());
		Assert.False(U.getSaveChoice(7, 0));
		Assert.Equal(0, U.getSaveLovePoint_Sum(1));
		// Choice love points are set to the slot's maximum instead of 0, while summer points
		// return to 0. Index, boy, quarter and play type are cleared.
		Assert.Equal(Integers.LOVE_MAX_POINT[1], U.getSaveLovePoint_Choice(1));
		Assert.Equal("", U.getSavePlayGame());
		Assert.True(U.getSaveItem("episode210"));
	}

	[Fact]
	public void AHappyEndingOpensItsIllustrationWhoseSharesPayTenGemsOnceEachAndClosesToTheMainMenu()
	{
		ToRoom(14);
		U.setSaveSum_Quter(true);
		U.setSaveSum_Boy(1);
		Read("INGAME_TYPE_ENDING@209", "INGAME_TYPE_ENDING");
		Assert.Equal("해피 엔딩", Top<Cover_Ending>().Label_Title.text);
		Host.Run(7f);
		ReadToEnd();
		Popup_Illust illust = Top<Popup_Illust>();
		Assert.Equal("Images/Illust/ending_illust_02", illust.Sprite_Illust.sprite2D.name);
		// The story index is already reset when the illustration opens, before it is closed.
		Assert.Equal(-1, U.getSaveStoryIndex());

		int gem = U.getGem();
		Do("Popup_Illust.onClickSNS Btn_Twitter");
		Assert.Equal(gem, U.getGem());
		Do("Popup_Illust.onClickSNS Btn_Twitter");
		// Each network pays on its second press: the first press pays nothing and the second pays
		// 10. The button then hides, and further presses add neither gems nor posts.
		Assert.Equal(gem + 10, U.getGem());
		Assert.False(illust.Btn_Twitter.activeSelf);
		Do("Popup_Illust.onClickSNS Btn_Twitter");
		Do("Popup_Illust.onClickSNS Btn_Insta");
		Do("Popup_Illust.onClickSNS Btn_Insta");
		Assert.Equal(gem + 20, U.getGem());
		Assert.Single(AndroidTwitterManager.Posts);
		Assert.Single(SPInstagram.Posts);

		Do("Popup_Illust.onClickClose");
		Assert.Equal("Scene_Main", Scene);
		// Closing the illustration returns to the main menu and records the illustration as owned.
		Assert.True(U.getSaveItem("ending_illust_02"));
	}

	[Fact]
	public void TheBonusStoryKeepsTheSceneOnMinusOneRowsAndLeavesAtOnceLikeIdolAndReplay()
	{
		ToRoom(2);
		// Passes an empty play type, and the story index saved by ToRoom stays 2 throughout.
		Read("INGAME_TYPE_BONUS", "");
		Assert.Equal("BONUS", Top<Cover_Ingame>().Label_EP_Cnt.text);
		Host.Run(6f);
		Assert.Equal("옷장이 가득 찼어! 오늘은 뭘 입을까?", Ingame.Label_Message.text);
		Do("Scene_Ingame.onClickNext");
		// "-1" 은 배경, 음악, 대사를 그대로 둔다; 얼굴과 고정 옷(11005)은 바뀐다
		Assert.Equal("Images/00_background/bg01", Background);
		Assert.Equal("ingame_room", AudioController.CurrentMusic);
		Assert.Equal("옷장이 가득 찼어! 오늘은 뭘 입을까?", Ingame.Label_Message.text);
		CharcaterManager hero = Ingame.Ch_Pivot_C.transform.GetChild(0).GetComponent<CharcaterManager>();
		Assert.Equal("Images/Character/Ch/g1/g1_face6", hero.CH_HROE.transform.Find("Face").GetComponent<UI2DSprite>().sprite2D.name);
		Assert.Equal("Images/Character/Ch/g1/item_girl1_5", hero.CH_HROE.transform.Find("Body").GetComponent<UI2DSprite>().sprite2D.name);

		Host.PressKey(KeyCode.Escape);
		Host.Run(0.5f);
		Assert.Equal("Scene_Room_Girl", Scene);
		Assert.False(IsOpen<Popup_Ingame_Back>());
		// Escape leaves the bonus story at once with no back popup, and the story index is
		// unchanged.
		Assert.Equal(2, U.getSaveStoryIndex());

		Read("INGAME_TYPE_IDOL@2", "");
		Assert.Equal("여민제", Top<Cover_Sum>().Label_Nema.text);
		Host.Run(8f);
		// The idol read's back button also leaves at once.
		Do("Scene_Ingame.onClickIngameBack");
		Assert.Equal("Scene_Room_Girl", Scene);

		Read("INGAME_TYPE_REPLAY@110", "");
		Host.Run(7f);
		ReadToEnd();
		Assert.Equal("Scene_Room_Girl", Scene);
		// The replay reads to its end and returns to the room without advancing the story index.
		Assert.Equal(2, U.getSaveStoryIndex());
	}
}
