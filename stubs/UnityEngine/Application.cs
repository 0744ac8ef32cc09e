// Stand-in for UnityEngine Time, Input, Application, Screen and QualitySettings (Unity engine); settings come from
// the STANDIN_* environment variables.
using System;
using System.IO;

namespace UnityEngine {

public static class Time {
	internal static double now, real;
	public static float time { get { return (float)now; } }
	public static float deltaTime { get; internal set; } = Engine.FrameTime;
	// Advances 1/30 s per frame, unscaled (not the wall clock), so runs are repeatable.
	public static float realtimeSinceStartup { get { return (float)real; } }
	public static float timeScale { get; set; } = 1f;
}

public static class Input {
	// True only during the frame after Engine.KeyDown(key).
	public static bool GetKeyDown(KeyCode key) { return Engine.keysNow.Contains(key); }
	/// <summary>
	/// Always zero in this stub, unlike Unity, which reports the pointer's pixel position.
	/// </summary>
	public static Vector3 mousePosition { get { return Vector3.zero; } }
}

public static class Application {
	public static string persistentDataPath { get { return Folder("STANDIN_DATA_PATH", "savedata"); } }
	public static string temporaryCachePath { get { return Folder("STANDIN_CACHE_PATH", Path.Combine("savedata", "cache")); } }
	public static SystemLanguage systemLanguage {
		get {
			SystemLanguage l;
			return Enum.TryParse(Environment.GetEnvironmentVariable("STANDIN_LANGUAGE"), true, out l) ? l : SystemLanguage.English;
		}
	}
	public static string identifier { get { return "com.example.game"; } }
	public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
	public static bool runInBackground { get; set; }
	public static int targetFrameRate { get; set; } = -1;
	public static void OpenURL(string url) { Engine.Print("open url: " + url); }
	public static void Quit() { Engine.quitRequested = true; }

	static string Folder(string setting, string fallback) {
		string p = Environment.GetEnvironmentVariable(setting);
		if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), fallback);
		Directory.CreateDirectory(p);
		return p;
	}
}

public static class Screen {
	/// <summary>
	/// Fixed at 720 by 1280 in this stub, unlike Unity, which reports the current screen size.
	/// </summary>
	public static int width { get { return 720; } }
	public static int height { get { return 1280; } }
	public static int sleepTimeout { get; set; }
}

public static class QualitySettings {
	public static int vSyncCount { get; set; }
}
}
