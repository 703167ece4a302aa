/*
 * Holds one chat entry: the int fields idx, type and tag, plus boy_index, kakao_title, img_boy and
 * kakao_type strings that start empty.
 */
using System.Xml.Serialization;

public class xmlKakaData
{
	public int idx;
	
	public int type;
	
	public string boy_index = string.Empty;

	public int tag;
	
	public string kakao_title = string.Empty;

	public string img_boy = string.Empty;

	public string kakao_type = string.Empty;

}
