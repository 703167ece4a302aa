/*
 * Holds one cover record as five strings, two titles, an image, an id and a hash, each starting
 * empty.
 */
using System.Xml.Serialization;

public class xmlDataCover
{
	public string title_1 = string.Empty;

	public string title_2 = string.Empty;
	
	public string cover_img = string.Empty;

	public string cover_id = string.Empty;

	public string cover_hash = string.Empty;
}
