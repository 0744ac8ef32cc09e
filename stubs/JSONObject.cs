// Stand-in for the JSONObject library: a parsed JSON value (System.Text.Json); invalid text gives a null-kind object that compares equal to null.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

#pragma warning disable 660, 661
public class JSONObject {
	public string str;	// a string's value, or a number's / boolean's text
	public float n;		// a number (or a string holding one)
	public List<JSONObject> list;	// array items or object values
	List<string> keys;	// object field names, matching list
	JsonValueKind mKind;	// Undefined when the text was not JSON

	public JSONObject(string json) : this(json, -2, false, false) { }

	public JSONObject(string json, int maxDepth, bool storeExcessLevels, bool strict) {
		try {
			using (JsonDocument doc = JsonDocument.Parse(json ?? ""))
				Read(doc.RootElement);
		} catch (JsonException) { }
	}

	JSONObject(JsonElement e) { Read(e); }

	void Read(JsonElement e) {
		mKind = e.ValueKind;
		if (mKind == JsonValueKind.Object) {
			list = new List<JSONObject>();
			keys = new List<string>();
			foreach (JsonProperty p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
		} else if (mKind == JsonValueKind.Array) {
			list = new List<JSONObject>();
			foreach (JsonElement i in e.EnumerateArray()) list.Add(new JSONObject(i));
		} else if (mKind == JsonValueKind.String) {
			str = e.GetString();
			float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out n);
		} else if (mKind != JsonValueKind.Null) {
			str = e.GetRawText();
			float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out n);
		}
	}

	public int Count { get { return list == null ? 0 : list.Count; } }

	// Null where the field is absent.
	public JSONObject this[string key] { get { return GetField(key); } }

	public JSONObject this[int index] { get { return list != null && index >= 0 && index < list.Count ? list[index] : null; } }

	public JSONObject GetField(string name) {
		int i = keys == null ? -1 : keys.IndexOf(name);
		return i < 0 ? null : list[i];
	}

	bool IsNull { get { return mKind == JsonValueKind.Null || mKind == JsonValueKind.Undefined; } }

	// A JSON null or unparsable text equals null, so `new JSONObject(text) == null` catches bad answers.
	public static bool operator ==(JSONObject a, JSONObject b) {
		if (ReferenceEquals(a, b)) return true;
		if (ReferenceEquals(a, null)) return b.IsNull;
		if (ReferenceEquals(b, null)) return a.IsNull;
		return false;
	}

	public static bool operator !=(JSONObject a, JSONObject b) { return !(a == b); }
}
