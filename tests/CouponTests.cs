using System.Linq;
using System.Net.Http;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

/// <summary>
/// 쿠폰 (J40): Popup_Coupon 에 번호를 넣으면 CouponManager 가 서버 대역(coupons.json)에 확인, 사용, 확인 통보를 보내고 보상을 준다.
/// 서버 대역은 테스트 전체가 함께 쓰므로, 쿠폰을 쓴 유저는 계속 남는다: 테스트마다 새 저장(새 유저 id)을 쓰고, /stub/fail 은 끝에 되돌린다.
/// </summary>
public class CouponTests : GameTest
{
	static UserInfoManager User { get { return UserInfoManager.instance(); } }

	/// <summary>쿠폰 팝업이 없으면 메인의 쿠폰 버튼으로 열고, 번호를 넣어 보낸 뒤 1초 기다린다.</summary>
	static void Enter(string number)
	{
		if (!Host.ActiveComponents(typeof(Popup_Coupon)).Any()) Do("Scene_Main.onClickMain Btn_Coupon");
		Do("type Lable_Coupon " + number);
		Do("Popup_Coupon.onClickCoupon");
		Host.Run(1f);
	}

	static string LastToast()
	{
		var toast = Host.ActiveComponents(typeof(Popup_Toast)).Cast<Popup_Toast>().LastOrDefault();
		return toast == null ? null : toast.Label_Toast_Message.text;
	}

	static string[] AndroidToasts()
	{
		return BecomeAdPlugin.Requests.Where(r => r.StartsWith("showToast ")).Select(r => r.Substring("showToast ".Length)).ToArray();
	}

	static int Logged(string part) { return Host.Log.Count(l => l.Contains(part)); }

	/// <summary>서버 대역의 테스트 훅 (/stub/fail?value=...).</summary>
	static void Stub(string pathAndQuery)
	{
		using (var client = new HttpClient())
			client.GetAsync("http://" + Host.ServerAddress + pathAndQuery).GetAwaiter().GetResult().EnsureSuccessStatusCode();
	}

	[Fact]
	public void APlayerRedeemsACouponOnceAndAnEmptyFieldSendsNothing()
	{
		ToMainMenu();
		string userId = PlayerPrefs.GetString("BecomeUserID");
		Assert.NotEqual("", userId);
		int gems = User.getGem();

		// 빈 칸: 아무것도 보내지 않고 팝업은 그대로
		Do("Scene_Main.onClickMain Btn_Coupon");
		Do("Popup_Coupon.onClickCoupon");
		Host.Run(1f);
		Assert.Equal(0, Logged("쿠폰 값"));
		Assert.Single(Host.ActiveComponents(typeof(Popup_Coupon)));

		// 대시 없이 넣어도 4-4-나머지로 묶여 보내진다 (GEMS-0100-0001: 한 번만 쓰이는 NUC 쿠폰, 보석 100)
		Enter("GEMS01000001");
		Assert.Equal(gems + 100, User.getGem());
		Assert.NotEqual("STRING_GEM", Localization.Get("STRING_GEM"));
		Assert.Equal(new[] { "100 " + Localization.Get("STRING_GEM") + "이(가) 지급되었습니다!" }, AndroidToasts());
		Assert.Empty(Host.ActiveComponents(typeof(Popup_Coupon)));
		Assert.Equal(1, Logged("CouponManager confirmCoupon. Y"));
		Assert.Equal(userId, PlayerPrefs.GetString("BecomeUserID"));

		// 같은 번호를 다시: CUA 토스트, 보석은 그대로
		Enter("GEMS-0100-0001");
		Assert.Equal("중복된 쿠폰번호를 입력하였습니다.\n\n다시 한번 확인 부탁드립니다.", LastToast());
		Assert.Equal(gems + 100, User.getGem());
	}

	[Fact]
	public void EachRewardIdIsGrantedAsPopupCouponWritesIt()
	{
		ToMainMenu();
		int gems = User.getGem();
		int boy0 = User.getSaveLovePoint_Item("save_item_type_boy", 0);
		int boy2 = User.getSaveLovePoint_Item("save_item_type_boy", 2);

		// 99999: 보석 50, 아이템 14004 (+15, 남자 2), 기기당 한 번 플래그, 획득 팝업
		Enter("THNX-9999-0001");
		Assert.Equal(gems + 50, User.getGem());
		Assert.True(User.getSaveCoupon());
		Assert.True(User.getSaveItem("14004"));
		Assert.Equal(boy2 + 15, User.getSaveLovePoint_Item("save_item_type_boy", 2));
		Assert.Contains(Host.ActiveComponents(typeof(Popup_Get_Item)).Cast<Popup_Get_Item>(), p => p.Label_Item_Name.text == "사전예약 보상");

		// 같은 묶음의 다른 번호: CUBU 토스트
		Enter("THNX-9999-0002");
		Assert.Equal("이미 보상을 지급받으셨습니다.\n1인당 1매 사용 가능합니다.", LastToast());
		Assert.Equal(gems + 50, User.getGem());
		Do("key Escape");

		// 20000: 의상 묶음과 광고 숨김; 이미 가진 14004 는 건너뛰어 남자 2 는 14002 의 10 만 받는다
		Enter("PACK-7700-0001");
		Assert.True(User.getSaveItem("sideeffectboy_pck_7700"));
		Assert.True(new[] { "11002", "11005", "12004", "15002" }.All(User.getSaveItem));
		Assert.Equal(boy0 + 25, User.getSaveLovePoint_Item("save_item_type_boy", 0));
		Assert.Equal(boy2 + 25, User.getSaveLovePoint_Item("save_item_type_boy", 2));
		Assert.True(User.getSaveADHide());
		Assert.False(SA.Common.Pattern.Singleton<BecomeAdPlugin>.Instance.getAdFree());

		// 20001: 광고 제거는 플러그인에도 알린다
		Enter("NOAD-2000-1001");
		Assert.True(SA.Common.Pattern.Singleton<BecomeAdPlugin>.Instance.getAdFree());

		// 20002: 패키지 플래그와 보석 compCnt
		Enter("PACK-5500-0001");
		Assert.True(User.getSaveItem("sideeffectboy_pck_5500"));
		Assert.Equal(gems + 50 + 60, User.getGem());

		// 보상 둘: 둘 다 지급된다 (보석 20, 힌트 17001)
		Enter("MULT-0000-0001");
		Assert.Equal(gems + 50 + 60 + 20, User.getGem());
		Assert.True(User.getSaveItem("17001"));

		Assert.Equal(new[]
		{
			"사전예약 감사 의상 패키지 이(가) 지급되었습니다!",
			"광고 제거 이(가) 지급되었습니다!",
			"히로인 극단 패키지 이(가) 지급되었습니다!",
			"20 " + Localization.Get("STRING_GEM") + "이(가) 지급되었습니다!",
			"힌트 아이템 이(가) 지급되었습니다!",
		}, AndroidToasts());
		Assert.Equal(0, Logged("Popup_Coupon 지급보상 에러"));
	}

