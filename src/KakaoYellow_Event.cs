/*
 * Grants a one-time reward for visiting a channel page. Pressing "yes" raises a flag and opens the
 * page. The next resume clears the flag and, after 0.2 s, adds 1000 gold, stores KAKAO_YELLOW_KEY,
 * shows the blocking overlay and shows a toast.
 */
using System.Collections;
using UnityEngine;
using com.evnonor;

public class KakaoYellow_Event : EventManager
{
    /// <summary>
    /// Overlay activated once the reward key is stored. This class never deactivates it.
    /// </summary>
    public GameObject gObjBlck;

    bool kakaoYellowFlag;

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
        }
        else
        {
            if (kakaoYellowFlag)
            {
                // Cleared before the coroutine starts, so only one grant follows each visit.
                kakaoYellowFlag = false;
                StartCoroutine(DelayGivePopup());
            }
        }
    }

    void OnEnable()
    {
        checkBtn();
    }

    public void checkBtn()
    {
        if (Prefs.getPrefsBoolean(Prefs.KAKAO_YELLOW_KEY))
        {
            gObjBlck.SetActive(true);
        }
    }

    public override void OnClick(GameObject gui)
    {
        if ("yes".Equals(gui.name) == true)
        {
            kakaoYellowFlag = true;
            Application.OpenURL("http://plus.kakao.com/home/@studio_channel");
        }
    }

    IEnumerator DelayGivePopup()
    {
        yield return new WaitForSeconds(0.2f);
        Prefs.setPrefsGold(1000);
        Prefs.setPrefsBoolean(Prefs.KAKAO_YELLOW_KEY, true);
        checkBtn();
        AndroidToast.ShowToastNotification(Localization.Get("text_95"), 1);
    }
}
