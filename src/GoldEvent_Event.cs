/*
 * Runs a panel of one-time social rewards. A button press either opens a notice popup whose
 * callback is tagged with a service name, or shows the native news feed and marks that reward's
 * key. An accepted popup raises a per-service flag, and the next resume turns that flag into a
 * delayed 1000-gold grant. The grant, the key marking and the UI refresh (checkBtn,
 * viewEventBtnUI) all go through the numbered keys built from Prefs.GOLD_EVENT: 1, 5 and 6 for the
 * three services, and 3 for the share lock.
 */
using System.Collections;
using UnityEngine;
using com.evnonor;

public class GoldEvent_Event : EventManager
{
    /// <summary>
    /// Its child named "lock" is shown once key 3 is stored.
    /// </summary>
    public GameObject twitterShare;
    /// <summary>
    /// Indices 0, 1 and 2 pair with event keys 1, 5 and 6 in viewEventBtnUI. The grid relayout
    /// reads this array's first element, so it cannot be empty.
    /// </summary>
    public GameObject[] mEventBtns;
    public GameObject freeGroup;

    /// <summary>
    /// Set by an accepted popup and consumed on the next resume. This lets the reward arrive after
    /// the player comes back from the opened page.
    /// </summary>
    bool mSocialFacebookFlag;
    bool mSocialYoutubeFlag;
    bool mSocialInstagramFlag;

    /// <summary>
    /// Static, so it stays set across instances for the life of the process. After the first send,
    /// further share presses in that process do nothing.
    /// </summary>
    public static bool twitterShareFlag;

    void OnEnable()
    {
        // Shown or hidden each time the panel is enabled.
        if (Day7ADLib.Instance.isUseDay7Ad())
        {
            freeGroup.SetActive(true);
        }
        else
        {
            freeGroup.SetActive(false);
        }

        // For KR and TW every event button is shown, and for JP every one is hidden. Any other
        // language leaves the buttons as they were.
        if ("KR".Equals(Localization.language) || "TW".Equals(Localization.language))
        {
            for (int i = 0; i < mEventBtns.Length; ++i)
            {
                mEventBtns[i].gameObject.SetActive(true);
            }
        }
        else if ("JP".Equals(Localization.language))
        {
            for (int i = 0; i < mEventBtns.Length; ++i)
            {
                mEventBtns[i].gameObject.SetActive(false);
            }
        }

        // Re-lays out the buttons' parent grid after their visibility changes above.
        mEventBtns[0].transform.parent.GetComponent<UIGrid>().Reposition();

        // Runs after the language toggles, so the stored-key state is applied last.
        checkBtn();
        viewEventBtnUI();
    }
    void OnDisable()
    {

    }

