// Stand-in for UnityEngine WWW, WWWForm, AssetBundle and Caching (Unity engine): real HTTP, done synchronously in the
// constructor; STANDIN_WWW_BASE, when set, replaces scheme and host of every URL (path and query kept).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine {

public class WWW {
	static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

	public string text { get; private set; } = "";
	// Null on success; the failure or "<status> <reason>" otherwise.
	public string error { get; private set; }
	public bool isDone { get { return true; } }
	public float progress { get { return 1f; } }
	public AssetBundle assetBundle { get; private set; }

	public WWW(string url) : this(url, null) { }
	public WWW(string url, WWWForm form) {
		try {
			HttpRequestMessage req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, Target(url));
			if (form != null) req.Content = new FormUrlEncodedContent(form.fields);
			using (HttpResponseMessage res = http.Send(req)) {
				text = new StreamReader(res.Content.ReadAsStream(), Encoding.UTF8).ReadToEnd();
				if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
			}
		} catch (Exception e) {
			error = e.Message;
		}
	}

	static string Target(string url) {
		string baseUrl = Environment.GetEnvironmentVariable("STANDIN_WWW_BASE");
		if (string.IsNullOrEmpty(baseUrl)) return url;
		Uri u;
		string rest = Uri.TryCreate(url, UriKind.Absolute, out u) ? u.PathAndQuery : "/" + url.TrimStart('/');
		return baseUrl.TrimEnd('/') + rest;
	}

	public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

	// The body lists the bundle's asset paths, one a line.
	public static WWW LoadFromCacheOrDownload(string url, int version) {
		WWW w = new WWW(url);
		if (w.error == null) {
			w.assetBundle = new AssetBundle(w.text);
			Caching.cached.Add(url + "@" + version);
		}
		return w;
	}
}

public class WWWForm {
	internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
	public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
}

public class AssetBundle : Object {
	readonly string[] names;

	internal AssetBundle(string body) {
		names = body.Split('\n').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
	}

	public string[] GetAllAssetNames() { return names; }

	// By a full path from GetAllAssetNames: a blank Sprite, else a blank AudioClip, named like the file.
	public Object LoadAsset(string name, Type type) {
		if (!names.Contains(name)) return null;
		string file = Path.GetFileNameWithoutExtension(name);
		return type == typeof(Sprite) ? new Sprite(file) : new AudioClip(file);
	}
}

public static class Caching {
	internal static readonly HashSet<string> cached = new HashSet<string>();
	public static bool ready { get { return true; } }
	public static bool IsVersionCached(string url, int version) { return cached.Contains(url + "@" + version); }
}
}
