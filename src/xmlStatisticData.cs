/*
 * Holds one statistics or product record made of strings that start empty.
 */
using System.Xml.Serialization;

	public class xmlStatisticData
	{
		/// <summary>
		/// Starts at -1, unlike the idx fields of the other records, which start at 0, so an unset
		/// index can be told apart from 0.
		/// </summary>
		public int idx = -1;
		
		public string id = string.Empty;

		public string adjustkey = string.Empty;
		
		public string img = string.Empty;

		public string commnet = string.Empty;

		public string productID = string.Empty;

		public string productName = string.Empty;
	}
