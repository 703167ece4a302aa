/*
 * Holds shared numeric settings for the game: content type codes, rewards and prices, character
 * placement tables and love-point caps. The position and scale tables are grouped in sets of
 * three, and the love-point tables have four entries each, so callers must index them within those
 * sizes.
 */
using UnityEngine;

public class Integers
{
    /// <summary>
    /// This is the number, while Strings.ASSETBUNDLE_VERSION is only a key name that shares the
    /// same identifier.
    /// </summary>
    public const int ASSETBUNDLE_VERSION = 1;

    /// <summary>
    /// The type codes fall into three separate ranges: 100 to 103, 0 to 3, and 200 to 204. A new
    /// code should not reuse a value from another group.
    /// </summary>
    public const int XML_TYPE_COVER_COMMON = 100;
    public const int XML_TYPE_COVER_SUM = 101;
    public const int XML_TYPE_COVER_COUPLE = 102;
    public const int XML_TYPE_COVER_FRIEND = 103;

    public const int XML_TYPE_COMMON_TALK = 0;
    public const int XML_TYPE_CHOICE = 1;
    public const int XML_TYPE_CHOICE_END = 2;
    public const int XML_TYPE_PROLOGUE = 3;

    public const int XML_TYPE_STORY_END = 200;
    public const int XML_TYPE_END = 201;
    public const int XML_TYPE_DATE_SELECT_END = 202;
    public const int XML_TYPE_SUM_SELECT_END = 203;
    public const int XML_TYPE_DATE_COMMON_END = 204;

    public const int ENDING_INDEX = 14;

    /// <summary>
    /// Worked out, this gives red about 0.463, green about 0.918, and blue and alpha of 1. The
    /// field is static but not readonly, so any code can replace it at runtime.
    /// </summary>
    public static Color COLOR_FONT_BLUT_BLACK = new Color(118f / 255f, 234f / 255f, 1f, 1);

    /// <summary>
    /// The three entries are the same values as BOY_POS row 4.
    /// </summary>
    public static readonly Vector2[] HERO_POS = new Vector2[]{
         new Vector2(-44.07f, 42.81f),
        new Vector2(-39.7f, 6.14f),
        new Vector2(-69.88f,  42.81f)
    };

    public static readonly Vector3[] CH_SCALE = new Vector3[]{
        new Vector3(0.97f, 0.97f, 0.97f),
        new Vector2(1, 1),
        new Vector3(0.97f, 0.97f, 0.97f)
    };

    /// <summary>
    /// A 17-row by 3-column table read as BOY_POS[row, column]. The column range 0 to 2 matches the
    /// three entries in HERO_POS and CH_SCALE, and any index outside the table throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static readonly Vector2[,] BOY_POS = new Vector2[,]{
        {
            new Vector2(-31.9f, 0),
            new Vector2(0,  -9),
            new Vector2(-48.5f, 0)
        },
        {
            new Vector2(0, 4.5f),
            new Vector2(0,  -11.31f),
            new Vector2(-50.6f, 8.5f)
        },
        {
            new Vector2(-38.8f , 0),
            new Vector2(0,  -10.29f),
            new Vector2(-49.1f,  0)
        },
        {
            new Vector2(-5.37f , 20.38f),
            new Vector2(16.62f, 8.2f),
            new Vector2(-33.7f,  20.38f)
        },
        {
            new Vector2(-44.07f, 42.81f),
            new Vector2(-39.7f, 6.14f),
            new Vector2(-69.88f,  42.81f)
        },
        {
            new Vector2(-16f, 30.3f),
            new Vector2(-11.6f,  0),
            new Vector2(-29.6f,  30.3f)
        },
        {
            new Vector2(48.4f, 40.7f),
            new Vector2(64.69f, 6.55f),
            new Vector2(27.5f, 40.7f)
        },
        {
            new Vector2(-59.9f , -53.97f),
            new Vector2(-22.24f,  -53.97f),
            new Vector2(-27f,  -41.4f)
        },
        {
            new Vector2(-14.1f , -31.2f),
            new Vector2(0, -49.27f),
            new Vector2(-24.26f,  -23.32f)
        },
        {
            new Vector2(-62.8f, -117.7f),
            new Vector2(-34.2f, -136.4f),
            new Vector2(-59f,  -111.22f)
        },
        {
            new Vector2(39.1f, 29.8f),
            new Vector2(29.8f, 1.05f),
            new Vector2(0f,  25.8f)
        },
        {
            new Vector2(41.46f, 26.75f),
            new Vector2(33.42f, 0),
            new Vector2(2.72f,  23.56f)
        },
        {
            new Vector2(40.8f, 75.3f),
            new Vector2(44.5f, 47.5f),
            new Vector2(0, 75.6f)
        },
        {
            new Vector2(-42.3f, 42.2f),
            new Vector2(-33.77f, 4.8f),
            new Vector2(-84.55f, 39.76f)
        },
        {
            new Vector2(-30.9f, 35.32f),
            new Vector2(-12.67f, 13.93f),
            new Vector2(-25.3f, 34.94f)
        },
        {
            new Vector2(0, 0),
            new Vector2(0, -26.7f),
            new Vector2(-24.2f, 0)
        },
        {
            new Vector2(-156.79f, 33.9f),
            new Vector2(-114, 18.6f),
            new Vector2(-128, 37.8f)
        },

    };

    /// <summary>
    /// Like the other constants, this value is built into every caller when it is compiled.
    /// </summary>
    public const int VIDEO_CNT = 5;

    public const int SHARE_SNS_VIDEO = 5;
    public const int SHARE_SNS_VIDEO_BONUS = 10;
    public const int SHARE_SNS_EVENT = 10;
    public const int SHARE_SNS_EVENT_2 = 5;
    public const int DATE_COMMON_POINT = 20;
    public const int REWARD_SHARE_SNS_LOOK = 10;

    public const int PRICE_HINT = 120;
    public const int PRICE_ENDING = 200;

    /// <summary>
    /// The SUM caps exceed the POINT caps at the same index by 30, 35, 35 and 45.
    /// </summary>
    public static readonly int[] LOVE_MAX_POINT = { 50, 75, 90, 20 };
    public static readonly int[] LOVE_MAX_SUM = { 80, 110, 125, 65 };

    /// <summary>
    /// These hold the same values as the int arrays and must be changed together with them. With a
    /// float array, 30 / LOVE_MAX_POINT_F[0] gives 0.6, whereas integer division would give 0.
    /// </summary>
    public static readonly float[] LOVE_MAX_POINT_F = { 50, 75, 90, 20 };
    public static readonly float[] LOVE_MAX_SUM_F = { 80, 110, 125, 65 };
}
