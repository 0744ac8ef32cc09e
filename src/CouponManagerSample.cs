/*
 * Holds the coupon reward data model and a sample component that consumes CouponManager.
 * CouponServerData turns the "data" array of a check reply into Reward objects. RewardSample
 * listens to OnReward and OnFailed while it is enabled. It starts a check only when the network is
 * reachable and a user ID is known, then grants each reward according to its compIdx.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using SA.Common.Pattern;

public class CouponServerData {
  public Reward[] data;

  public CouponServerData (Reward[] _data) {
    data = _data;
  }

	/// <summary>
	/// Leaves data null when "data" is not a list, which makes CouponManager.useCoupon stop; an
	/// empty list gives a zero-length array, and the chain still continues.
	/// </summary>
	public CouponServerData (JSONObject json) {
    if (json ["data"].list == null) {
      Debug.Log ("CouponServerData json [data].list is null");
      data = null;
    }
    else {
      List<JSONObject> dataList = json ["data"].list;
      data = new Reward[dataList.Count];

      for (int i = 0; i < dataList.Count; i++) {
        data[i] = new Reward(dataList [i]);
      }
    }
  }

  public class Reward {
    public int compIdx { get; private set; }
    public int compCnt { get; private set; }
    public string compDesc { get; private set; }

    public Reward (int _compIdx, int _compCnt, string _compDes) {
      compIdx = _compIdx;
      compCnt = _compCnt;
      compDesc = _compDes;
    }

    public Reward (JSONObject json) {
      // JSON numbers are read as floats and cast to int, which truncates; for example, 2.9 becomes
      // 2.
      compIdx = (int)json ["compIdx"].n;
      compCnt = (int)json ["compCnt"].n;
      compDesc = json ["compDesc"].str;
    }
  }
}

public class RewardSample : MonoBehaviour {

  void OnEnable () {
    CouponManager.Instance.OnReward += getReward;
    CouponManager.Instance.OnFailed += Onfailed;
  }

  void OnDisable () {
    // Unsubscribing is skipped when Instance returns null, so disabling does not dereference a
    // missing manager.
    if (CouponManager.Instance != null) {
      CouponManager.Instance.OnReward -= getReward;
      CouponManager.Instance.OnFailed -= Onfailed;
    }
  }

  public void checkCoupon (string code) {
    if (Application.internetReachability != NetworkReachability.NotReachable) {
      // An empty user ID only logs a retry message here, whereas CouponCheck itself would try to
      // fetch an ID.
      if (Day7SDK.CouponID.Instance.UserID == string.Empty) {
        Debug.Log ("통신이 실패 하였습니다. 잠시 후 다시 시도해 주세요.");
      }
      else {
        CouponManager.Instance.CouponCheck (code);
      }
    }
    else {
      Debug.Log("네트워크 환경이 원활하지 않습니다.");
    }
  }

  void getReward (CouponServerData.Reward[] rewards) {
    for (int i = 0; i < rewards.Length; i++) {
      getReward (rewards[i]);
    }
    // The popup closes once, after every reward in the array has been granted.
    closePopup ();
  }

  void getReward (CouponServerData.Reward reward) {
    int rewardIndex = reward.compIdx;

    string itemCode = string.Empty;
    int goldCount = 0;

    // compIdx 0 grants compCnt gold; 1 grants a fixed item plus 2000 gold regardless of compCnt;
    // any other index grants nothing.
    switch (rewardIndex) {
    case 0:
      goldCount = reward.compCnt;

      getGold(goldCount);

      Debug.Log (string.Format("{0} 엽전을 획득했습니다.", goldCount));
      break;
    case 1:
      //code로 아이템 지급
      itemCode = "100024";

      goldCount = 2000;
      getItem (itemCode);
      getGold (goldCount);

      Debug.Log (string.Format("축하합니다!\n보상이 지급되었습니다.\ngold : {0} item : {1}", goldCount, itemCode));
      break;
    }
  }

  void Onfailed (string code, string des) {
    string log = string.Format("{0}\n({1})", des, code);

    Debug.Log(log);

    closePopup ();
  }

  void getGold (int gold) {
    Debug.Log ("골드 지급 : " + gold);
  }

  void getItem (string itemID) {
    Debug.Log ("아이템 지급 : " + itemID);
  }

	void closePopup (){
    Debug.Log ("close");
  }
}
