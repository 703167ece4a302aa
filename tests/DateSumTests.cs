using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

/// <summary>Scene_Date and Scene_Sum: the passes and summer items, their buy popups, the choice of a boy and giving up.</summary>
public class DateSumTests : GameTest
{
	static UserInfoManager Save { get { return UserInfoManager.instance(); } }

	static T Active<T>() where T : Component { return (T)Host.ActiveComponents(typeof(T)).FirstOrDefault(); }

	/// <summary>From a clean save to the main menu, then the test menu's gems and scene button.</summary>
	static void ToMain()
	{
		Boot();
		Host.Run(1f);
		Do("Scene_Permission.onClickPermission Btn_Permission");
		Do("Popup_AccountCheck.onClickPermission Btn_Permission");
		Host.Run(14f);
		Assert.Equal("Scene_Main", Scene);
	}

	static void FromTestMenu(string button, bool gems)
	{
		Do("Scene_Main.onClickTest Btn_Test");
		if (gems) Do("Popup_Test.onClickTest Btn_Gold_Plus");
		Do("Popup_Test.onClickTest " + button);
		Host.Run(2f);
	}

	[Fact]
	public void ADatePassIsBoughtForGemsThenTheDateWithHimSavesHisDateAndPlaysHisEpisode()
	{
		ToMain();
		FromTestMenu("Btn_DateSelect", true);
		Assert.Equal("Scene_Date", Scene);
		var date = Active<Scene_Date>();
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal("150", date.Label_Price[i].text);
			Assert.True(date.mBtn_Date_Buy[i].activeSelf);
			Assert.False(date.mBtn_Date_Go[i].activeSelf);
		}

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

		Do("Scene_Date.onClickDate Btn_Date1");
		var select = Active<Popup_Date_Select>();
		Assert.Equal("기재우와(과) 데이트하시겠습니까?", select.Label_Date_Ment.text);
		Do("Popup_Date_Select.onClickDateYesNo Btn_Yes");
		Host.Run(1f);
		Assert.Equal("Scene_Ingame", Scene);
		Assert.Equal(1, Save.getSaveDate_Boy_Index());
		Assert.Equal("item_boy2_2", Save.getSaveEquipItem_BOY(1));
		Assert.Equal(20, Save.getSaveLovePoint_DateCommon(1));
		Assert.Equal("INGAME_TYPE_DATE_PLAY", Save.getSavePlayGame());
		Assert.DoesNotContain(Host.Log, l => l.Contains("no file Data/Xml/Story/Date/episode212"));
	}

	[Fact]
	public void APassTagWithTooFewGemsOpensTheEmptyGoldPopupAndSavesNothing()
	{
		ToMain();
		FromTestMenu("Btn_DateSelect", false);
		int gems = Save.getGem();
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
		ToMain();
		// 에피소드 004_1 이 202 로 끝난 뒤의 저장
		Save.setSaveStoryIndex(3);
		Save.setSavePlayGame("INGAME_TYPE_DATE");
		FromTestMenu("Btn_DateSelect", false);

		Do("Scene_Date.onClickGiveup");
		Assert.Equal("정말 아무하고도 데이트 안 할 거야? 다시 골라 볼래?", Active<Popup_Date_Giveup>().Label_Ch_Ment.text);
		Do("Popup_Date_Giveup.onClickDateYesNo Btn_Yes");
		Assert.Null(Active<Popup_Date_Giveup>());
		Assert.Equal("Scene_Date", Scene);
		Assert.Equal(3, Save.getSaveStoryIndex());

		Do("Scene_Date.onClickGiveup");
		Do("Popup_Date_Giveup.onClickDateYesNo Btn_No");
		Assert.Equal("Scene_Main", Scene);
		Assert.Equal(4, Save.getSaveStoryIndex());
		Assert.Equal("", Save.getSavePlayGame());
		Assert.Equal(-1, Save.getSaveDate_Boy_Index());
	}

	/// <summary>The room as it is when episode 006 has ended with 203: the router pushes Scene_Sum over it.</summary>
	static void ToSummerOverTheRoom()
	{
		Save.setSaveNameFirst("김");
		Save.setSaveNameSecund("하나");
		Save.setSaveStoryIndex(5);
		Save.setSavePlayGame("INGAME_TYPE_SUM_SELECT");
		Do("Scene_Main.onClickMain Btn_Start");
		Assert.Equal("Scene_Room_Girl", Scene);
		// 방의 카드(씬 내용)는 이 스탠드인에 없어 방의 Start 가 라우터를 열지 못한다: 라우터가 하듯 Scene_Sum 을 push 한다
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Sum", null);
		Host.Run(2f);
		Assert.Equal("Scene_Sum", Scene);
	}

	[Fact]
	public void ASummerItemIsBoughtForGemsThenChoosingHimSavesTheBranchAndGoesBackToTheRoom()
	{
		ToMain();
		Do("Scene_Main.onClickTest Btn_Test");
		Do("Popup_Test.onClickTest Btn_Gold_Plus");
		// 선택지와 데이트 공통으로 나영웅의 호감도가 가득 찼다
		Save.setSaveLovePoint_Choice(0, 30);
		Save.setSaveLovePoint_DateCommon(0, 20);
		ToSummerOverTheRoom();
		var sum = Active<Scene_Sum>();
		for (int i = 0; i < 4; i++) Assert.Equal("300", sum.Label_Price[i].text);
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
		ToMain();
		ToSummerOverTheRoom();
		Do("Scene_Sum.onClickBuyItem Btn_Item_1");
		Do("Popup_Buy_Sum.onClickYesNo Btn_Yes");
		Assert.NotNull(Active<Popup_Empty_Gold>());
		Assert.False(Save.getSaveItem("18002"));
		Do("Popup_Empty_Gold.onClickClose");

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
		ToMain();
		var list = new List<xmlItemData> { new xmlItemData(), new xmlItemData { look_id = "p", look_name = "기재우 선택지 이용권", look_price = "120", look_sum_point = "3" } };
		PopupManager.Instance.openPopup_Buy_Date(list, 1);
		var popup = Active<Popup_Buy_Date>();
		Assert.Equal("기재우 선택지 이용권", popup.Label_Name.text);
		Assert.Equal("120", popup.Label_Price.text);
	}
}
