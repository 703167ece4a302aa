/// <summary>
/// Gathers the string constants used across the game: page addresses, request field names, store
/// product ids, scene names, play-mode tags and the key names the code reads and writes by. Only
/// the string value reaches whatever uses it; the constant name does not, and for several entries
/// the two differ. Constants are built into callers when they are compiled. The static arrays keep
/// a fixed reference, but their elements can still be changed. The static non-readonly strings can
/// be reassigned at runtime.
/// </summary>
public class Strings
{
    public const string USER_PRIVACY_POLICY = "http://admin.example/provision/provision.php?lang=ko";
    public const string ALSAVIO_TWITTER_FOLLOW = "https://twitter.com/ExampleStudioGames";
    public const string ALSAVIO_YELLOW_ID = "http://plus.kakao.com/home/@examplestudio";
    public const string ALSAVIO_FACEBOOK = "https://www.facebook.com/ExampleStudioGames/";
    public const string ALSAVIO_KAS = "https://story.kakao.com/ch/examplestudio";

    /// <summary>
    /// Localization.Get runs once, when the class is first initialized. The text stays in the
    /// language loaded at that moment, even after a later language change.
    /// </summary>
    public static string TWITTER_MENT = Localization.Get("TOAST_LABEL_7");
    public static string TWITTER_HASH = Localization.Get("TOAST_LABEL_8");

    /// <summary>
    /// Forty-one bundle file names, each ending in .assetBundle. They are not in alphabetical
    /// order, so code that relies on their positions depends on this exact order.
    /// </summary>
    public static readonly string[] FILE_LIST = new string[]{
        "Minicut_Mordred.assetBundle",
        "Illust_Mission.assetBundle",
        "Cover_Story_Card.assetBundle",
        "Bg_1_10.assetBundle",
        "Bg_21_30.assetBundle",
        "Minicut_Fenrir.assetBundle",
        "Bg_51_60.assetBundle",
        "Illust_Card_Noel.assetBundle",
        "Bg_41_50.assetBundle",
        "Minicut_Odd.assetBundle",
        "Bg_11_20.assetBundle",
        "Illust_Card_Odd.assetBundle",
        "Illust_Card_Fenrir.assetBundle",
        "Bg_31_40.assetBundle",
        "Illust_Card_Mordred.assetBundle",
        "Minicut_Harfe.assetBundle",
        "Illust_Card_Harfe.assetBundle",
        "Minicut_Noel.assetBundle",
        "Illust_Card_Lancelot.assetBundle",
        "Minicut_Lancelot.assetBundle",
        "Bg_61_.assetBundle",
        "Ch_Standing_Fenrir.assetBundle",
        "Spine_b5.assetBundle",
        "Ch_Standing_Mordred.assetBundle",
        "Ch_Standing_Odd.assetBundle",
        "Ch_Standing_Noel.assetBundle",
        "Illust_Harfe.assetBundle",
        "Ch_Standing_Harfe.assetBundle",
        "Spine_b3.assetBundle",
        "Illust_Fenrir.assetBundle",
        "Illust_Noel.assetBundle",
        "Illust_Lancelot.assetBundle",
        "Spine_b4.assetBundle",
        "Ch_Standing_Lancelot.assetBundle",
        "Spine_b6.assetBundle",
        "Illust_Odd.assetBundle",
        "Spine_b1.assetBundle",
        "Illust_Mordred.assetBundle",
        "Spine_b2.assetBundle",
        "BGM.assetBundle",
        "Twtter_Share.assetBundle"


    };
    /// <summary>
    /// The value begins with a space.
    /// </summary>
    public const string REVIEW_LINK_AOS_IOS = " AOS:https://goo.gl/sEsoir IOS:https://goo.gl/PHRbaf";
    public const string GUEST = "LOGIN_GUEST";
    public const string LOG_IN = "LOGIN_GOOGLE";
    /// <summary>
    /// Ray_SNSManager.TwitterInit passes its own string literals and does not read these constants,
    /// so editing them does not change that call.
    /// </summary>
    public const string TWITTER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
    public const string TWITTER_SCREET_KEY = "YOUR_TWITTER_CONSUMER_SECRET";

    public const string SHOW_POPUP_KEY = "";


    public const string BGM = "BGM";
    public const string SFX = "SFX";


    /// <summary>
    /// The three sound effect names are separate from the BGM and SFX channel names above.
    /// </summary>
    public const string SFX_GOLD = "ingame_sfx01";
    public const string SFX_REWARD = "ingame_sfx02";
    public const string SFX_LOOK = "ingame_sfx03";


    public const string REVIEW_LINK = "https://goo.gl/gMDgQZ";

