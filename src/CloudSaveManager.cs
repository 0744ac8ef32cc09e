/*
 * Drives cloud saves through the Google Play connection and saved-games manager, and reports
 * outcomes to callers through static events. Save waits for the end of the frame and then creates
 * a snapshot stamped with the local time. Load attaches a one-time handler, asks for the list of
 * available saves, and then requests the first entry by title. The loaded data arrives through a
 * separate handler that fires ActionGameLoadSuccess or ActionGameLoadFail. Persistent handlers are
 * attached in OnEnable and removed in OnDisable, and the public calls only log when the player is
 * not connected.
 */
using UnityEngine;
using System.Collections;
using SA.Common.Data;
using System;

public class CloudSaveManager : Day7SDK.Singleton<CloudSaveManager>
{
    public Texture2D TextureIcon;

    /// <summary>
    /// Snapshot name passed to CreateNewSnapshot, so every Save uses this same name.
    /// </summary>
    const string DATA_NAME = "Day7GamesSaveFile";
    const string DATE_TIME = "DateTime";
    const string CURRENT_TICKS = "CurrentTicks";
    const string DATA = "Data";  

    private bool _isInit;
    private const bool LOG = true;

    /// <summary>
    /// Each event starts with an empty delegate, so raising it with no subscribers does not throw a
    /// NullReferenceException.
    /// </summary>
    public static event Action<bool> ActionLogin = delegate {};
    /// <summary>
    /// The arguments are the snapshot's string data, its meta description and its last-modified
    /// timestamp, in that order.
    /// </summary>
    public static event Action<string, string, long> ActionGameLoadSuccess = delegate { };
    public static event Action ActionGameLoadFail = delegate { };
    public static event Action ActionGameLoadEmpty = delegate { };

    public bool IsLogin()
    {
        Debug.Log("IsLogin");
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
            return true;
        return false;
    }

    public void Login()
    {
        Debug.Log("Login");
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayConnection.Instance.Connect();            
        }
        else
        {
            Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
        }
    }

    public void Logout()
    {
        Debug.Log("Logout");
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayConnection.Instance.Disconnect();
        }
        else
        {
            Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
        }
    }

    /// <summary>
    /// saveData must not be null, because its Length is read before the connection check.
    /// </summary>
    public void Save(string saveData)
    {
        Debug.Log("Save DataLength : " + saveData.Length);
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
			StartCoroutine(MakeScreenshotAndSaveGameData(saveData));
        }
        else
        {
            Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
        }
    }    

    public void Load()
    {
        Debug.Log("Loading saved games..");
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            // This handler removes itself when it runs, so each Load waits for exactly one list
            // result.
            GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
            GooglePlaySavedGamesManager.Instance.LoadAvailableSavedGames();
        }
        else
        {
            Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
        }
    }

    void OnEnable()
    {
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;

        GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
        GooglePlaySavedGamesManager.ActionConflict += ActionConflict;
    }

    void OnDisable()
    {
        GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;

        GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
        GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;
    }

    void OnPlayerDisconnected()
    {    
        Debug.Log("OnPlayerDisconnected");
    }

    void OnPlayerConnected()
    {    
        Debug.Log("OnPlayerConnected");
    }    

    void OnConnectionResult(GooglePlayConnectionResult result)
    {
        // Every connection result, including one caused by Connect in Login, reports its success
        // flag to ActionLogin subscribers.
        ActionLogin(result.IsSuccess);
        Debug.Log("ConnectionResul:  " + result.code.ToString());
    }

    void ActionGameSaveResult(GP_SpanshotLoadResult result)
    {
        // Unsubscribing here pairs with the subscription made just before each CreateNewSnapshot
        // call.
        GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
        Debug.Log("ActionGameSaveResult: " + result.Message);
    }

    void ActionGameSaveLoaded(GP_SpanshotLoadResult result)
    {       
        if (result.IsSucceeded)
        {
            ActionGameLoadSuccess(result.Snapshot.stringData, result.Snapshot.meta.Description, result.Snapshot.meta.LastModifiedTimestamp);
        }
        else
        {
            ActionGameLoadFail();
        }
        Debug.Log("ActionGameSaveLoaded: " + result.Message);
    }

    void ActionAvailableGameSavesLoaded(GooglePlayResult res)
    {
        GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;

        if (res.IsSucceeded)
        {
            // An empty list raises ActionGameLoadEmpty instead of ActionGameLoadFail, so callers
            // can tell "no save yet" apart from an error.
            if(GooglePlaySavedGamesManager.Instance.AvailableGameSaves.Count > 0)
            {
                // Only the first listed save is used, and its Title is passed to
                // LoadSpanshotByName. The data itself comes back later through
                // ActionGameSaveLoaded.
                GP_SnapshotMeta meta = GooglePlaySavedGamesManager.Instance.AvailableGameSaves[0];
                GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(meta.Title);
            }
            else
            {
                ActionGameLoadEmpty();
            }
        }
        else
        {
            ActionGameLoadFail();
        }
    }

    void ActionConflict(GP_SnapshotConflict result)
    {
        Debug.Log("Conflict Detected: ");

        GP_Snapshot local = result.Snapshot;
        GP_Snapshot server = result.ConflictingSnapshot;

        GP_Snapshot finalSnapshot = local;
        // The snapshot with the later timestamp wins, and local is kept on a tie. For example,
        // local 100 against server 200 resolves to server.
        if (local.meta.LastModifiedTimestamp < server.meta.LastModifiedTimestamp)
        {
            finalSnapshot = server;
        }
        result.Resolve(finalSnapshot);
    }

    IEnumerator MakeScreenshotAndSaveGameData(string saveData)
    {
        // Building the snapshot is deferred until the current frame has finished rendering.
        yield return new WaitForEndOfFrame();

        // The time uses a two-digit month and day, a four-digit year and an unpadded 24-hour hour.
        // The "/" characters become the current culture's date separator.
        string currentTime = DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
        // DateTime.Now is read a second time here, so these ticks can differ slightly from the
        // formatted time.
        long ticks = DateTime.Now.Ticks;

        // The result handler is attached before the snapshot is created, so the save result is not
        // missed.
        GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
        GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(DATA_NAME, currentTime, TextureIcon, saveData, ticks);        
    }
}
