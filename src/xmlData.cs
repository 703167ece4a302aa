/*
 * Holds one row of story data as public fields: the int fields type and tag, scene and cover
 * fields, three character slots (ch_L, ch_C, ch_R), each with a matching face field, dialogue text
 * and name, up to three choices with point values and character types, illustration fields, and
 * the bgm and se values. String fields start empty and the int fields start at 0, so a field
 * absent from the source still reads as a usable value.
 */
using System.Xml.Serialization;

public class xmlData
{
    public int type;

    public int tag;

    public string id = string.Empty;

    public string idx = string.Empty;
    
    public string ch_look_fix = string.Empty;

    public string cover_type = string.Empty;

    public string cover_title = string.Empty;

    public string background = string.Empty;

    public string anim = string.Empty;
    
    public string anim_talk = string.Empty;

    public string talk_type = string.Empty;

    public string talk_pos = string.Empty;

    public string ch_L = string.Empty;

    public string ch_face_L = string.Empty;

    public string ch_C = string.Empty;

    public string ch_face_C = string.Empty;

    public string ch_R = string.Empty;

    public string ch_face_R = string.Empty;

    public string name = string.Empty;

    /// <summary>
    /// The choice points are numbered 1 to 3, like the choice and choice_ch_type text fields below.
    /// </summary>
    public int choice_point_1;

    public int choice_point_2;

    public int choice_point_3;
    
    public string choice_pur_data = string.Empty;

    public string message = string.Empty;

    public string choice_ch_type1 = string.Empty;

    public string choice_1 = string.Empty;

    public string choice_ch_type2 = string.Empty;

    public string choice_2 = string.Empty;

    public string choice_ch_type3 = string.Empty;

    public string choice_3 = string.Empty;

    public string illust_type = string.Empty;

    public string illust_pos = string.Empty;
    
    public string illust_file = string.Empty;

    public string bgm = string.Empty;

	public string se = string.Empty;

}
