// Stand-in for the audio toolkit (AudioController, AudioCategory, AudioItem, AudioSubItem): keeps categories, items and volumes and prints what starts and stops.
using System.Collections.Generic;
using UnityEngine;

public class AudioSubItem {
	public AudioClip Clip;
	public float FadeOut;
	public float ClipStartTime;
	public float ClipStopTime;
}

public class AudioItem {
	public enum LoopMode { LoopSubitem }

	public string Name;
	public LoopMode Loop;
	public AudioSubItem[] subItems;
}

public class AudioCategory {
	public string Name;
	public float Volume = 1f;
	public AudioItem[] AudioItems;	// null until the first item is added
}

public static class AudioController {
	static Dictionary<string, AudioCategory> mCategories = new Dictionary<string, AudioCategory>();
	static Dictionary<string, AudioItem> mItems = new Dictionary<string, AudioItem>();
	static List<string> mPlaying = new List<string>();	// started and not stopped (nothing ends by itself)
	static string mMusic;

	// Made on first use.
	public static AudioCategory GetCategory(string name) {
		AudioCategory c;
		if (!mCategories.TryGetValue(name, out c)) {
			c = new AudioCategory();
			c.Name = name;
			mCategories[name] = c;
		}
		return c;
	}

	public static void AddToCategory(AudioCategory category, AudioItem item) {
		List<AudioItem> items = new List<AudioItem>();
		if (category.AudioItems != null) items.AddRange(category.AudioItems);
		items.Add(item);
		category.AudioItems = items.ToArray();
		mItems[item.Name] = item;
	}

	// Null for an unknown item.
	public static AudioItem GetAudioItem(string audioId) {
		AudioItem item;
		mItems.TryGetValue(audioId, out item);
		return item;
	}

	public static void SetCategoryVolume(string name, float volume) {
		GetCategory(name).Volume = volume;
	}

	/// <summary>
	/// This stub only records the id and prints it, making no sound, unlike the audio toolkit,
	/// which plays the item's clip.
	/// </summary>
	public static void Play(string audioId) {
		if (Start(audioId)) Engine.Print("sound: " + audioId);
	}

	public static void PlayMusic(string audioId) {
		if (GetAudioItem(audioId) != null) { StopMusic(); mMusic = audioId; }
		if (Start(audioId)) Engine.Print("music: " + audioId);
	}

	public static void Stop(string audioId) {
		if (!mPlaying.Remove(audioId)) return;
		if (audioId == mMusic) mMusic = null;
		Engine.Print("stop: " + audioId);
	}

	public static void StopMusic() {
		if (mMusic != null) Stop(mMusic);
	}

	public static void StopAll() {
		foreach (string id in mPlaying.ToArray()) Stop(id);
	}

	static bool Start(string audioId) {
		if (GetAudioItem(audioId) == null) { Debug.LogWarning("audio item not found: " + audioId); return false; }
		if (!mPlaying.Contains(audioId)) mPlaying.Add(audioId);
		return true;
	}
}