    public const string URL_ASSETBUNDLE = "http://assets.example/game/Android/";
    public const string URL_GENERATEUSER = "http://coupon.example/couponService/init/excuteGenerateUser.ctv";
    public const string URL_CHECKCOUPON = "http://coupon.example/couponService/couponUs/excuteChkCoupon.ctv";
    public const string URL_USECOUPON = "http://coupon.example/couponService/couponUs/excuteUseCoupon.ctv";
    public const string URL_USECOUPON_CONF = "http://coupon.example/couponService/couponUs/excuteUseCouponConf.ctv";

    /// <summary>
    /// PARAM_ and RETURN_ hold field names as plain text; they are matched by exact spelling.
    /// </summary>
    public const string PARAM_USERID = "userId";
    public const string PARAM_PACKAGENM = "packageNm";
    public const string PARAM_COUPONNUM = "couponNum";
    public const string PARAM_CERTFLAG = "certFlag";

    public const string RETURN_CODE = "code";
    public const string RETURN_DESC = "desc";

    public const string URL_DATE = "http://billing.example/GetServerTimeToDate";

    /// <summary>
    /// Four localization keys. That is the same length as SUM_QUTER_ITEM and the Integers
    /// love-point arrays.
    /// </summary>
    public static readonly string[] BOY_NAME_LOCAL = {   "BOY_NAME_0",
                                                        "BOY_NAME_1",
                                                        "BOY_NAME_2",
                                                        "BOY_NAME_3"
                                                        };

    /// <summary>
    /// A numeric id kept as text, so it is compared as a string, not as a number.
    /// </summary>
    public const string ITEM_ID_HINT = "17001";
    /// <summary>
    /// Store product ids. Each one must match the product id exactly and also needs an entry in the
    /// in-app table that Ray_StatisticsManager loads.
    /// </summary>
    public const string INAPP_1 = "sideeffectboy_3300";
    public const string INAPP_2 = "sideeffectboy_5500";
    public const string INAPP_3 = "sideeffectboy_9900";
    public const string INAPP_4 = "sideeffectboy_16500";

    public const string INAPP_PRIMINUM_1 = "sideeffectboy_pck_5500";
    public const string INAPP_PRIMINUM_2 = "sideeffectboy_pck_7700";

    /// <summary>
    /// SCENE_SPLASH holds the same text that Popup_AccountCheck passes to BCSceneManager as a
    /// literal, so changing it here does not change that call.
    /// </summary>
    public const string BASE = "Scene_Base";
    public const string SCENE_PERMISSION = "Scene_Permission";
    public const string SCENE_SPLASH = "Scene_Splash";
    public const string SCENE_INTRO = "Scene_Intro";
    public const string SCENE_ROOM_GIRL = "Scene_Room_Girl";
    public const string SCENE_ROOM_BOY = "Scene_Room_Boy";
    public const string SCENE_INGAME = "Scene_Ingame";
    public const string SCENE_MAIN = "Scene_Main";
    public const string SCENE_DATE = "Scene_Date";
    public const string SCENE_SUM = "Scene_Sum";
    public const string SCENE_RECORD = "Scene_Record";
    public const string SCENE_DOWNLOAD = "Scene_DownLoad";

    public const string PLAY_GAME = "PLAY_GAME";

    public const string CURVE_OUT = "animationCurveOut";
    public const string CURVE_IN = "animationCurveIn";
    public static readonly string[] SUM_QUTER_ITEM = { "18001", "18002", "18003", "18004" };

    /// <summary>
    /// Several values differ from their constant names. INGAME_TYPE_STORY_PLAY holds
    /// "INGAME_TYPE_STORY" and INGAME_TYPE_DATE_SELECT holds "INGAME_TYPE_DATE", so compare by
    /// constant, not by a text made from the name.
    /// </summary>
    public const string INGAME_TYPE = "INGAME_TYPE";
    public const string INGAME_TYPE_PROLOGUE = "INGAME_TYPE_PROLOGUE";
    public const string INGAME_TYPE_STORY_PLAY = "INGAME_TYPE_STORY";
    public const string INGAME_TYPE_DATE_COMMON_STORY = "INGAME_TYPE_DATE_COMMON_STORY";
    public const string INGAME_TYPE_DATE_SELECT = "INGAME_TYPE_DATE";
    public const string INGAME_TYPE_DATE_PLAY = "INGAME_TYPE_DATE_PLAY";
    public const string INGAME_TYPE_SUM_SELECT = "INGAME_TYPE_SUM_SELECT";
    public const string INGAME_TYPE_SUM_PLAY = "INGAME_TYPE_SUM_PLAY";
    public const string INGAME_TYPE_ENDING = "INGAME_TYPE_ENDING";
    public const string INGAME_TYPE_IDOL = "INGAME_TYPE_IDOL";
    public const string INGAME_TYPE_BONUS = "INGAME_TYPE_BONUS";
    public const string INGAME_TYPE_REPLAY = "INGAME_TYPE_REPLAY";

    public const string TYPE_INGAME_DATE_COMMON = "TYPE_INGAME_DATE_COMMON";
    public const string TYPE_INGAME_DATE = "TYPE_INGAME_DATE";

