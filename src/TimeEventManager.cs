/*
 * Fetches the user's active time events, hands each parsed event to OnHasEvent, and confirms each
 * one back with a separate GET. CheckEvent checks the IDs and starts the fetch. A normal reply
 * feeds Reward_Process, which raises the callback and starts a confirm for each event, one frame
 * apart. Fetch transport errors retry up to retryTime times; confirm retries are counted per URL
 * in confirmTryDict, which is cleared for each new batch. OnConnectionFailed fires when retries
 * run out or a confirm reply is not normal.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Pattern;
using System;

public class TimeEventManager : SA.Common.Pattern.Singleton<TimeEventManager> {
  public System.Action<DataServerEvent> OnHasEvent;

  public event UnityAction OnConnectionFailed;
  /// <summary>
  /// Keyed by the full confirm URL, so each event has its own retry count; a duplicate URL within
  /// one batch makes Add throw.
  /// </summary>
  private Dictionary<string, int> confirmTryDict = new Dictionary<string, int>();

  private bool checkSuccess = false;
  private int checkRetry = 0;

  public int retryTime = 3;

  /// <summary>
  /// Without a user ID, it passes itself as the callback to getUserID instead of building the URL.
  /// </summary>
  public void CheckEvent () {
    if (Day7SDK.CouponID.Instance.packageName != string.Empty) 
    {
      if (Day7SDK.CouponID.Instance.UserID != string.Empty) 
      {
        string checkUrl = string.Format("http://event.example/eventService/evt/excuteGetEvt.ctv?userId={0}&appPackage={1}", 
          Day7SDK.CouponID.Instance.UserID, Day7SDK.CouponID.Instance.packageName);

        Singleton<TimeEventManager>.Instance.checkSuccess = false;
        Singleton<TimeEventManager>.Instance.checkRetry = 0;

        // Also stops any confirm coroutines still pending from the previous batch.
        StopAllCoroutines ();

        StartCoroutine (Singleton<TimeEventManager>.Instance.CheckEvent_Process (checkUrl));
      }
      else 
      {
        Day7SDK.CouponID.Instance.getUserID (
          CheckEvent
        );
      }
    }
    else 
    {
      Debug.LogError (string.Format("TimeEventManager CheckEvent error. Empty package name."));
    }
  }

  IEnumerator CheckEvent_Process (string url) {
    WWW w = new WWW(url);

    while (w.isDone == false) {
      var tmp = w.text;

      yield return new WaitForEndOfFrame ();
    }

    if(string.IsNullOrEmpty(w.error))
    {
      JSONObject json = new JSONObject (w.text);

      if (json ["code"].str == Day7SDK.DataServerCommon.NORMAL_CONNECTION_CODE) {
        List<DataServerEvent> eventList = new List<DataServerEvent>();
        // A non-normal fetch reply is only logged; unlike a confirm failure, it does not raise
        // OnConnectionFailed.
        List<JSONObject> eventJsonList = json ["data"].list;

        for (int i = 0; i < eventJsonList.Count; i++) {
          DataServerEvent parseEvent = new DataServerEvent();

          parseEvent.Parse (eventJsonList[i]);

          eventList.Add (parseEvent);
        }

        StartCoroutine (Reward_Process (eventList));
      } else {
        Debug.LogError("TimeEventManager CheckEvent_Process code : " + json["code"].str + " desc : " + json["desc"].str);
      }
    }
    else 
    {
      // With retryTime 3, the fetch is attempted at most 4 times before OnConnectionFailed.
      if(checkRetry < retryTime) {
        checkRetry++;

        StartCoroutine(CheckEvent_Process(url));
      }
      else {
        Debug.LogError("TimeEventManager CheckEvent_Process. over retry");

        if (OnConnectionFailed != null) {
          OnConnectionFailed ();
        }
      }
    }
  }

  /// <summary>
  /// Clears the previous batch's confirm counts, then for each event raises OnHasEvent before
  /// sending its confirm, handling one event per frame.
  /// </summary>
  IEnumerator Reward_Process (List<DataServerEvent> eventList) {
    if (Singleton<TimeEventManager>.Instance.confirmTryDict != null) {
      Singleton<TimeEventManager>.Instance.confirmTryDict.Clear ();
    }

    yield return new WaitForEndOfFrame();

    for (int i = 0; i < eventList.Count; i++) {
      if (Singleton<TimeEventManager>.Instance.OnHasEvent != null) {
        Singleton<TimeEventManager>.Instance.OnHasEvent (eventList[i]);
      }

      string confirmUrl = string.Format(
        "http://event.example/eventService/evt/excuteConfEvtOne.ctv?userId={0}&appPackage={1}&appId={2}&evtId={3}", 
        Day7SDK.CouponID.Instance.UserID, 
        Day7SDK.CouponID.Instance.packageName,
        eventList [i].appId, 
        eventList [i].evtId
      );

      Singleton<TimeEventManager>.Instance.ConfirmEvent (confirmUrl);

      yield return new WaitForEndOfFrame();
    }
  }



  /// <summary>
  /// Registers a zero retry count for the URL before the first request, which ConfirmEvent_Process
  /// relies on to allow retries.
  /// </summary>
  void ConfirmEvent (string url) {
    Singleton<TimeEventManager>.Instance.confirmTryDict.Add (url, 0);

    StartCoroutine (Singleton<TimeEventManager>.Instance.ConfirmEvent_Process (url));
  }

  IEnumerator ConfirmEvent_Process (string url) {
    WWW w = new WWW (url);

    while (!w.isDone) {
      var tmp = w.text;
      yield return new WaitForEndOfFrame ();
    }

    if (string.IsNullOrEmpty (w.error)) {
      JSONObject json = new JSONObject (w.text);

      if (json ["code"].str == Day7SDK.DataServerCommon.NORMAL_CONNECTION_CODE) {
        
      } else {
        Debug.LogError("TimeEventManager confirmEvent code : " + json["code"].str + " desc : " + json["desc"].str);

        if (OnConnectionFailed != null) {
          OnConnectionFailed ();
        }
      }
    } else {
      // After the final failure the URL is removed, so a later error for it does not retry again.
      if (Singleton<TimeEventManager>.Instance.confirmTryDict.ContainsKey (url)) {
        if (confirmTryDict [url] < retryTime) {
          confirmTryDict [url]++;

          StartCoroutine(Singleton<TimeEventManager>.Instance.ConfirmEvent_Process(url));
        }
        else {
          Singleton<TimeEventManager>.Instance.confirmTryDict.Remove (url);

          Debug.LogError("TimeEventManager ConfirmEvent_Process. over retry");

          if (OnConnectionFailed != null) {
            OnConnectionFailed ();
          }
        }
      }
    }
  }
}
