/*
 * Redeems a coupon code through three server steps: a GET check that returns the reward list, a
 * POST that marks the coupon as used, and a POST that confirms the use. Each step runs as a
 * coroutine. The next step starts only when the reply's "code" field equals the normal connection
 * code. The reward callback fires right after the confirm step is started, without waiting for it
 * to finish. A failed request is re-sent up to retryTime times, counted by a per-step retry field
 * that the step's entry method resets. Results reach subscribers through the OnReward and OnFailed
 * delegates.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Pattern;
using System;

public class CouponManager : SA.Common.Pattern.Singleton<CouponManager> {
  /// <summary>
  /// Invoked from the use step with the reward array parsed from the check reply; when no handler
  /// is set, the rewards are dropped and an error is logged.
  /// </summary>
  public System.Action<CouponServerData.Reward[]> OnReward;
  /// <summary>
  /// Receives the server's "code" and "desc" strings when a reply is not normal, or
  /// "ConnectionError" plus a message once a step runs out of retries.
  /// </summary>
  public System.Action<string, string> OnFailed;

  /// <summary>
  /// Check-step state: the flag and stored reply are reset at each new check, and the retry counter
  /// limits how many times a failed request is re-sent.
  /// </summary>
  private bool CouponCheckSuccess = false;
  private JSONObject CouponCheckJson = null;
  private int CouponCheckRetry = 0;


  /// <summary>
  /// Use-step state, reset by useCoupon; useCouponSuccess turns true only when the server accepts
  /// the use request.
  /// </summary>
  private bool useCouponSuccess = false;
  private JSONObject useCouponJson = null;
  private int useCouponRetry = 0;


  /// <summary>
  /// Confirm-step state, reset by confirmCoupon; confirmCouponSuccess turns true only on a normal
  /// confirm reply.
  /// </summary>
  private bool confirmCouponSuccess = false;
  private JSONObject confirmCouponJson = null;
  private int confirmCouponRetry = 0;


  /// <summary>
  /// Extra attempts allowed after a step's first failed request; with 3, the counter goes 0→1→2→3
  /// and the fourth failure reports "ConnectionError", so at most 4 requests are made per step.
  /// </summary>
  public int retryTime = 3;


  /// <summary>
  /// Needs a non-empty package name. When the user ID is still empty, it asks CouponID to fetch one
  /// and calls itself again from the callback with the raw code, so the code is escaped only on the
  /// pass that actually sends it.
  /// </summary>
  public void CouponCheck (string code) {
    // The code is placed in a query string, so characters such as "&" must be percent-encoded ("&"
    // becomes "%26") so they are not read as a parameter separator.
    string escapeCode = WWW.EscapeURL (code);

    if (Day7SDK.CouponID.Instance.packageName != string.Empty) 
    {
      if (Day7SDK.CouponID.Instance.UserID != string.Empty) 
      {
        Singleton<CouponManager>.Instance.CouponCheckSuccess = false;
        Singleton<CouponManager>.Instance.CouponCheckJson = null;
        Singleton<CouponManager>.Instance.CouponCheckRetry = 0;

        // Stops every coroutine on this component, including a previous code's check, use or
        // confirm chain that may still be retrying, so it cannot complete after the new check
        // starts.
        StopAllCoroutines ();

        StartCoroutine (CouponCheck_process (escapeCode));
      }
      else 
      {
        Day7SDK.CouponID.Instance.getUserID(
          delegate {
            CouponCheck(code);
          }
        );
      }
    }
    else 
    {
      Debug.LogError (string.Format ("CouponManager CouponCheck error. Empty package name."));
    }
  }

  /// <summary>
  /// Sends the check as a GET, waits frame by frame for the download, then either hands the parsed
  /// rewards to the use step, reports a server rejection, or retries on a transport error.
  /// </summary>
  IEnumerator CouponCheck_process (string code) {
    string postURL = "http://coupon.example/couponService/coupon/coupon.ctv";

    WWW w = new WWW (
      postURL
      +"?userId=" + Day7SDK.CouponID.Instance.UserID 
      + "&cpCode=" + code 
      + "&appPackage=" + Day7SDK.CouponID.Instance.packageName
    );
    string result = string.Empty;

    // Polls once per frame until the download finishes; the reply is parsed from w.text after the
    // loop, not from result.
    while ( !w.isDone ) {
      result = w.text;
      yield return new WaitForEndOfFrame();
    }

    // An empty error only means the transport succeeded; whether the coupon was accepted is
    // decided by the JSON "code" field.
    if(string.IsNullOrEmpty(w.error))
    {
      JSONObject json = new JSONObject (w.text);

      if (json ["code"].str == Day7SDK.DataServerCommon.NORMAL_CONNECTION_CODE) {
        CouponServerData rewardData;

        if (json ["data"] != null) {
          rewardData = new CouponServerData (json);
          // The already-escaped code is passed on, so the use and confirm requests carry the same
          // encoded form as the check.
          CouponManager.Instance.useCoupon (code, rewardData);
        } else {
          Debug.LogError("CouponManager CouponCheck[data] is null");
        }
      } else {
        // A server-side rejection goes to OnFailed unchanged and is not retried; only transport
        // errors take the retry branch below.
        Debug.LogError("CouponManager CouponCheck code : " + json["code"].str + " desc : " + json["desc"].str);

        if (Singleton<CouponManager>.Instance.OnFailed != null) {
          Singleton<CouponManager>.Instance.OnFailed (json["code"].str, json["desc"].str);
        }
      }
    }
    else {
      Debug.LogError("CouponManager CouponCheck error : " + w.error);
      Singleton<CouponManager>.Instance.CouponCheckJson = null;

      // The counter is kept on the instance, so it accumulates across the restarted coroutines;
      // each restart begins a new coroutine, and this one ends.
      if(Singleton<CouponManager>.Instance.CouponCheckRetry < Singleton<CouponManager>.Instance.retryTime) {
        Singleton<CouponManager>.Instance.CouponCheckRetry++;

        StartCoroutine(Singleton<CouponManager>.Instance.CouponCheck_process(code));
      }
      else {
        Singleton<CouponManager>.Instance.CouponCheckSuccess = false;
        Debug.LogError("CouponManager CouponCheck. over retry");

        if (Singleton<CouponManager>.Instance.OnFailed != null) {
          if(this.CouponCheckJson != null) {
            Singleton<CouponManager>.Instance.OnFailed ("ConnectionError", this.CouponCheckJson["desc"].str);
          }
          else {
            Singleton<CouponManager>.Instance.OnFailed ("ConnectionError", "통신 중 오류가 발생했습니다.");
          }
        }
      }
    }
  }

  /// <summary>
  /// Starts step two only when the check reply produced a reward array; if "data" was not a list,
  /// the chain stops here with a log and neither callback fires.
  /// </summary>
  void useCoupon(string code, CouponServerData rewardData) {
    Singleton<CouponManager>.Instance.useCouponSuccess = false;
    Singleton<CouponManager>.Instance.useCouponJson = null;
    Singleton<CouponManager>.Instance.useCouponRetry = 0;

    if (rewardData.data != null) {
			StartCoroutine(useCoupon_process(code, rewardData));
    }
    else {
      Debug.LogError("CouponManager useCoupon. rewardData.data is null");
    }
  }

  /// <summary>
  /// Posts the use request through myDataBase.instance.Save_WWWFunc with the form body and a
  /// callback that handles the reply; this coroutine waits for that call to finish.
  /// </summary>
  IEnumerator useCoupon_process(string code, CouponServerData rewardData) {
    string postURL = "http://coupon.example/couponService/coupon/confEvtComp.ctv";

    yield return StartCoroutine(
      myDataBase.instance.Save_WWWFunc(postURL, 
        "POST", 
        "userId=" + Day7SDK.CouponID.Instance.UserID 
        + "&cpCode=" + code 
        + "&appPackage=" + Day7SDK.CouponID.Instance.packageName,
        false,
        delegate(WWW w) 
        {
          if(string.IsNullOrEmpty(w.error))
          {
            JSONObject json = new JSONObject (w.text);

            if (json ["code"].str == Day7SDK.DataServerCommon.NORMAL_CONNECTION_CODE) {
              // Confirm is started before the rewards are delivered. A later confirm failure still
              // reaches OnFailed even though OnReward has already run.
              Singleton<CouponManager>.Instance.useCouponSuccess = true;

              confirmCoupon(code);

              if (Singleton<CouponManager>.Instance.OnReward != null) {
                Singleton<CouponManager>.Instance.OnReward (rewardData.data);
              }
              else {
                Debug.LogError("CouponManager reward process. Singleton<CouponManager>.Instance.OnReward is null");
              }
            } else {
              Debug.LogError("CouponManager useCoupon code : " + json["code"].str + " desc : " + json["desc"].str);

              if (Singleton<CouponManager>.Instance.OnFailed != null) {
                Singleton<CouponManager>.Instance.OnFailed (json["code"].str, json["desc"].str);
              }
            }
          }
          else {
            Debug.LogError("CouponManager useCoupon error : " + w.error);
            Singleton<CouponManager>.Instance.useCouponJson = null;

            if(Singleton<CouponManager>.Instance.useCouponRetry < Singleton<CouponManager>.Instance.retryTime) {
              Singleton<CouponManager>.Instance.useCouponRetry++;

              // Restarted from inside the callback as a new, independent coroutine, with the same
              // code and reward data.
              StartCoroutine(Singleton<CouponManager>.Instance.useCoupon_process(code, rewardData));
            }
            else {
              Singleton<CouponManager>.Instance.useCouponSuccess = false;
              Debug.LogError("CouponManager useCoupon. over retry");

              if (Singleton<CouponManager>.Instance.OnFailed != null) {
                if(this.useCouponJson != null) {
                  Singleton<CouponManager>.Instance.OnFailed ("ConnectionError", this.useCouponJson["desc"].str);
                }
                else {
                  Singleton<CouponManager>.Instance.OnFailed ("ConnectionError", "통신 중 오류가 발생했습니다.");
                }
              }
            }
          } 
        }
      )
    );
  }


  /// <summary>
  /// Resets the confirm state and starts the final report; this step does not touch OnReward.
  /// </summary>
  void confirmCoupon(string code) {
    Singleton<CouponManager>.Instance.confirmCouponSuccess = false;
    Singleton<CouponManager>.Instance.confirmCouponJson = null;
    Singleton<CouponManager>.Instance.confirmCouponRetry = 0;

		StartCoroutine(confirmCoupon_process(code));
  }
  /// <summary>
  /// Same request and retry pattern as the use step, against the confirm endpoint; on success it
  /// only logs the code.
  /// </summary>
  IEnumerator confirmCoupon_process(string code) {
    string postURL = "http://coupon.example/couponService/coupon/confCoupon.ctv";

    yield return StartCoroutine(
      myDataBase.instance.Save_WWWFunc(postURL, 
        "POST", 
        "userId=" + Day7SDK.CouponID.Instance.UserID 
        + "&cpCode=" + code 
        + "&appPackage=" + Day7SDK.CouponID.Instance.packageName,
        false,
        delegate(WWW w) 
        {
          if(string.IsNullOrEmpty(w.error))
          {
            JSONObject json = new JSONObject(w.text);

            if (json ["code"].str == Day7SDK.DataServerCommon.NORMAL_CONNECTION_CODE) {
              Singleton<CouponManager>.Instance.confirmCouponSuccess = true;

              //쿠폰사용 보고 성공
              Debug.Log(
                "code : "+code
              );
            }
            else {
              Debug.LogError("CouponManager confirmCoupon code : " + json["code"].str + " desc : " + json["desc"].str);

              if (Singleton<CouponManager>.Instance.OnFailed != null) {
                Singleton<CouponManager>.Instance.OnFailed (json["code"].str, json["desc"].str);
              }
            }
          }
          else {
            Debug.LogError("CouponManager confirmCoupon error : " + w.error);
            Singleton<CouponManager>.Instance.confirmCouponJson = null;

            // Retries are counted separately from the other steps, so confirm also allows up to
            // retryTime re-sends of its own.
            if(Singleton<CouponManager>.Instance.confirmCouponRetry < Singleton<CouponManager>.Instance.retryTime) {
              Singleton<CouponManager>.Instance.confirmCouponRetry++;

              StartCoroutine(Singleton<CouponManager>.Instance.confirmCoupon_process(code));
            }
            else {
              Singleton<CouponManager>.Instance.confirmCouponSuccess = false;
              Debug.LogError("CouponManager confirmCoupon. over retry");

              if (Singleton<CouponManager>.Instance.OnFailed != null) {
                if(this.confirmCouponJson != null) {
                  Singleton<CouponManager>.Instance.OnFailed ("ConnectionError", this.confirmCouponJson["desc"].str);
                }
                else {
                  Singleton<CouponManager>.Instance.OnFailed ("ConnectionError", "통신 중 오류가 발생했습니다.");
                }
              }
            }
          }
        }
      )
    );
  }
}
