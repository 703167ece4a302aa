/*
 * Holds one item record: an id and an int idx, look_* fields, profile_* fields, four sum_ment
 * lines and twitter_ment_ios. Every field except idx is a string that starts empty.
 */
using System.Xml.Serialization;

public class xmlItemData
{
	public string id = string.Empty;

	public int idx;
	
	public string look_id = string.Empty;
	
	public string look_name = string.Empty;
	
	public string look_thumbnail = string.Empty;
	
	public string look_look_img = string.Empty;
	
	public string look_look_ment = string.Empty;
	
	public string look_option = string.Empty;
	
	/// <summary>
	/// Price and point values are kept as strings, so any arithmetic on them needs a parse by the
	/// reader.
	/// </summary>
	public string look_price = string.Empty;
	
	public string look_sum_point = string.Empty;
	
	public string look_share = string.Empty;
	
	public string look_share_reward = string.Empty;

	public string look_common_date_point = string.Empty;

	public string profile_name = string.Empty;

	public string profile_hobby = string.Empty;

	public string profile_tall = string.Empty;

	public string profile_ablilty = string.Empty;

	public string profile_like = string.Empty;

	public string profile_hate = string.Empty;

	public string profile_ch_ment = string.Empty;

	public string sum_ment_0 = string.Empty;

	public string sum_ment_1 = string.Empty;

	public string sum_ment_2 = string.Empty;

	public string sum_ment_3 = string.Empty;

	public string twitter_ment_ios = string.Empty;
}