    /// <summary>
    /// Runs with pause false when the app returns to the foreground. Each raised flag is cleared
    /// before its coroutine starts, so a later resume does not grant the reward twice.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            if (mSocialFacebookFlag)
            {
                mSocialFacebookFlag = false;
                StartCoroutine(DelayGivePopup(1));
            }
            if (mSocialYoutubeFlag)
            {
                mSocialYoutubeFlag = false;
                StartCoroutine(DelayGivePopup(5));
            }
            if (mSocialInstagramFlag)
            {
                mSocialInstagramFlag = false;
                StartCoroutine(DelayGivePopup(6));
            }
        }
    }

    public void checkBtn()
    {
        // Only turns the lock on. Nothing in this class turns it off.
        if (Prefs.getPrefsBoolean(Prefs.GOLD_EVENT + 3))
        {
            twitterShare.transform.Find("lock").gameObject.SetActive(true);
        }
    }
    public void viewEventBtnUI()
    {
        // Child 1 of each button is hidden once its key is stored. Example: with key 5 stored,
        // mEventBtns[1] hides its second child.
        if (checkEventKey(1))
            mEventBtns[0].transform.GetChild(1).gameObject.SetActive(false);
        if (checkEventKey(5))
            mEventBtns[1].transform.GetChild(1).gameObject.SetActive(false);
        if (checkEventKey(6))
            mEventBtns[2].transform.GetChild(1).gameObject.SetActive(false);
    }

    bool checkEventKey(int keyNo)
    {
        // Builds the key by appending the number to GOLD_EVENT, e.g. 5 gives GOLD_EVENT followed
        // by "5".
        return Prefs.getPrefsBoolean(string.Format("{0}{1}", Prefs.GOLD_EVENT, keyNo));
    }

    public override void OnClick(GameObject gui)
    {
        if (gui.name.Equals("give_btn") == true)
        {
            // The reward is chosen by the name of the button's parent. item1, item3 and item5 do
            // nothing.
            string itemName = gui.transform.parent.name;
            if ("item1".Equals(itemName) == true)
            {
            }
            else if ("item2".Equals(itemName) == true)
            {
                // The first press shows the notice, with "facebook" as the caller passed back to
                // SocialOpenUrlCallBack. Once key 1 is stored, a press only shows the feed and
                // re-marks the key.
                if (checkEventKey(1) == false)
                {
                    string getText = Localization.Get("text_215");
                    iGoSingleTone<Popup>.Instance.OpenPopUP("notice", getText, SocialOpenUrlCallBack, "facebook", true);
                }
                else
                {
                    AndroidJavaClass adManagerClass = new AndroidJavaClass("com.evnonor.ADManager");
                    adManagerClass.CallStatic("showNewsFeed");
                    Prefs.setPrefsBoolean(Prefs.GOLD_EVENT + 1, true);
                }
            }
            else if ("item3".Equals(itemName) == true)
            {

            }
            else if ("item4".Equals(itemName) == true)
            {
                if (twitterShareFlag)
                    return;
                twitterShareFlag = true;
                // Key 3 is not written here, so this path by itself does not trigger the lock that
                // checkBtn shows.
                Main.Instance.TwitterTextSend(Localization.Get("text_94"));
            }
            else if ("item5".Equals(itemName) == true)
            {

            }
            else if ("item6".Equals(itemName) == true)
            {
                if (checkEventKey(5) == false)
                {
                    string getText = Localization.Get("text_216");
                    iGoSingleTone<Popup>.Instance.OpenPopUP("notice", getText, SocialOpenUrlCallBack, "youtube", true);
                }
                else
                {
                    AndroidJavaClass adManagerClass = new AndroidJavaClass("com.evnonor.ADManager");
                    adManagerClass.CallStatic("showNewsFeed");
                    Prefs.setPrefsBoolean(Prefs.GOLD_EVENT + 5, true);
                }
            }
            else if ("item7".Equals(itemName) == true)
            {
                if (checkEventKey(6) == false)
                {
                    string getText = Localization.Get("text_217");
                    iGoSingleTone<Popup>.Instance.OpenPopUP("notice", getText, SocialOpenUrlCallBack, "instagram", true);
                }
                else
                {
                    Debug.Log("iioopp 1:goldevent_event");
                    AndroidJavaClass adManagerClass = new AndroidJavaClass("com.evnonor.ADManager");
                    adManagerClass.CallStatic("showNewsFeed");
                    Prefs.setPrefsBoolean(Prefs.GOLD_EVENT + 6, true);
                }
            }
        }
        else if( gui.name.Equals("free1") == true)
        {
            Day7OfferwallAds.Instance.ShowOfferwall2();
        }
    }

    private void SocialOpenUrlCallBack(bool bOK, object caller)
    {
        // The cast expects the string tag given to OpenPopUP in OnClick.
        var sSns = (string)caller;

        if (bOK)
        {
            if ("facebook".Equals(sSns))
            {
                // The flag is tested before the key is written a few lines below. Reversed, the
                // key would already be true, the flag would never be raised, and no reward would
                // follow on resume.
                if (checkEventKey(1) == false)
                {
                    mSocialFacebookFlag = true;
                }
                AndroidJavaClass adManagerClass = new AndroidJavaClass("com.evnonor.ADManager");
                adManagerClass.CallStatic("showNewsFeed");

                Debug.Log("iioopp 1:SocialOpenUrlCallBack");
                Prefs.setPrefsBoolean(Prefs.GOLD_EVENT + 1, true);
            }
            else if ("youtube".Equals(sSns))
            {
                if (checkEventKey(5) == false)
                {
                    mSocialYoutubeFlag = true;
                }
                AndroidJavaClass adManagerClass = new AndroidJavaClass("com.evnonor.ADManager");
                adManagerClass.CallStatic("showNewsFeed");

                Debug.Log("iioopp 1:SocialOpenUrlCallBack");
                Prefs.setPrefsBoolean(Prefs.GOLD_EVENT + 5, true);
            }
            else if ("instagram".Equals(sSns))
            {
                if (checkEventKey(6) == false)
                {
                    mSocialInstagramFlag = true;
                }
                AndroidJavaClass adManagerClass = new AndroidJavaClass("com.evnonor.ADManager");
                adManagerClass.CallStatic("showNewsFeed");

                Debug.Log("iioopp 1:SocialOpenUrlCallBack");
                Prefs.setPrefsBoolean(Prefs.GOLD_EVENT + 6, true);
            }
        }
        else
        {
            // A decline still marks the key, so the reward is closed without gold and its button
            // marker is hidden at once.
            int nKeyNo = 0;
            if ("facebook".Equals(sSns))
            {
                nKeyNo = 1;
            }
            else if ("youtube".Equals(sSns))
            {
                nKeyNo = 5;
            }
            else if ("instagram".Equals(sSns))
            {
                nKeyNo = 6;
            }

            Prefs.setPrefsBoolean(Prefs.GOLD_EVENT + nKeyNo, true);
            viewEventBtnUI(); 
        }
    }

    void Day7FacebookAPIOnReward()
    {
        Debug.LogError("Day7FacebookAPI 보상지급!!");
        // Grants key 1 through the same delayed path as a resume.
        StartCoroutine(DelayGivePopup(1));
    }

    /// <summary>
    /// The 0.2 s wait follows the resume. setPrefsGold takes a change rather than a total, as the
    /// negative price in itemBuy shows, so this adds 1000. Marking the key and refreshing both UI
    /// methods keeps a second grant from showing as available.
    /// </summary>
    IEnumerator DelayGivePopup(int keyNo)
    {
        yield return new WaitForSeconds(0.2f);
        Prefs.setPrefsGold(1000);
        Prefs.setPrefsBoolean(Prefs.GOLD_EVENT + keyNo, true);
        checkBtn();
        viewEventBtnUI();
        Main.Instance.ShowToast(Localization.Get("text_95"));
    }
    public void GoProvision()
    {
        // Falls back to "ko" for any language not matched below. Both Chinese and
        // ChineseTraditional map to "zh-cht".
        string lang = "ko";
        if (Application.systemLanguage.Equals(SystemLanguage.Japanese))
        {
            lang = "ja";
        }
        else if (Application.systemLanguage.Equals(SystemLanguage.ChineseTraditional) || Application.systemLanguage.Equals(SystemLanguage.Chinese))
        {
            lang = "zh-cht";
        }
        else if (Application.systemLanguage.Equals(SystemLanguage.English))
        {
            lang = "en";
        }
        Application.OpenURL("http://admin.terms-portal.example/provision/provision.php?lang=" + lang);
    }
}
