// Stand-in for NGUI's Localization: texts by key from Resources/Localization.csv (header KEY,<language>...), one column per language.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization {
	static string mLanguage;
	static string[] mLanguages;	// header columns after KEY
	static Dictionary<string, string[]> mTable;

	// Before it is set, the first language column of the table.
	public static string language {
		get { Load(); return mLanguage ?? (mLanguages.Length > 0 ? mLanguages[0] : null); }
		set { mLanguage = value; }
	}

	// The text in the current language's column (else the first column); a missing key returns the key.
	public static string Get(string key, bool warnIfMissing = true) {
		Load();
		string[] row;
		if (key != null && mTable.TryGetValue(key, out row) && row.Length > 0) {
			int col = Array.IndexOf(mLanguages, language);
			return row[col > 0 && col < row.Length ? col : 0];
		}
		if (warnIfMissing) Debug.LogWarning("Localization key not found: " + key);
		return key;
	}

	static void Load() {
		if (mTable != null) return;
		mTable = new Dictionary<string, string[]>();
		mLanguages = new string[0];
		TextAsset csv = Resources.Load("Localization") as TextAsset;
		if (csv == null) { Debug.LogWarning("Localization: no Resources/Localization"); return; }
		List<List<string>> rows = ReadCsv(csv.text);
		if (rows.Count == 0) return;
		mLanguages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
		for (int i = 1; i < rows.Count; i++)
			if (rows[i][0].Length > 0) mTable[rows[i][0]] = rows[i].GetRange(1, rows[i].Count - 1).ToArray();
	}

	// Plain CSV: comma separated; quoted fields may hold commas, line breaks and doubled quotes.
	static List<List<string>> ReadCsv(string text) {
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++) {
			char c = text[i];
			if (quoted) {
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
				else quoted = false;
			} else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
			else if (c == '\n' || c == '\r') {
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
				row.Add(field.ToString()); field.Clear();
				rows.Add(row); row = new List<string>();
			} else field.Append(c);
		}
		if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row); }
		return rows;
	}
}
