// Stand-in for UnityEngine.Resources (Unity engine): text assets from <AppContext.BaseDirectory>/Resources, addressed by
// path without extension (the game's Resources hold only text).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {

public static class Resources {
	static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

	public static Object Load(string path) {
		string full = Path.Combine(Root, path);
		string dir = Path.GetDirectoryName(full);
		if (!Directory.Exists(dir)) return null;
		string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
		return file == null ? null : Asset(file);
	}

	public static Object[] LoadAll(string path) {
		string dir = Path.Combine(Root, path);
		if (!Directory.Exists(dir)) return new Object[0];
		return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Asset).ToArray();
	}
	public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path).OfType<T>().ToArray(); }

	/// <summary>
	/// Frees nothing and finishes at once, unlike Unity, which unloads unreferenced assets.
	/// </summary>
	public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

	static Object Asset(string file) {
		return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
	}
}
}
