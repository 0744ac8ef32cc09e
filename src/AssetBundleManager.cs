using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Downloads asset bundles and keeps each one by url and version, so a repeat visit reuses the
/// loaded bundle instead of loading it twice.
/// </summary>
public static class AssetBundleManager {

	static UISlider progressBar;
	static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

	static string keyName(string url, int version)
	{
		return url + "@" + version;
	}

	public static void initManager(UISlider bar)
	{
		progressBar = bar;
	}

	/// <summary>
	/// The kept bundle, or null when it was never downloaded (or the download failed).
	/// </summary>
	public static AssetBundle getAssetBundle(string url, int version)
	{
		AssetBundle bundle;
		bundles.TryGetValue(keyName(url, version), out bundle);
		return bundle;
	}

	public static IEnumerator downloadAssetBundle(string url, int version)
	{
		string key = keyName(url, version);
		if (bundles.ContainsKey(key)) {
			yield break;
		}

		WWW www = WWW.LoadFromCacheOrDownload(url, version);
		while (!www.isDone) {
			if (progressBar != null) {
				progressBar.value = www.progress;
			}
			yield return null;
		}

		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogError("AssetBundle download failed: " + url + " : " + www.error);
			yield break;
		}
		bundles[key] = www.assetBundle;
	}
}
