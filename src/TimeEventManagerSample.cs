/*
 * Defines the time-event data model and a sample component that consumes TimeEventManager.
 * DataServerEvent.Parse copies the event's string fields and builds compList from the "compList"
 * array. TimeEventRewardSample listens to OnHasEvent while it is enabled and grants each reward of
 * an event. compIdx 0 gives compCnt gold; any other index is mapped through getItemID.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using SA.Common.Pattern;

public class DataServerEvent {
  public string evtId;
  public string evtName;
  public string evtStartTime;
  public string evtEndTime;
  public string appId;
  public Reward[] compList;

  public DataServerEvent () {

  }

  public void Parse (JSONObject json) {
    evtId = json ["evtId"].str;
    evtName = json ["evtName"].str;
    evtStartTime = json ["evtStartTime"].str;
    evtEndTime = json ["evtEndTime"].str;
    appId = json ["appId"].str;

    List<JSONObject> listData = json ["compList"].list;

    // The array is sized to the JSON list, so an empty "compList" yields a zero-length array and
    // no rewards.
    compList = new Reward[listData.Count];

    for (int i = 0; i < listData.Count; i++) {
      compList [i] = new Reward ();
      compList [i].Parse (listData [i]);
    }
  }

  public class Reward {
    public int compIdx;
    public int compCnt;
    public string compDesc;

    public Reward () {
      
    }

    public void Parse (JSONObject json) {
      // Numbers are truncated to int by the cast, as in the coupon reward model.
      compIdx = (int)json ["compIdx"].n;
      compCnt = (int)json ["compCnt"].n;
      compDesc = json ["compDesc"].str;
    }
  }
}

public class TimeEventRewardSample : MonoBehaviour {

  void OnEnable () {
    TimeEventManager.Instance.OnHasEvent += OnHasTimeEvent;
  }

  void OnDisable () {
    if (TimeEventManager.Instance != null) {
      TimeEventManager.Instance.OnHasEvent -= OnHasTimeEvent;
    }
  }

  void OnHasTimeEvent (DataServerEvent eventData) {
    string eventName = eventData.evtName;

    // Each reward in the event is granted separately; the event name is passed along but not used
    // when granting.
    for (int i = 0; i < eventData.compList.Length; i++) {
      TimeEventReward (eventData.compList [i], eventName);
    }
  }

  void TimeEventReward (DataServerEvent.Reward reward, string eventName) {
    int rewardIndex = reward.compIdx;
    int num = reward.compCnt;
    string desc = reward.compDesc;

    string itemID = string.Empty;
    int goldCount = 0;

    switch (rewardIndex) {
    case 0:
      goldCount = reward.compCnt;

      getGold (goldCount);
      break;
    default:
      itemID = getItemID (rewardIndex);

      // getItemID returns string.Empty for every index, so each nonzero compIdx currently reaches
      // the error log instead of getItem.
      if (itemID != string.Empty) {
        getItem (itemID);
      }
      else {
        Debug.LogError("TimeEventReward itemID error. itemID : " + itemID + " rewardIdx : " + rewardIndex);
      }
      break;
    }
  }

  void Onfailed () {
    string log = "TimeEvent error.";

    Debug.Log (log);

    closePopup ();
  }

  void getGold (int gold) {
    Debug.Log ("골드 지급 : " + gold);
  }

  void getItem (string itemID) {
    Debug.Log ("아이템 지급 : " + itemID);
  }

  string getItemID(int couponIdx) {
    return string.Empty;
  }

  void closePopup () {
    Debug.Log ("close");
  }
}
