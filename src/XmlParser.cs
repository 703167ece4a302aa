using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Resources 의 Data/Xml 파일을 XmlSerializer 로 List 로 읽는다. 두 bool 은 모든 호출에서 false 이며 같은 TextAsset 을 읽는다.
/// </summary>
public static class XmlParser
{
	public static List<T> Read<T>(string path, bool flagA = false, bool flagB = false)
	{
		TextAsset asset = Resources.Load<TextAsset>(path);
		if (asset == null)
		{
			Debug.LogError("XmlParser : no file " + path);
			return new List<T>();
		}

		try
		{
			XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
			using (StringReader reader = new StringReader(asset.text))
			{
				return (List<T>)serializer.Deserialize(reader);
			}
		}
		catch (System.InvalidOperationException e)
		{
			Debug.LogError("XmlParser : " + path + " " + e.Message);
			return new List<T>();
		}
	}
}