    /// <summary>
    /// The value begins and ends with a space.
    /// </summary>
    public const string HASHTAG = " #Alsavio #어느날최애 #최애나 ";

    public const string GEM = "gem";
    public const string DAY_CHECK = "day_check";
    public const string DAY_CHECK_NUMBER = "day_check_number";

    public const string SAVE_STORY_INDEX = "save_story_index";
    public const string SAVE_CH_DATE_INDEX = "save_ch_date_index";
    public const string SAVE_SUM_BOY = "save_sum_ch";
    public const string SAVE_SUM_QUTER = "save_sum_quter";

    public const string SAVE_ITEM = "save_item";
    /// <summary>
    /// The value of EVENT_ is the leading part of EVENT_INSTA's value.
    /// </summary>
    public const string EVENT_ = "event_";
    public const string EVENT_INSTA = "event_insta";

    public const string DOWNLOAD = "download";

    /// <summary>
    /// This is the key name. The number it pairs with is Integers.ASSETBUNDLE_VERSION.
    /// </summary>
    public const string ASSETBUNDLE_VERSION = "assetbundle_version";
    public const string LOGIN_CHECK = "login_check";

    public const string SAVE_BGM_VALUE = "save_bgm_value";
    public const string SAVE_SE_VALUE = "save_se_value";
    public const string SAVE_TUTORIAL = "save_tutorial";

    public const string SAVE_EQUIP_ITEM_HERO = "save_equip_item";
    public const string SAVE_EQUIP_ITEM_BOY = "save_equip_item";
    public const string SAVE_EQUIP_FIX_HERO = "save_equip_fix_hero";
    public const string SAVE_EQUIP_FIX_BOY = "save_equip_fix_boy";
    public const string SAVE_ITEM_TYPE_HERO = "save_item_type_hero";
    public const string SAVE_ITEM_TYPE_BOY = "save_item_type_boy";

    public const string NAME_FIR = "name_fir";
    public const string NAME_SEC = "name_sec";

    public const string INGAME_INDEX = "ingame_index";

    public const string SAVE_LOVE_POINT = "save_love_point";
    public const string SAVE_LOVE_SUM_POINT = "save_love_sum_point";

    public const string SAVE_LOVE_PONIT_DATE_COMMON = "save_love_point_date_common";

    public const string SAVE_CHOICE = "save_choice";

    public const string SAVE_INGAME_BACKGROUND = "save_ingame_background";
    public const string SAVE_INGAME_BGM = "save_ingame_bgm";
    public const string SAVE_INGAME_XML_PATH = "save_ingame_xml_path";

    public const string PROLOGUE = "prologue";
    public const string COUPON = "coupon";
    /// <summary>
    /// The value is not the constant's name written in lowercase, unlike most of its neighbours.
    /// </summary>
    public const string TIME_EVENT = "BecomeUserID";
    public const string REVIEW = "review";
    public const string AD_HIDE = "ad_hide";
    public const string SKIP_ = "skip_";

    public const string SAVE_PLAY_GAME = "save_play_game";
    public const string SAVE_PACKAGE_TODAY = "save_package_today";
    public const string BONUS_STORY = "buonus_story";
    public const string SAVE_REWARD_ILLUST = "SAVE_REWARD_ILLUST";





    /// <summary>
    /// The value of each of these matches its constant name exactly.
    /// </summary>
    public const string ITEM_GET_TYPE_GIRL_LOOK = "ITEM_GET_TYPE_GIRL_LOOK";
    public const string ITEM_GET_TYPE_GIRL_BOY = "ITEM_GET_TYPE_GIRL_BOY";
    public const string ITEM_GET_TYPE_GIRL_HINT = "ITEM_GET_TYPE_GIRL_HINT";
    public const string ITEM_GET_TYPE_GIRL_SUM = "ITEM_GET_TYPE_GIRL_SUM";
    public const string ITEM_GET_TYPE_GIRL_ED = "ITEM_GET_TYPE_GIRL_ED";
    public const string ITEM_GET_TYPE_GIRL_DATE = "ITEM_GET_TYPE_GIRL_DATE";
    public const string ITEM_GET_TYPE_COUPON = "ITEM_GET_TYPE_COUPON";
    public const string ITEM_GET_TYPE_GOLD = "ITEM_GET_TYPE_GOLD";
    public const string ITEM_GET_TYPE_IDOL = "ITEM_GET_TYPE_IDOL";
    public const string ITEM_GET_TYPE_BONUS = "ITEM_GET_TYPE_BONUS";

    /// <summary>
    /// These are static fields, not constants, so any code can reassign them at runtime, and the
    /// callers read the current value.
    /// </summary>
    public static string SAVE_ENDING_NOMAL = "save_ending_nomal";
    public static string SAVE_ENDING_HAPPY = "save_ending_happy";


    public static string SAVE_VIDEO_DAY_CNT = "day_video_cnt";

    public static string SAVE_TEST_SKIP = "save_test_skip";

}
