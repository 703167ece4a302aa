/*
 * Tests XmlParser.Read: records load from a Data folder beside the test binaries once
 * Resources.Folder points there, and a missing file gives an empty list plus a logged error naming
 * its path.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class XmlParserTests : GameTest
{
	[Fact]
	public void ReadsRecordsFromAResourcesPath()
	{
		// Resources.Folder is shared state, so it is restored in finally.
		string saved = Resources.Folder;
		Resources.Folder = Path.Combine(AppContext.BaseDirectory, "Data");
		try
		{
			var list = XmlParser.Read<xmlItemData>("records", false, false);
			Assert.Equal(2, list.Count);
			Assert.Equal("11002", list[1].look_id);
			Assert.Equal("원피스", list[1].look_name);
			Assert.Equal(1, list[1].idx);
			Assert.Equal("", list[0].look_sum_point);
		}
		finally { Resources.Folder = saved; }
	}

	[Fact]
	public void AMissingFileGivesAnEmptyListAndAnError()
	{
		Assert.Empty(XmlParser.Read<xmlData>("Data/Xml/none"));
		// The error must name the path so a missing file can be traced.
		Assert.Contains(UnityEngine.Headless.Host.Log, l => l.StartsWith("Error:") && l.Contains("Data/Xml/none"));
	}
}
