// Stand-in for the JSONObject plugin class: a read-only view of a JSON text, parsed by System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
	// null stands for JSON null, a missing field and a text that does not parse.
	readonly JsonNode node;
	List<JSONObject> items;

	public JSONObject(string text) : this(text, -1, false, false) { }

	// The depth and strictness settings change nothing here.
	public JSONObject(string text, int maxDepth, bool storeExcessLevels, bool strict)
	{
		node = Parse(text);
	}

	JSONObject(JsonNode node)
	{
		this.node = node;
	}

	static JsonNode Parse(string text)
	{
		if (text == null) return null;
		var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
		try { return JsonNode.Parse(text, null, options); }
		catch (JsonException) { return null; }
	}

	/// <summary>The field of that name, or null when this is no object or has no such field.</summary>
	public JSONObject GetField(string name)
	{
		if (node is JsonObject obj && obj.TryGetPropertyValue(name, out JsonNode child))
			return new JSONObject(child);
		return null;
	}

	/// <summary>The field of that name; a missing one gives an empty value (str and list null, n 0), so callers can test it.</summary>
	public JSONObject this[string name]
	{
		get { return GetField(name) ?? new JSONObject((JsonNode)null); }
	}

	/// <summary>The string value, or null when the value is no string.</summary>
	public string str
	{
		get { return node is JsonValue v && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : null; }
	}

	/// <summary>The number value, or 0 when the value is no number.</summary>
	public float n
	{
		get { return node is JsonValue v && v.GetValueKind() == JsonValueKind.Number ? (float)v.GetValue<double>() : 0f; }
	}

	/// <summary>The elements of an array, or null when the value is no array.</summary>
	public List<JSONObject> list
	{
		get
		{
			if (items == null && node is JsonArray array)
			{
				items = new List<JSONObject>();
				foreach (JsonNode child in array) items.Add(new JSONObject(child));
			}
			return items;
		}
	}
}
