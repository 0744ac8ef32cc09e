// Stand-in for the Google Play sign-in and saved-games plugin: a local player signs in at once; snapshots are files in <persistentDataPath>/snapshots.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Fakes Google Play sign-in and saved games on local disk. Connect always signs in and raises both
/// connection events. Each snapshot is a file named after its title, holding a description line, a
/// timestamp line and then the data. Listing sorts newest first, and loading a missing name reports
/// failure.
/// </summary>
public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnectionResult {
    public GooglePlayConnectionResult(bool isSuccess, string code) {
        IsSuccess = isSuccess;
        this.code = code;
    }

    public bool IsSuccess { get; private set; }
    public string code { get; private set; }
}

public class GooglePlayConnection {
    public static GPConnectionState State { get; private set; }
    public static GooglePlayConnection Instance { get; } = new GooglePlayConnection();

    public static event Action ActionPlayerConnected;
    public static event Action ActionPlayerDisconnected;
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public void Connect() {
        Engine.Print("google play: signed in (local player)");
        State = GPConnectionState.STATE_CONNECTED;
        if (ActionPlayerConnected != null) ActionPlayerConnected();
        if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult(true, "SUCCESS"));
    }

    public void Disconnect() {
        Engine.Print("google play: signed out");
        State = GPConnectionState.STATE_DISCONNECTED;
        if (ActionPlayerDisconnected != null) ActionPlayerDisconnected();
    }
}

public class GooglePlayResult {
    public GooglePlayResult(bool isSucceeded, string message) {
        IsSucceeded = isSucceeded;
        Message = message;
    }

    public bool IsSucceeded { get; private set; }
    public string Message { get; private set; }
}

public class GP_SpanshotLoadResult : GooglePlayResult {
    public GP_SpanshotLoadResult(bool isSucceeded, string message, GP_Snapshot snapshot) : base(isSucceeded, message) {
        Snapshot = snapshot;
    }

    public GP_Snapshot Snapshot { get; private set; }
}

public class GP_SnapshotMeta {
    public string Title;
    public string Description;
    public long LastModifiedTimestamp;
}

public class GP_Snapshot {
    public GP_SnapshotMeta meta;
    public string stringData;
}

public class GP_SnapshotConflict {
    public GP_Snapshot Snapshot;
    public GP_Snapshot ConflictingSnapshot;

    public void Resolve(GP_Snapshot snapshot) { Engine.Print("google play: conflict resolved with " + snapshot.meta.Title); }
}

public class GooglePlaySavedGamesManager {
    public static GooglePlaySavedGamesManager Instance { get; } = new GooglePlaySavedGamesManager();

    public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded;
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;
#pragma warning disable CS0067 // no conflicts arise with one local store
    public static event Action<GP_SnapshotConflict> ActionConflict;
#pragma warning restore CS0067

    public List<GP_SnapshotMeta> AvailableGameSaves { get; } = new List<GP_SnapshotMeta>();

    static string Folder { get { return Path.Combine(Application.persistentDataPath, "snapshots"); } }

    // File layout: description line, timestamp line, then the data.
    static GP_Snapshot Read(string file) {
        string[] parts = File.ReadAllText(file).Split('\n', 3);
        GP_SnapshotMeta meta = new GP_SnapshotMeta {
            Title = Path.GetFileNameWithoutExtension(file), Description = parts[0], LastModifiedTimestamp = long.Parse(parts[1])
        };
        return new GP_Snapshot { meta = meta, stringData = parts[2] };
    }

    public void LoadAvailableSavedGames() {
        AvailableGameSaves.Clear();
        if (Directory.Exists(Folder)) {
            foreach (string file in Directory.GetFiles(Folder, "*.snapshot")) AvailableGameSaves.Add(Read(file).meta);
        }
        AvailableGameSaves.Sort((x, y) => y.LastModifiedTimestamp.CompareTo(x.LastModifiedTimestamp));
        Engine.Print("google play: " + AvailableGameSaves.Count + " saved game(s)");
        if (ActionAvailableGameSavesLoaded != null) ActionAvailableGameSavesLoaded(new GooglePlayResult(true, "OK"));
    }

    public void LoadSpanshotByName(string title) {
        string file = Path.Combine(Folder, title + ".snapshot");
        GP_SpanshotLoadResult result = File.Exists(file)
            ? new GP_SpanshotLoadResult(true, "Snapshot loaded: " + title, Read(file))
            : new GP_SpanshotLoadResult(false, "Snapshot not found: " + title, null);
        Engine.Print("google play: " + result.Message);
        if (ActionGameSaveLoaded != null) ActionGameSaveLoaded(result);
    }

    /// <summary>
    /// The cover image is dropped and an existing file of that name is overwritten, whereas the
    /// real saved-games service keeps the image and can report conflicts.
    /// </summary>
    public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string data, long ticks) {
        Directory.CreateDirectory(Folder);
        string desc = (description ?? "").Replace('\n', ' ');
        string file = Path.Combine(Folder, name + ".snapshot");
        File.WriteAllText(file, desc + "\n" + ticks + "\n" + data);
        GP_SpanshotLoadResult result = new GP_SpanshotLoadResult(true, "Snapshot saved: " + name, Read(file));
        Engine.Print("google play: " + result.Message);
        if (ActionGameSaveResult != null) ActionGameSaveResult(result);
    }
}
