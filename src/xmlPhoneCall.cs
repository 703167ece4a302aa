/*
 * Holds one call entry: the int fields idx and type, plus boy_index, boy_name, boy_number and
 * boy_message strings that start empty.
 */
using System.Xml.Serialization;

	public class xmlPhoneCall
{
	public int idx;
	
	public int type;

	public string boy_index = string.Empty;

	public string boy_name = string.Empty;

	public string boy_number = string.Empty;

	public string boy_message = string.Empty;
}
