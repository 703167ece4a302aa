/*
 * Acts as the app-wide base scene: a lazily found singleton that holds shared flags, the fade
 * overlay and static refresh events that other screens raise. On start it registers its fade
 * coroutines with BCSceneManager and sets up the in-app purchase and Twitter plugins. It then
 * subscribes to purchase and offerwall success events, pausing briefly between steps, and opens
 * either the permission scene or the splash scene. Purchase callbacks credit gems, save ad removal
 * and pack ownership, report the sale and schedule a UI refresh and toast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Pattern;

public class Scene_Base : BCScene
{
	#region Delegate
	public delegate void Notification();
	/// <summary>
	/// Raised by refresh(); screens subscribe to it to redraw after saved values such as gems
	/// change.
	/// </summary>
	public static event Notification RefreshNotification;

	/// <summary>
	/// Raised by PackageRefresh after a pack purchase has been recorded.
	/// </summary>
	public static event System.Action Action_Package_UI;
	public static Dictionary<string, string> mDicLook_Table;
	#endregion
	
	#region 고정 오브젝트 플래그
	public GameObject mFadeInOut;
	public GameObject Object_TopBar;
	
	public GameObject Object_Banner;

    public GameObject Object_Intro_Black;
    public GameObject Object_Intro_Cover;
	#endregion
	
	#region 계정별 플래그
	[Header("케릭터 선택씬 파티클")]
	public bool initTwitter;
	#endregion
	
	#region 전역에서 사용하는 백키막음 flag
	[Header("백키막음 Flag")]
	public static bool ISACTION_DONT_BACK;
	public static bool ISACTION_MAIN_BACKKEY;
	public static bool ISACTION_ROOM_BACKKEY;
	#endregion

	#region 기타 flag들
	[Header("기타 플래그들")]
	public static bool FIRST_DOWN_CHECK;
	public static bool FIRST_LOAD_CHECK;

	public bool ISACTION_MID_AD;
	public bool ISACTION_REVIEW_ROOM;
	public bool ISACTION_POPUP_ACTION;
	public bool ISACTION_POPOP_CLEAR;
	#endregion

	#region popup Delegate Function
	public EventDelegate.Callback mFadeInOutCallback;
	public EventDelegate.Callback mFadeInOutCallback_Two;
	#endregion

	#region 초간단 기본 FADE InOut 효과
	private const float FADE_DURATION = 0.25f;
	#endregion

	public static void refresh()
	{
		// The SFX plays only when at least one listener is subscribed, so a refresh with no
		// listeners is silent.
		if (RefreshNotification != null) 
		{
			Instance.PlayBgm("SFX", "ingame_sfx01");
			RefreshNotification();
		}
	}

	// 패키지 상품 갱신
	public static void PackageRefresh()
	{
		if (Action_Package_UI != null)
		{
			Action_Package_UI();
		}
	}
	
	#region TwiiterManager Init
	public void TwitterInit()
	{
		// initTwitter makes sure Init runs at most once per instance.
		if (!initTwitter)
		{
			initTwitter = true;
			AndroidTwitterManager.Instance.Init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
		}
	}
	#endregion
	
	#region 초간단 기본 FADE InOut 효과
	/// <summary>
	/// Activates the overlay and tweens it to full opacity, then waits FADE_DURATION so the caller
	/// resumes once the screen is covered.
	/// </summary>
	public IEnumerator fadeIn()
	{
		mFadeInOut.SetActive(true);
		
		TweenAlpha.Begin(mFadeInOut, FADE_DURATION, 1f, 0f);
		yield return new WaitForSeconds(FADE_DURATION);
	}

	/// <summary>
	/// The overlay is deactivated only after the 0.25 s wait, so the fade to transparent finishes
	/// before it disappears.
	/// </summary>
	public IEnumerator fadeOut()
	{
		TweenAlpha.Begin(mFadeInOut, FADE_DURATION, 0f, 0f);
		yield return new WaitForSeconds(FADE_DURATION);
		
		mFadeInOut.SetActive(false);
	}

	/// <summary>
	/// Fades to opaque over 1 s, runs mFadeInOutCallback while the screen is covered, fades back
	/// over 1 s and hides the overlay; mFadeInOutCallback must be set before starting or the call
	/// throws.
	/// </summary>
	public IEnumerator FadeInOutCoroutine()
	{
		float duration = 1f;
		
		mFadeInOut.SetActive(true);
		
		TweenAlpha.Begin(mFadeInOut, duration, 1f, 0f);
		yield return new WaitForSeconds(duration);
		
		mFadeInOutCallback();
		
		TweenAlpha.Begin(mFadeInOut, duration, 0f, 0f);
		yield return new WaitForSeconds(duration);
		
		mFadeInOut.SetActive(false);
	}

	/// <summary>
	/// fadeout and fadein are tween durations, while outTime and startTime are waits, so a caller
	/// can hold the covered screen longer than the fade. For example, fadeout 1 with outTime 2
	/// leaves one second fully covered. The first callback runs as the reveal begins, and both
	/// callbacks must be set.
	/// </summary>
	public IEnumerator FadeInOutCoroutine_Two(float fadeout, float outTime, float fadein, float startTime)
	{
		mFadeInOut.SetActive(true);

		TweenAlpha.Begin(mFadeInOut, fadeout, 1f, 0f);

		yield return new WaitForSeconds(outTime);

		// 여기가 캐릭터 보여지는 시점에VII 캐릭 교체
		TweenAlpha.Begin(mFadeInOut, fadein, 0f, 0f);
		mFadeInOutCallback();

		yield return new WaitForSeconds(startTime);

        // 블랙 제거
        mFadeInOut.SetActive(false);
        // 임시로 텍스트 출력(오프닝씬 전용)
        mFadeInOutCallback_Two();
    }
    #endregion
	
	#region SINGLETON
	private static Scene_Base _instance;

	/// <summary>
	/// Returns the cached instance if there is one. Otherwise it searches the scene for one, and
	/// failing that finds or creates a GameObject named after the type and adds the component, so
	/// callers always get a non-null instance.
	/// </summary>
	public static Scene_Base Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (Scene_Base)FindObjectOfType(typeof(Scene_Base));
				
				if (_instance == null)
				{
					string SingletonName = typeof(Scene_Base).ToString();
					
					// Search In Game .
					var gObj = GameObject.Find(SingletonName);
					if (gObj == null)
					{
						gObj = new GameObject();
						gObj.name = SingletonName;
					}
					_instance = (Scene_Base)gObj.AddComponent(typeof(Scene_Base));
				}
			}
			return _instance;
		}
	}
	
	private void OnEnable()
	{

	}
	#endregion

	#region UNITY_FUNCTION
	private void Awake()
	{
		// -1 is Unity's SleepTimeout.NeverSleep, so the screen stays on; vSync is switched off so
		// the 60 fps target takes effect.
		Screen.sleepTimeout = -1;
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
		
		AudioController.SetCategoryVolume("BGM",UserInfoManager.instance().getSaveValueBGM());
		AudioController.SetCategoryVolume("SFX",UserInfoManager.instance().getSaveValueBGM());
	}

	private void OnGUI()
	{
	}

	private void Update()
	{
	}
	
	private IEnumerator Start()
	{
		// The fade coroutines are registered with the scene manager before any scene is pushed
		// below.
		BCSceneManager.Instance.onFadeIn = new BCSceneManager.OnNotificationCoroutine(fadeIn);
		BCSceneManager.Instance.onFadeOut = new BCSceneManager.OnNotificationCoroutine(fadeOut);
		
		TableStringDic ();
		
		// The 0.3 s pauses space out plugin setup and event subscription, and the purchase handler
		// is attached only after in-app init.
		yield return new WaitForSeconds(0.3f);
		// Becom In-App 플러그인 초기화
		BecomeInappManager.Instance.Init();
		Ray_Singleton<Ray_SNSManager>.Instance.TwitterInit();

		yield return new WaitForSeconds(0.3f);
		// 소모성 구매 성공 callback
		BecomeInappManager.PurchaseSucceedEvent += OnPurchaseSucceed;

		yield return new WaitForSeconds(0.3f);
		// 오퍼월 랜딩페이지 성공 Callback
		BecomeOfferwallAds.Event_OfferwallSuccess += OffewallSuccess;

		// Without the permission, the permission scene replaces this one; otherwise the splash
		// scene is pushed once the current frame ends.
		if (!BecomeAdPlugin.Instance.checkPermission())
		{
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "Scene_Permission", null);
		}
		else	{
			StartCoroutine(moveIntro());
		}
	}
	
	IEnumerator moveIntro()
	{
		// Waiting for the end of the frame defers the push until the current frame has finished.
		yield return new WaitForEndOfFrame();
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Scene_Splash", null);
	}
	#endregion
	
	#region metod
	/// <summary>
	/// Repeats the branch at the end of Start: the permission scene if the permission is missing,
	/// otherwise the splash scene.
	/// </summary>
	private void initAdComplete(bool flag)
	{
		if(flag && BecomeAdPlugin.Instance.isInitSuccess)
		{
			
		}
		
		Debug.Log("Ray_initAdComplete : " + flag + " // BecomeAdPlugin.Instance.isInitSuccess : " + BecomeAdPlugin.Instance.isInitSuccess);
		
		if (!BecomeAdPlugin.Instance.checkPermission())
		{
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "Scene_Permission", null);
		}
		else	{
			StartCoroutine(moveIntro());
		}
	}
	
	/// <summary>
	/// Every purchase first credits product_give_cash as gems. The checks below add ad removal,
	/// pack ownership and a sales report by product id, and UpdateUI then refreshes listeners and
	/// shows a toast.
	/// </summary>
	private void OnPurchaseSucceed(BecomeInappManager.Product product)
	{
		int addDia = product.product_give_cash;
		double cost = product.product_cost;
		
		UserInfoManager.instance ().setAddGem(addDia);
		
		// 구매 성공시 지급 다이아 , 광고 제거 설정
		if (product.product_id.Equals("sideeffectboy_3300"))
			Ray_Singleton<Ray_StatisticsManager>.Instance.SendBuyInapp_Adbrix("sideeffectboy_3300", cost, 1);

		if (product.product_id.Equals("sideeffectboy_5500"))
		{
			UserInfoManager.instance ().setSaveADHide (true);
			BecomeAdPlugin.Instance.setAdFree ();
			Ray_Singleton<Ray_StatisticsManager>.Instance.SendBuyInapp_Adbrix("sideeffectboy_5500", cost, 1);
		}

		if (product.product_id.Equals("sideeffectboy_9900"))
		{
			UserInfoManager.instance().setSaveADHide(true);
			BecomeAdPlugin.Instance.setAdFree();
			Ray_Singleton<Ray_StatisticsManager>.Instance.SendBuyInapp_Adbrix("sideeffectboy_9900", cost, 1);
		}

		if (product.product_id.Equals("sideeffectboy_16500"))
		{
			UserInfoManager.instance().setSaveADHide(true);
			BecomeAdPlugin.Instance.setAdFree();
			Ray_Singleton<Ray_StatisticsManager>.Instance.SendBuyInapp_Adbrix("sideeffectboy_16500", cost, 1);
		}

		// 구매 성공시 지급 다이아 , 광고 제거 설정
		if (product.product_id.Equals("sideeffectboy_pck_5500"))
		{
			// The pack is applied only when a scene is on the stack and the pack is not yet saved
			// as owned, so ad removal and the report happen once.
			if (BCSceneManager.Instance.SceneCount() != 0 &&
			    BCSceneManager.Instance.SceneCount() != 0 &&
			    !UserInfoManager.instance().getSaveItem("sideeffectboy_pck_5500"))
			{
				UserInfoManager.instance().setSaveADHide(true);
				BecomeAdPlugin.Instance.setAdFree();

				UserInfoManager.instance ().setSaveItem("sideeffectboy_pck_5500", true);
				Ray_Singleton<Ray_StatisticsManager>.Instance.SendBuyInapp_Adbrix("sideeffectboy_pck_5500", cost, 1);

				PackageRefresh();
			}
		}

		// Gives the same grant as Popup_Test.GiveOutfitPackage, guarded by the saved pack flag:
		// with nothing owned, the hero gains 40 and each of the four boys 25, and the pack also
		// hides ads and reports the sale.
		if (product.product_id.Equals("sideeffectboy_pck_7700"))
		{
			string[] LoveItem = new string[4]{"11002", "11003", "11004", "11005"};

			int[] LovePoint = new int[4]{10, 10, 10, 10};
			
			string[,] BoyItem = new string[4, 2] {
				{"12002", "12004"},
				{"13002", "13004"},
				{"14002", "14004"},
				{"15002", "15004"}
			};
			
			int[,] BoyPoint = new int[4, 2] {
				{10, 15},
				{10, 15},
				{10, 15},
				{10, 15}
			};
			
			// 팩
			if (!UserInfoManager.instance().getSaveItem("sideeffectboy_pck_7700"))
			{
				UserInfoManager.instance().setSaveItem("sideeffectboy_pck_7700", true);
				
				// 공통 의상
				for (int i = 0; i < LoveItem.Length; i++)
				{
					if (!UserInfoManager.instance().getSaveItem(LoveItem[i]))
					{
						UserInfoManager.instance().setSaveItem(LoveItem[i], true);
						UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_hero", -1, UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_hero", -1) + LovePoint[i]);
					}
				}
				
				// 각각 남캐
				for (int i = 0; i < 4; i++)
				{
					for (int j = 0; j < 2; j++)
					{
						if (!UserInfoManager.instance().getSaveItem(BoyItem[i, j]))
						{
							UserInfoManager.instance().setSaveItem(BoyItem[i, j], true);
							UserInfoManager.instance().setSaveLovePoint_Item("save_item_type_boy", i, UserInfoManager.instance().getSaveLovePoint_Item("save_item_type_boy", i) + BoyPoint[i, j]);
						}
					}
				}
				
				UserInfoManager.instance().setSaveADHide(true);
				Ray_Singleton<Ray_StatisticsManager>.Instance.SendBuyInapp_Adbrix("sideeffectboy_pck_7700", cost, 1);
				PackageRefresh();
			}
		}

		StartCoroutine(UpdateUI(product.product_id, addDia));
	}
	
	/// <summary>
	/// Waits one frame, then calls refresh. When no scene is on the stack it waits a further 15 s
	/// before the toast; otherwise the toast shows at once, with the gem amount in the text except
	/// for the outfit pack.
	/// </summary>
	IEnumerator UpdateUI(string productId, int addDia)
	{
		yield return null;
		
		Debug.Log("UpdateUI : " + addDia);
		Debug.Log("UpdateUI SceneCount : " + BCSceneManager.Instance.SceneCount());
		
		refresh();
		
		if (BCSceneManager.Instance.SceneCount() == 0)
		{
			yield return new WaitForSeconds(15f);

			if (productId.Equals("sideeffectboy_pck_7700"))
				Instance.showToast(string.Format("의상이 지급되었습니다.\n지급까지는 몇분정도 소요될 수 있습니다."));
			else
				Instance.showToast(string.Format("{0} 큐빅이 지급되었습니다.\n지급까지는 몇분정도 소요될 수 있습니다.", addDia));
		}
		else
		{
			if (productId.Equals("sideeffectboy_pck_7700"))
				Instance.showToast(string.Format("의상이 지급되었습니다.\n지급까지는 몇분정도 소요될 수 있습니다."));
			else
				Instance.showToast(string.Format("{0} 큐빅이 지급되었습니다.\n지급까지는 몇분정도 소요될 수 있습니다.", addDia));
		}
	}
	
	/// <summary>
	/// Credits the offerwall points as gems, shows them in an item popup and refreshes listeners.
	/// </summary>
	private void OffewallSuccess(int point)
	{
		UserInfoManager.instance().setAddGem(point);

		Ray_Singleton<PopupManager>.Instance.openPopup_Get_Item("ITEM_GET_TYPE_GOLD", string.Empty, point.ToString());

		refresh();
	}
	#endregion
	
	#region 네이티브 기능
	public void showToast(string message)
	{
		BecomeAdPlugin.Android.Call("showToast", message);
	}
	
	private void dismissAlert()
	{
		IOSNativePopUpManager.dismissCurrentAlert();
	}
	
	public void Exit()
	{
		
	}
	#endregion

	public void showTopbar(bool flag, string type = "")
	{
		if (flag)
		{
				Object_TopBar.SetActive(true);
		}
		else
		{
			Object_TopBar.SetActive(false);
		}
	}

	/// <summary>
	/// Routes by category: BGM plays as music, SFX plays as a one-shot, and any other type plays
	/// nothing.
	/// </summary>
	public void PlayBgm (string type, string name)
	{
		if (type.Equals ("BGM"))
		{
			AudioController.PlayMusic(name, 1f, 0, 0);
		}
		
		if (type.Equals ("SFX"))
		{
			AudioController.Play(name);
		}
	}

	#region 트위터 Mentu ios
	List<xmlItemData> mListTwitterMent;
	
	/// <summary>
	/// Loads the list from the XML resource on the first call and caches it; the result is the
	/// first entry, so an empty list throws.
	/// </summary>
	public string TwitterMent_IOS()
	{
		if (mListTwitterMent == null)
		{
			mListTwitterMent = new List<xmlItemData> ();
			mListTwitterMent = XmlParser.Read<xmlItemData>("Data/Xml/Twitter_Ment/Twitter_Ment_IOS", false, false);
		}
		
		return mListTwitterMent [0].twitter_ment_ios;
	}
	#endregion

	public void TableStringDic()
	{
	}
}
