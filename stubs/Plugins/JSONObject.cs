// Stand-in for the JSONObject plug-in, parsed with System.Text.Json: a node is an object (keys and
// fields), a string (str), a number (n), a boolean (b) or null. Text that is not JSON gives a null node.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	readonly Dictionary<string, JSONObject> m_Fields = new Dictionary<string, JSONObject>();

	public List<string> keys;
	public string str;
	public float n;
	public bool b;

	public JSONObject(string text)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
			{
				Read(doc.RootElement);
			}
		}
		catch (JsonException)
		{
		}
	}

	JSONObject(JsonElement e) { Read(e); }

	void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				keys = new List<string>();
				foreach (JsonProperty p in e.EnumerateObject())
				{
					keys.Add(p.Name);
					m_Fields[p.Name] = new JSONObject(p.Value);
				}
				break;
			case JsonValueKind.String: str = e.GetString(); break;
			case JsonValueKind.Number: n = (float)e.GetDouble(); break;
			case JsonValueKind.True: b = true; break;
			case JsonValueKind.False: b = false; break;
		}
	}

	public JSONObject GetField(string name)
	{
		JSONObject f;
		return m_Fields.TryGetValue(name, out f) ? f : null;
	}
}
