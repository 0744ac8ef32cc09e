using UnityEngine;
using UnityEngine.Events;
using System.Collections;

namespace Day7SDK {
public class CouponID : Day7SDK.Singleton<CouponID>
{
    private const string CouponUserIDKey = "CouponUserIDKey";
    /// <summary>
    /// Stored in PlayerPrefs, so it stays on the device across sessions until DeleteUserID. It is
    /// empty when no ID is stored.
    /// </summary>
    public string UserID
    {
        get
        {
            if (PlayerPrefs.HasKey(CouponUserIDKey))
            {
                return PlayerPrefs.GetString(CouponUserIDKey);
            }
            return string.Empty;
        }
        set
        {
            PlayerPrefs.SetString(CouponUserIDKey, value);
        }
    }

    private bool getUserIDSuccess = false;
    private int getUserIDRetry = 0;

    public bool AutoGetID = true;
    public int retryTime = 3;
    public string packageName = string.Empty;

    // 이건 유니티의 기본 함수인 Awake 함수입니다.
    // 스크립트가 처음 메모리에 로드 될 때 한번만 실행됩니다.
    private void Awake()
    {
        if (AutoGetID)
        {
            // When offline only an error is logged, and this start-up path never fetches again.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // A stored ID skips the fetch.
                if (PlayerPrefs.HasKey(CouponUserIDKey))
                {
                    return;
                }
                else
                {
                    StartCoroutine(getUserID_process());
                }
            }
            else
            {
                Debug.LogError("CouponID Offline");
            }
        }
    }

    // 이건 외부 스크립트 또는 컴포넌트에서 호출해주는 PK를 받아오는 함수입니다.
    // 실행 중인 코루틴을 멈추고 새로 시작합니다.
    public void getUserID(UnityAction callback)
    {
        // Stops any fetch or retry chain already running on this component, so only the new one
        // continues.
        StopAllCoroutines();
        StartCoroutine(getUserID_process(callback));
    }

    // 이건 서버와 통신하는 부분이 코루틴부분 입니다.
    // 코루틴이 끝나면 finally 블록에서 재시도 여부를 처리합니다.
    private IEnumerator getUserID_process(UnityAction SuccessCallback = null)
    {
        try
        {
            // www 오브젝트를 이용해서 서버에 접속합니다.
            WWW www = new WWW("http://pk?AppPackage=" + packageName);
            // 서버에서 값을 가져올때 까지 대기합니다.
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                // JSON객체를 생성합니다
                JSONObject recvData = new JSONObject(www.text);
                UserID = recvData["userId"].str;
                getUserIDSuccess = true;
                if (SuccessCallback != null) SuccessCallback();
            }
        }
        finally
        {
            // 만약 getUserIDSuccess 가 false 이면서 
            // getUserIDRetry 값이 retryTime 보다 작다면
            // UserID에 문제가 있다고 판단하여 다시 getUserID_process 코루틴을 재시작합니다.
            // getUserIDRetry 값이 retryTime 값에 도달하면 재시작을 중지합니다.
            if (!getUserIDSuccess)
            {
                // The retry count is never reset, so every run shares one budget. This includes
                // runs started by getUserID. Over the component's life at most retryTime extra
                // runs start.
                if (getUserIDRetry < retryTime)
                {
                    getUserIDRetry++;
                    StartCoroutine(getUserID_process(SuccessCallback));
                }
                else
                {
                    Debug.LogError("CouponID getUserID. over retry");
                }
            }
        }
    }

    public void DeleteUserID()
    {
        PlayerPrefs.DeleteKey(CouponUserIDKey);
    }
}
}