	[Fact]
	public void AWrongNumberEndsInTheIcToast()
	{
		ToMainMenu();
		int gems = User.getGem();
		Enter("ABCD-1234-XYZ");
		Assert.Equal("쿠폰 번호가 잘못 입력되었습니다.\n\n다시 한번 확인 부탁드립니다.", LastToast());
		Assert.Equal(1, Logged("CouponManager CouponCheck. over retry"));
		Assert.Equal(gems, User.getGem());
	}

	[Fact]
	public void TheCheckIsTriedFourTimesThenEndsInTheConnectionErrorToast()
	{
		ToMainMenu();
		int gems = User.getGem();
		try
		{
			// 세 번 실패해도 네 번째에 지급된다
			Stub("/stub/fail?value=3");
			Enter("GEMS-0010-OPEN");
			Assert.Equal(3, Logged("www error:"));
			Assert.Equal(gems + 10, User.getGem());

			// 서버가 계속 안 되면 네 번 시도한 뒤 통신 오류 토스트
			Stub("/stub/fail?value=true");
			Enter("MULT-0000-0001");
			Assert.Equal(3 + 4, Logged("www error:"));
			Assert.Equal("통신 중 오류가 발생했습니다.\n(ConnectionError)", LastToast());
			Assert.Equal(gems + 10, User.getGem());
		}
		finally
		{
			Stub("/stub/fail?value=false");
		}
	}

	[Fact]
	public void TypingGoesIntoTheNewestOfTwoOpenCouponPopups()
	{
		ToMainMenu();
		Do("Scene_Main.onClickMain Btn_Coupon");
		Do("Scene_Main.onClickMain Btn_Coupon");
		var popups = Host.ActiveComponents(typeof(Popup_Coupon)).Cast<Popup_Coupon>().ToList();
		Assert.Equal(2, popups.Count);
		Do("type Lable_Coupon GEMS-0010-OPEN");
		Assert.Equal("", popups[0].Lable_Coupon.GetComponent<UILabel>().text);
		Assert.Equal("GEMS-0010-OPEN", popups[1].Lable_Coupon.GetComponent<UILabel>().text);
	}

	[Fact]
	public void WithoutAUserIdTheCouponIsNotSent()
	{
		try
		{
			// 부트 씬의 CouponID 가 처음 id 를 받을 때 서버가 안 되면 네 번 시도하고 만다; 메인의 타임 이벤트가 다시 받으려 해도
			// 재시도 횟수는 그대로라 한 번에 그친다
			Stub("/stub/fail?value=true");
			Boot();
			Host.Run(1f);
			Do("Scene_Permission.onClickPermission Btn_Permission");
			Do("Popup_AccountCheck.onClickPermission Btn_Permission");
			Host.Run(14f);
			Assert.Equal(2, Logged("CouponID getUserID. over retry"));
		}
		finally
		{
			Stub("/stub/fail?value=false");
		}
		Enter("GEMS-0010-OPEN");
		Assert.Equal(1, Logged("통신이 실패 하였습니다. 잠시 후 다시 시도해 주세요."));
		Assert.Equal(5, Logged("www error:"));
		Assert.Null(LastToast());
		Assert.Single(Host.ActiveComponents(typeof(Popup_Coupon)));
	}

	[Fact]
	public void AUserIdThatArrivesOnARetryStillRunsTheTimeEventWaitingForIt()
	{
		try
		{
			// 오프라인으로 켜면 부트의 CouponID 는 id 를 묻지 않는다; 메인의 타임 이벤트가 id 를 기다리는데 첫 요청이 실패한다
			Application.internetReachability = NetworkReachability.NotReachable;
			Boot();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Stub("/stub/fail?value=1");
			Host.Run(1f);
			Do("Scene_Permission.onClickPermission Btn_Permission");
			Do("Popup_AccountCheck.onClickPermission Btn_Permission");
			Host.Run(14f);
		}
		finally
		{
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Stub("/stub/fail?value=false");
		}
		Assert.Equal(1, Logged("www error:"));
		Assert.NotEqual("", PlayerPrefs.GetString("BecomeUserID"));
		Assert.Equal(PlayerPrefs.GetString("BecomeUserID"), User.getSaveTimeEvent());
		Assert.Equal(10, User.getGem());
	}
}
