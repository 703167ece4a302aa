// Stand-in for NGUI's Localization: reads the CSV table at Resources path "Localization" (KEY,<language> header, first language column) on first use; Get never throws and gives back the key when it has no entry.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> sTable;

	static Localization()
	{
		UnityEngine.Headless.Host.OnReset += () => sTable = null;
	}

	public static string Get(string key, bool warnIfMissing = true)
	{
		if (key == null) return null;
		Dictionary<string, string> table = Table();
		return table != null && table.TryGetValue(key, out string value) ? value : key;
	}

	/// <summary>The table, loaded on first use; null (and tried again next time) while the file is absent.</summary>
	static Dictionary<string, string> Table()
	{
		if (sTable != null) return sTable;
		try
		{
			TextAsset asset = Resources.Load<TextAsset>("Localization");
			if (asset == null || asset.text == null) return null;
			var table = new Dictionary<string, string>();
			List<List<string>> rows = ParseCsv(asset.text);
			for (int i = 1; i < rows.Count; i++)
			{
				List<string> row = rows[i];
				if (row.Count < 2 || row[0].Length == 0) continue;
				table[row[0]] = row[1].Replace("\\n", "\n");
			}
			sTable = table;
		}
		catch (System.Exception)
		{
			return null;
		}
		return sTable;
	}

	/// <summary>Rows of comma-separated fields; a field in double quotes may hold commas, line breaks and "" for a quote.</summary>
	static List<List<string>> ParseCsv(string text)
	{
		var rows = new List<List<string>>();
		var row = new List<string>();
		var field = new StringBuilder();
		bool quoted = false;
		int i = text.Length > 0 && text[0] == '\uFEFF' ? 1 : 0;
		for (; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
			else if (c == '\r') { }
			else if (c == '\n')
			{
				row.Add(field.ToString()); field.Clear();
				rows.Add(row); row = new List<string>();
			}
			else field.Append(c);
		}
		if (field.Length > 0 || row.Count > 0)
		{
			row.Add(field.ToString());
			rows.Add(row);
		}
		return rows;
	}
}
