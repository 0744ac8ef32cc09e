// Stand-in for UnityEngine.PlayerPrefs (Unity engine): kept in playerprefs.json under Application.persistentDataPath,
// written on every change and read again whenever that folder changes.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

public static class PlayerPrefs {
	static Dictionary<string, string> data;
	static string loadedFrom;

	// Values are stored with a type prefix ("i:", "f:", "s:"); a getter of another type sees the default.
	static Dictionary<string, string> Data {
		get {
			string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
			if (file != loadedFrom) {
				loadedFrom = file;
				data = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
			}
			return data;
		}
	}

	static string Get(string key, char type) {
		string v;
		return Data.TryGetValue(key, out v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;
	}
	static void Put(string key, char type, string value) {
		Data[key] = type + ":" + value;
		Save();
	}

	public static int GetInt(string key) {
		string v = Get(key, 'i');
		return v == null ? 0 : int.Parse(v, CultureInfo.InvariantCulture);
	}
	public static float GetFloat(string key) {
		string v = Get(key, 'f');
		return v == null ? 0f : float.Parse(v, CultureInfo.InvariantCulture);
	}
	public static string GetString(string key) {
		return Get(key, 's') ?? "";
	}
	public static void SetInt(string key, int value) { Put(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
	public static void SetFloat(string key, float value) { Put(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
	public static void SetString(string key, string value) { Put(key, 's', value ?? ""); }
	public static bool HasKey(string key) { return Data.ContainsKey(key); }
	public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }

	static void Save() {
		File.WriteAllText(loadedFrom, JsonSerializer.Serialize(data));
	}
}
}
