/*
 * Drives the date and summer scenes with Do command strings and reads the results back from the
 * save singleton and from the active component of each type. Each test starts at the main menu and
 * seeds save values or gems directly. It then walks the room's story button into Scene_Date or
 * Scene_Sum. A purchase is checked by the gem drop, the saved item id and which of the slot's buy
 * and go buttons is shown. Giving up is checked by the story index and the cleared play type.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

/// <summary>Scene_Date and Scene_Sum: the passes and summer items, their buy popups, the choice of a boy and giving up.</summary>
public class DateSumTests : GameTest
{
	static UserInfoManager Save { get { return UserInfoManager.instance(); } }

	/// <summary>
	/// The first active component of type T, or null when none is active; the Assert.Null checks
	/// after a popup closes rely on that null.
	/// </summary>
	static T Active<T>() where T : Component { return (T)Host.ActiveComponents(typeof(T)).FirstOrDefault(); }

	/// <summary>The test menu's 10000 gems.</summary>
	static void Gems()
	{
		Do("Scene_Main.onClickTest Btn_Test");
		Do("Popup_Test.onClickTest Btn_Gold_Plus");
		Do("Popup_Test.onClickClose");
	}

	/// <summary>Into the room with Start, then its story button, which the saved play type sends to Scene_Date or Scene_Sum.</summary>
	static void ThroughTheRoom(int storyIndex, string playGame, string scene)
	{
		Save.setSaveStoryIndex(storyIndex);
		Save.setSavePlayGame(playGame);
		Do("Scene_Main.onClickMain Btn_Start");
		// The 1.5 and 2 second runs give each scene change time to finish before the scene name is
		// asserted.
		Host.Run(1.5f);
		Assert.Equal("Scene_Room_Girl", Scene);
		Do("Scene_Room_Girl.onClickRobby Btn_Story");
		Host.Run(2f);
		Assert.Equal(scene, Scene);
	}

	[Fact]
	public void ADatePassIsBoughtForGemsThenTheDateWithHimSavesHisDatePlaysHisEpisodeAndGoesBackToTheRoom()
	{
		ToMainMenu();
		Gems();
		// 에피소드 004_1 이 202 로 끝난 뒤의 저장
		ThroughTheRoom(3, "INGAME_TYPE_DATE", "Scene_Date");
		var date = Active<Scene_Date>();
		// On the fresh save all four slots show price 150 and only their buy buttons.
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal("150", date.Label_Price[i].text);
			Assert.True(date.mBtn_Date_Buy[i].activeSelf);
			Assert.False(date.mBtn_Date_Go[i].activeSelf);
		}

		// Btn_Item_1 is the slot at index 1, so every later check reads index 1: item 16002, boy
		// 1's equipped item and love point, and slot 1's buttons.
		Do("Scene_Date.onClickBuyItem Btn_Item_1");
		Assert.Equal("기재우 데이트 이용권", Active<Popup_Buy_Look>().Label_Item_Name.text);
		int gems = Save.getGem();
		Do("Popup_Buy_Look.onClickBuy Btn_Yes");
		Assert.Equal(gems - 150, Save.getGem());
		Assert.True(Save.getSaveItem("16002"));
		Assert.Equal("item_boy2_2", Save.getSaveEquipItem_BOY(1));
		Assert.Equal(5, Save.getSaveLovePoint_Item("save_item_type_boy", 1));
		Assert.False(date.mBtn_Date_Buy[1].activeSelf);
		Assert.True(date.mBtn_Date_Go[1].activeSelf);
		Assert.NotNull(Active<Popup_Look_Share>());
		Do("Popup_Look_Share.onClickClose");

		// Btn_Date1 is slot 1's go button, which the purchase above made visible.
		Do("Scene_Date.onClickDate Btn_Date1");
		Assert.Equal("기재우와(과) 데이트하시겠습니까?", Active<Popup_Date_Select>().Label_Date_Ment.text);
		Do("Popup_Date_Select.onClickDateYesNo Btn_Yes");
		Host.Run(1f);
		Assert.Equal("Scene_Ingame", Scene);
		Assert.Equal(1, Save.getSaveDate_Boy_Index());
		Assert.Equal("item_boy2_2", Save.getSaveEquipItem_BOY(1));
		Assert.Equal(20, Save.getSaveLovePoint_DateCommon(1));
		Assert.Equal("INGAME_TYPE_DATE_PLAY", Save.getSavePlayGame());
		Assert.NotNull(Active<Cover_Sum>());

		Host.Run(6f);
		// The Next clicks stop once the scene leaves Scene_Ingame, at most five of them, so no
		// click reaches the room scene.
		for (int i = 0; i < 5 && Scene == "Scene_Ingame"; i++) Do("Scene_Ingame.onClickNext");
		Host.Run(1f);
		Assert.Equal("Scene_Room_Girl", Scene);
		Assert.True(Save.getSaveItem("episode212"));
		// Finishing the date episode moves the story index from the seeded 3 to 4.
		Assert.Equal(4, Save.getSaveStoryIndex());
	}

	[Fact]
	public void APassTagWithTooFewGemsOpensTheEmptyGoldPopupAndSavesNothing()
	{
		ToMainMenu();
		Do("Scene_Main.onClickTest Btn_Test");
		// Scene_Date is opened from the test menu without the Gems call, so the buy below fails
		// for lack of gems.
		Do("Popup_Test.onClickTest Btn_DateSelect");
		Host.Run(2f);
		int gems = Save.getGem();
		// onClickBuyItem_Tag with Price_3 buys through the price tag of the slot at index 3, the
		// pass saved as item 16004.
		Do("Scene_Date.onClickBuyItem_Tag Price_3");
		Assert.Equal("오용운 데이트 이용권", Active<Popup_Buy_Look>().Label_Item_Name.text);
		Do("Popup_Buy_Look.onClickBuy Btn_Yes");
		Assert.NotNull(Active<Popup_Empty_Gold>());
		Assert.Null(Active<Popup_Buy_Look>());
		Assert.False(Save.getSaveItem("16004"));
		Assert.Equal(gems, Save.getGem());
		Assert.True(Active<Scene_Date>().mBtn_Date_Buy[3].activeSelf);
	}

	[Fact]
	public void GivingUpTheDateStaysOnYesAndMovesTheStoryOnWithoutADateOnNo()
	{
		ToMainMenu();
		ThroughTheRoom(3, "INGAME_TYPE_DATE", "Scene_Date");
		Do("Scene_Date.onClickGiveup");
		Assert.Equal("정말 아무하고도 데이트 안 할 거야? 다시 골라 볼래?", Active<Popup_Date_Giveup>().Label_Ch_Ment.text);
		// Yes answers the question about choosing again, so the player stays in Scene_Date and the
		// story index stays at 3.
		Do("Popup_Date_Giveup.onClickDateYesNo Btn_Yes");
		Assert.Null(Active<Popup_Date_Giveup>());
		Assert.Equal("Scene_Date", Scene);
		Assert.Equal(3, Save.getSaveStoryIndex());

		Do("Scene_Date.onClickGiveup");
		// No gives up: the story index goes from 3 to 4, the play type is emptied and the date boy
		// index is -1.
		Do("Popup_Date_Giveup.onClickDateYesNo Btn_No");
		Assert.Equal("Scene_Room_Girl", Scene);
		Assert.Equal(4, Save.getSaveStoryIndex());
		Assert.Equal("", Save.getSavePlayGame());
		Assert.Equal(-1, Save.getSaveDate_Boy_Index());
	}

	[Fact]
	public void ASummerItemIsBoughtForGemsThenChoosingHimSavesTheBranchAndGoesBackToTheRoom()
	{
		ToMainMenu();
		Gems();
		// 선택지와 데이트 공통으로 나영웅의 호감도가 가득 찼다; 에피소드 006 이 203 으로 끝난 뒤의 저장
		Save.setSaveLovePoint_Choice(0, 30);
		Save.setSaveLovePoint_DateCommon(0, 20);
		ThroughTheRoom(5, "INGAME_TYPE_SUM_SELECT", "Scene_Sum");
		var sum = Active<Scene_Sum>();
		for (int i = 0; i < 4; i++) Assert.Equal("300", sum.Label_Price[i].text);
		// Slot 0 shows its go button without a purchase, matching the full love points seeded for
		// boy 0, while slot 2 still needs buying.
		Assert.True(sum.mBtn_Sum_Go[0].activeSelf);
		Assert.False(sum.mBtn_Sum_Buy[0].activeSelf);
		Assert.True(sum.mBtn_Sum_Buy[2].activeSelf);
		Assert.False(sum.mBtn_Sum_Go[2].activeSelf);

		Do("Scene_Sum.onClickBuyItem Btn_Item_2");
		Assert.Equal("캠퍼스 배경 벽지", Active<Popup_Buy_Sum>().Label_Name.text);
		int gems = Save.getGem();
		Do("Popup_Buy_Sum.onClickYesNo Btn_Yes");
		Assert.Equal(gems - 300, Save.getGem());
		Assert.True(Save.getSaveItem("18003"));
		Assert.True(sum.mBtn_Sum_Go[2].activeSelf);
		Assert.False(sum.mBtn_Sum_Buy[2].activeSelf);
		Assert.Equal("캠퍼스 배경 벽지", Active<Popup_Get_Item>().Label_Item_Name.text);

		Do("Scene_Sum.onClickDate Btn_Sum_2");
		Assert.Equal("여민제와(과) 여름을 보내시겠습니까?", Active<Popup_Sum_Select>().Label_Date_Ment.text);
		// Choosing a boy in summer goes straight back to the room rather than into Scene_Ingame,
		// saving sum boy 2, INGAME_TYPE_SUM_PLAY and story index 6 from the seeded 5.
		Do("Popup_Sum_Select.onClickDateYesNo Btn_Yes");
		Assert.Equal("Scene_Room_Girl", Scene);
		Assert.Equal(2, Save.getSaveSum_Boy());
		Assert.True(Save.getSaveSum_Quter());
		Assert.Equal("INGAME_TYPE_SUM_PLAY", Save.getSavePlayGame());
		Assert.Equal(6, Save.getSaveStoryIndex());
	}

	[Fact]
	public void ASummerItemWithTooFewGemsOpensTheEmptyGoldPopupAndGivingUpMovesTheStoryOn()
	{
		ToMainMenu();
		ThroughTheRoom(5, "INGAME_TYPE_SUM_SELECT", "Scene_Sum");
		// Without the Gems call slot 1's price cannot be paid, so item 18002 stays unsaved.
		Do("Scene_Sum.onClickBuyItem Btn_Item_1");
		Do("Popup_Buy_Sum.onClickYesNo Btn_Yes");
		Assert.NotNull(Active<Popup_Empty_Gold>());
		Assert.False(Save.getSaveItem("18002"));
		Do("Popup_Empty_Gold.onClickClose");

		// Giving up summer moves the story index from 5 to 6 as the date giveup does, and leaves
		// the quarter flag false.
		Do("Scene_Sum.onClickGiveup");
		Do("Popup_Date_Giveup.onClickDateYesNo Btn_No");
		Assert.Equal("Scene_Room_Girl", Scene);
		Assert.Equal(6, Save.getSaveStoryIndex());
		Assert.Equal("", Save.getSavePlayGame());
		Assert.False(Save.getSaveSum_Quter());
	}

	[Fact]
	public void TheChoicePassPopupShowsThePassName()
	{
		ToMainMenu();
		// The popup is opened directly with the Item_Choice XML and index 1, without any scene,
		// and must show that pass's name and its price of 30.
		PopupManager.Instance.openPopup_Buy_Date(XmlParser.Read<xmlItemData>("Data/Xml/Choice/Item_Choice", false, false), 1);
		var popup = Active<Popup_Buy_Date>();
		Assert.Equal("기재우 여름 프리패스", popup.Label_Name.text);
		Assert.Equal("30", popup.Label_Price.text);
	}
}
