/*
 * Exercises the record scene and the download scene. The save is built directly through
 * UserInfoManager before the record opens, and the tests cover tile locks, replays of seen endings
 * that return to the record, and buying a couple ending with gems. They also cover the boy profile
 * popup and the asset bundle download. Locked reads a tile's Lock child, LastToast reads the
 * newest toast, and ReadTheReplay steps through a replay with a bounded number of Next taps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

/// <summary>Scene_Record: the tiles, the clear illustration, replays, buying a couple ending, the profiles; and Scene_DownLoad.</summary>
public class RecordTests : GameTest
{
	static UserInfoManager Save { get { return UserInfoManager.instance(); } }

	static T Active<T>() where T : Component { return (T)Host.ActiveComponents(typeof(T)).FirstOrDefault(); }

	/// <summary>
	/// Takes the last active toast, so it checks the newest one; Last throws when no toast is open.
	/// </summary>
	static string LastToast() { return ((Popup_Toast)Host.ActiveComponents(typeof(Popup_Toast)).Last()).Label_Toast_Message.text; }

	/// <summary>
	/// A tile counts as locked while its Lock child is active.
	/// </summary>
	static bool Locked(GameObject tile) { return tile.transform.Find("Lock").gameObject.activeSelf; }

	/// <summary>
	/// The tiles are built from the save as it is when the record opens, so set the save before
	/// calling this.
	/// </summary>
	static Scene_Record ToRecord()
	{
		Do("Scene_Main.onClickMain Btn_Record");
		Assert.Equal("Scene_Record", Scene);
		return Active<Scene_Record>();
	}

	[Fact]
	public void TheRecordUnlocksFinishedEpisodesAndSeenEndingsAndKeepsTheClearIllustrationLocked()
	{
		ToMainMenu();
		Save.setSaveItem("episode001", true);
		Save.setSaveItem("episode004", true);
		Save.setSaveItem("episode303", true);
		Save.setSaveHappyEnding(2, true);
		Save.setSaveNormalEnding(1, true);
		var record = ToRecord();

		// Common tiles follow the saved episode items. episode001 and episode004 unlock indices 0
		// and 3, and the others stay locked; the sixth tile's label reads 6.
		Assert.Equal(new[] { false, true, true, false, true, true }, record.Object_EP_Common.Select(Locked));
		Assert.Equal("6", record.Object_EP_Common[5].transform.Find("Label").GetComponent<UILabel>().text);
		// episode303 unlocks only Object_2_EP[2]; its neighbour and the same index for boy 0 stay
		// locked.
		Assert.False(Locked(record.Object_2_EP[2]));
		Assert.True(Locked(record.Object_2_EP[3]));
		Assert.True(Locked(record.Object_0_EP[2]));
		// 커플 엔딩을 본 남주는 친구 엔딩도 본 것이 된다
		Assert.False(Locked(record.Object_2_EP[8]));
		Assert.True(record.Object_2_EP[8].transform.Find("Puzzle").gameObject.activeSelf);
		Assert.False(Locked(record.Object_2_EP[9]));
		Assert.True(Save.getSaveNormalEnding(2));
		// Boy 1 has only the normal ending, so 9 is open and 8 locked.
		Assert.True(Locked(record.Object_1_EP[8]));
		Assert.False(Locked(record.Object_1_EP[9]));
		Assert.True(Locked(record.Object_0_EP[9]));
		// Only boy 1, with the friend ending but not the couple one, gets a buy button, priced
		// 200.
		Assert.Equal(new[] { false, true, false, false }, record.Btn_ED_Buy.Take(4).Select(b => b.activeSelf));
		Assert.Equal("200", record.Label_Price[0].text);

		Do("Scene_Record.onClickClearIll");
		// Not every couple ending is seen, so the tap only toasts and no illustration opens.
		Assert.Equal("모든 커플 엔딩을 보면 열립니다.", LastToast());
		Assert.Null(Active<Popup_Illust>());
	}

	/// <summary>The ending's cover, then Next until the replay is over or its illustration opens.</summary>
	static void ReadTheReplay()
	{
		// Allows 1 s to enter the ingame scene with the ending cover and 7 s for the cover. Then
		// up to six Next taps follow, stopping early once the scene changes or the illustration
		// opens.
		Host.Run(1f);
		Assert.Equal("Scene_Ingame", Scene);
		Assert.NotNull(Active<Cover_Ending>());
		Host.Run(7f);
		for (int i = 0; i < 6 && Scene == "Scene_Ingame" && Active<Popup_Illust>() == null; i++) Do("Scene_Ingame.onClickNext");
		Host.Run(1f);
	}

	[Fact]
	public void AFriendEndingSeenIsReplayedFromTheRecordAndEndsBackThereAndOneNotSeenGivesAToast()
	{
		ToMainMenu();
		Save.setSaveNormalEnding(0, true);
		ToRecord();
		Do("Scene_Record.onClickEnding 1/Friend/Btn_ED_Friend");
		// Boy 1's friend ending is not saved, so the tap only toasts and the scene stays.
		Assert.Equal("엔딩을 보시면 다시 보실 수 있습니다.", LastToast());
		Assert.Equal("Scene_Record", Scene);

		Do("Scene_Record.onClickEnding 0/Friend/Btn_ED_Friend");
		// Boy 0's friend ending replays and ends back in the record. It marks episode110, leaves
		// the story index at -1 and does not grant the happy ending.
		ReadTheReplay();
		Assert.Equal("Scene_Record", Scene);
		Assert.True(Save.getSaveItem("episode110"));
		Assert.Equal(-1, Save.getSaveStoryIndex());
		Assert.True(Save.getSaveNormalEnding(0));
		Assert.False(Save.getSaveHappyEnding(0));
	}

	[Fact]
	public void ACoupleEndingSeenIsReplayedFromTheProfileAndItsIllustrationClosesBackToTheRecord()
	{
		ToMainMenu();
		Save.setSaveHappyEnding(2, true);
		ToRecord();
		Do("Scene_Record.onClickProfile Btn_Profile_2");
		// Boy 2's couple ending, reached from his profile, ends by opening its illustration.
		// Closing it returns to the record with episode309 marked.
		Do("Popup_Profile.onClickEnding Btn_CoupleED");
		ReadTheReplay();
		Assert.Equal("Images/Illust/ending_illust_03", Active<Popup_Illust>().Sprite_Illust.sprite2D.name);
		Do("Popup_Illust.onClickClose");
		Host.Run(1f);
		Assert.Equal("Scene_Record", Scene);
		Assert.True(Save.getSaveItem("episode309"));
		Assert.Equal(-1, Save.getSaveStoryIndex());
	}

	[Fact]
	public void ACoupleEndingBoughtAfterTheFriendEndingUnlocksItAndTheLastOneEarnsTheClearIllustration()
	{
		ToMainMenu();
		Save.setSaveHappyEnding(0, true);
		Save.setSaveHappyEnding(1, true);
		Save.setSaveHappyEnding(2, true);
		Save.setSaveNormalEnding(3, true);
		// Boys 0 to 2 have their couple endings and boy 3 only the friend one, so his buy button
		// shows. Gold plus supplies the gems, and the test popup opens the record.
		Do("Scene_Main.onClickTest Btn_Test");
		Do("Popup_Test.onClickTest Btn_Gold_Plus");
		Do("Popup_Test.onClickTest Btn_Record");
		var record = Active<Scene_Record>();
		Assert.True(record.Btn_ED_Buy[3].activeSelf);

		Do("Scene_Record.onClickBuyEnding 3/Ending/Buy/Btn_Buy_ED");
		var buy = Active<Popup_Buy_Ending>();
		Assert.Equal("오용운 커플 엔딩", buy.Label_Item_Name.text);
		Assert.Contains("오용운 커플 엔딩", buy.Label_Item_Ment.text);
		Assert.Equal("200", buy.Label_Item_Price.text);
		int gems = Save.getGem();
		Do("Popup_Buy_Ending.onClickBuy Btn_Yes");
		// Buying costs 200 and sets boy 3's happy ending. It shows the got-item popup, unlocks the
		// couple tile and hides the buy button.
		Assert.Equal(gems - 200, Save.getGem());
		Assert.True(Save.getSaveHappyEnding(3));
		Assert.Equal("오용운 커플 엔딩", Active<Popup_Get_Item>().Label_Item_Name.text);
		Assert.False(Locked(record.Btn_ED_Couple[3]));
		Assert.False(record.Btn_ED_Buy[3].activeSelf);
		// All four couple endings are now owned, which sets the clear illustration reward.
		Assert.True(Save.getSaveRewardIllust());

		Do("Scene_Record.onClickClearIll");
		// The clear illustration now opens, and no toast appears.
		Assert.Equal("Images/Illust/0_default_and", Active<Popup_Illust>().Sprite_Illust.sprite2D.name);
		Assert.Null(Host.ActiveComponents(typeof(Popup_Toast)).FirstOrDefault());
	}

	[Fact]
	public void ACoupleEndingCannotBeBoughtBeforeTheFriendEndingNorWithTooFewGems()
	{
		ToMainMenu();
		Save.setSaveNormalEnding(1, true);
		ToRecord();
		Do("Scene_Record.onClickBuyEnding 0/Ending/Buy/Btn_Buy_ED");
		// Boy 0 has no friend ending, so buying only toasts.
		Assert.Equal("친구 엔딩을 먼저 봐 주시기 바랍니다.", LastToast());
		Assert.Null(Active<Popup_Buy_Ending>());

		Do("Scene_Record.onClickBuyEnding 1/Ending/Buy/Btn_Buy_ED");
		Do("Popup_Buy_Ending.onClickBuy Btn_Yes");
		// The 10 gems from the time event are fewer than 200, so Yes opens the empty-gold popup
		// and nothing is bought.
		Assert.NotNull(Active<Popup_Empty_Gold>());
		Assert.False(Save.getSaveHappyEnding(1));
	}

	[Fact]
	public void AProfileShowsTheTappedBoyAndSwitchesBoys()
	{
		ToMainMenu();
		Save.setSaveNormalEnding(0, true);
		ToRecord();
		Do("Scene_Record.onClickProfile Btn_Profile_2");
		var profile = Active<Popup_Profile>();
		Assert.Equal("- 여민제 Profile -", profile.Label_Profile_Title.text);
		Assert.Equal(new[] { "여민제", "185cm", "사진", "수영", "바다", "추위" },
			new[] { profile.Label_Name, profile.Label_Tall, profile.Label_Hobby, profile.Label_Ablilty, profile.Label_Like, profile.Label_Hate }.Select(l => l.text));
		// The popup opens on the tapped boy 2 and switches his on and off buttons. His friend
		// ending is locked, since none is saved for him, and no buy button shows.
		Assert.True(profile.Btn_Boy_On[2].activeSelf);
		Assert.False(profile.Btn_Boy_Off[2].activeSelf);
		Assert.False(profile.Btn_Boy_On[0].activeSelf);
		Assert.True(Locked(profile.Btn_FridendED));
		Assert.False(profile.Btn_Buy_ED.activeSelf);

		Do("Popup_Profile.onClickBoy Boy_0/Btn_Boy");
		Assert.Equal("- 나영웅 Profile -", profile.Label_Profile_Title.text);
		Assert.Equal("182cm", profile.Label_Tall.text);
		Assert.Equal("농구", profile.Label_Hobby.text);
		Assert.True(profile.Btn_Boy_On[0].activeSelf);
		Assert.False(profile.Btn_Boy_On[2].activeSelf);
		// Switching to boy 0, whose friend ending is saved, unlocks it, keeps the couple tile
		// locked and shows the buy button.
		Assert.False(Locked(profile.Btn_FridendED));
		Assert.True(Locked(profile.Btn_CoupleED));
		Assert.True(profile.Btn_Buy_ED.activeSelf);
	}

	[Fact]
	public void AProfileEndingNotSeenGivesAToastAndACoupleEndingAfterTheFriendOneOffersToBuyIt()
	{
		ToMainMenu();
		Save.setSaveNormalEnding(0, true);
		ToRecord();
		Do("Scene_Record.onClickProfile Btn_Profile_1");
		Do("Popup_Profile.onClickEnding Btn_FriendED");
		// Boy 1 has no ending saved: friend gives the unseen toast and couple the friend-first
		// toast.
		Assert.Equal("엔딩을 보시면 다시 보실 수 있습니다.", LastToast());
		Do("Popup_Profile.onClickEnding Btn_CoupleED");
		Assert.Equal("친구 엔딩을 먼저 봐 주시기 바랍니다.", LastToast());
		Assert.Equal("Scene_Record", Scene);

		Do("Popup_Profile.onClickBoy Boy_0/Btn_Boy");
		Do("Popup_Profile.onClickEnding Btn_CoupleED");
		// For boy 0, the couple button opens the buy popup instead.
		Assert.Equal("나영웅 커플 엔딩", Active<Popup_Buy_Ending>().Label_Item_Name.text);
	}

	[Fact]
	public void TheTestMenuDownloadFetchesEveryBundleShowsTheProfilesAndSavesTheFlagAndVersion()
	{
		ToMainMenu();
		// Version 2 is saved first, and the finished download stores 1, so the download writes the
		// version.
		Save.setSaveAssetbundleVersion(2);
		Do("Scene_Main.onClickTest Btn_Test");
		Do("Popup_Test.onClickTest Btn_Download");
		Assert.Equal("Scene_DownLoad", Scene);
		var download = Active<Scene_DownLoad>();
		Assert.Equal("나영웅 Profile", download.Label_Title.text);
		Assert.Equal("182cm", download.Label_Tall.text);
		Assert.Equal("농구", download.Label_Hobby.text);
		// The profile buttons switch the boy shown while the download runs.
		Do("Scene_DownLoad.onClickProfile 3/Btn_Profile");
		Assert.Equal("오용운", download.Label_Name.text);
		Assert.Equal("176cm", download.Label_Tall.text);
		Assert.Equal("게임", download.Label_Hobby.text);

		// Two seconds let every bundle finish, after which the scene returns to the main menu by
		// itself.
		Host.Run(2f);
		Assert.Equal("Scene_Main", Scene);
		Assert.True(Save.getSaveDownload());
		Assert.Equal(1, Save.getSaveAssetbundleVersion());
		// All 41 file names must be held by the bundle manager under the content server path.
		Assert.Equal(41, Strings.FILE_LIST.Length);
		foreach (string file in Strings.FILE_LIST)
			Assert.NotNull(AssetBundleManager.Instance.getAssetBundle("http://cdn.example/Game/Android/" + file));
	}

	[Fact]
	public void ADownloadCutOffByTheNetworkTriesAgainAndFinishesOnceItIsBack()
	{
		ToMainMenu();
		string server = Host.ServerAddress;
		Do("Scene_Main.onClickTest Btn_Test");
		try
		{
			// Points the host at a free port with nothing listening, so the download requests fail
			// and the scene stays.
			Host.ServerAddress = "127.0.0.1:" + FreePort();
			Do("Popup_Test.onClickTest Btn_Download");
			Host.Run(2f);
			Assert.Equal("Scene_DownLoad", Scene);
		}
		finally
		{
			// Restored in finally so a failing assert cannot leave the bad address for later
			// steps.
			Host.ServerAddress = server;
		}
		// With the address back, the retries finish and the scene returns to the menu.
		Host.Run(3f);
		Assert.Equal("Scene_Main", Scene);
		Assert.True(Save.getSaveDownload());
	}
}
