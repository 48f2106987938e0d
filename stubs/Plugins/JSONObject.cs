// Stand-in for the JSONObject library (outside code that is not here): the members the scripts call,
// parsing handed on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class JSONObject
{
	JsonElement m_Element;
	public List<JSONObject> list = new List<JSONObject>();

	public JSONObject(string text) : this(JsonDocument.Parse(text).RootElement) { }
	JSONObject(JsonElement element)
	{
		m_Element = element;
		if (element.ValueKind == JsonValueKind.Array) list = element.EnumerateArray().Select(e => new JSONObject(e)).ToList();
		else if (element.ValueKind == JsonValueKind.Object) list = element.EnumerateObject().Select(p => new JSONObject(p.Value)).ToList();
	}

	public bool HasField(string name) { JsonElement e; return m_Element.ValueKind == JsonValueKind.Object && m_Element.TryGetProperty(name, out e); }
	public JSONObject GetField(string name) { return HasField(name) ? new JSONObject(m_Element.GetProperty(name)) : null; }
	/// <summary>The value as JSON text, strings with their quotes.</summary>
	public override string ToString() { return m_Element.GetRawText(); }
}
