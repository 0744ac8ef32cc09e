/*
 * Shows the date selection screen for the current character and day. Awake loads data and fills in
 * the gold and title labels, and Start lays out the UI, then buttonSetting marks each of the five
 * date buttons. A click resumes a date already in progress, opens a paid popup (goDate →
 * DatePurchase → heartView), or goes straight to heartView for the special date. heartView marks
 * the date as in progress, adds heart points and plays a heart tween, and the tween's end calls
 * animationEnd and then DateStart, which swaps to the play view. mClick_number, mData_open_gold
 * and datePointFlag carry state between these steps.
 */
using UnityEngine;
using System.Collections.Generic;
using DeviceKit;

public class dateStageScript : MonoBehaviour
{
    public GameObject object_bg;
    public Sprite background;

    public GameObject sp_date_box;
    public GameObject sp_tip_box;
    public GameObject btn_shop;
    public GameObject btn_next;
    public GameObject sp_character;
    public UILabel Label_mes;
    public UILabel titleTxt;
    public UILabel goldTxt;

    public GameObject character_men;
    public GameObject playScript;
    public GameObject[] hearts;
    public GameObject btn_bikini;

    private List<UISprite> arBtn_date;
    private int mData_open_gold;
    private int mClick_number;
    private int mCharacterNumber;
    private bool specialDateFalg;
    private bool specialDateFalg2;
    private int dayNo;
    private bool datePointFlag;

    // Use this for initialization
    void Start()
    {
        //@ BGM setting
        MonoSingleton<Main>.Instance.playBgm("bgm_datechoice");

        object_bg.GetComponent<UI2DSprite>().sprite2D = background;

        sp_date_box.SetActive(true);
        sp_tip_box.SetActive(true);
        btn_shop.SetActive(true);
        btn_next.SetActive(false);
        sp_character.SetActive(true);
        // The character is placed at a fixed spot on the selection screen each time it opens.
        sp_character.transform.localPosition = new Vector3(-30f, 100f, 0f);
        character_men.GetComponent<characterMenScript>().characterSetting(null);
        Label_mes.text = Localization.Get("text_114");

        buttonSetting();
    }

    void Awake()
    {
        // Awake runs before Start, so the girl and date-point lists are loaded before
        // buttonSetting and onClicked_stage read them.
        ClassSingleton<DataPaser>.Instance.getGirlData();
        ClassSingleton<DataPaser>.Instance.getDatePointData();

        // mCharacterNumber is zero-based: it is compared with girlNo - 1 and used directly as an
        // array index.
        mCharacterNumber = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);

        dayNo = Prefs.getPrefsInt(Prefs.PLAY_DAY);

        viewGoldTitleUI(dayNo);
    }

    public void viewGoldUI()
    {
        int gold = PlayerPrefs.GetInt(Prefs.PREFS_GOLD);

        goldTxt.text = gold.ToString();
    }

    public void viewGoldTitleUI(int dayNo)
    {
        viewGoldUI();

        // If no day entry matches, day stays empty and the title reads e.g. "Day 3()"; a match
        // with day "X" gives "Day 3(X)".
        string day = string.Empty;

        List<DayData> dayList = ClassSingleton<DataInfo>.Instance.getDayDataList();
        for (int i = 0; i < dayList.Count; i++)
        {
            if (dayList[i].day_no == dayNo)
            {
                day = dayList[i].day;
                break;
            }
        }

        titleTxt.text = "Day " + dayNo + "(" + day + ")";
    }

    public void buttonSetting()
    {
        List<GirlData> GirlDataList = ClassSingleton<DataInfo>.Instance.getGirlDataList();
        for (int i = 0; i < GirlDataList.Count; i++)
        {
            // specialDateFalg becomes true when the current girl's record has buyLook == 1, and it
            // later decides between the special mark and a lock on the special date.
            if ((mCharacterNumber == GirlDataList[i].girlNo - 1) && (GirlDataList[i].buyLook == 1))
            {
                specialDateFalg = true;
                break;
            }
        }

        arBtn_date = new List<UISprite>();
        // The loop expects exactly five children, btn_date_1 to btn_date_5, and i is the
        // zero-based date index.
        for (int i = 0; i < 5; i++)
        {
            UISprite btn_date = sp_date_box.transform.Find("btn_date_" + (i + 1)).GetComponent<UISprite>();
            arBtn_date.Add(btn_date);

            UILabel date_title = btn_date.transform.Find("Label_title").GetComponent<UILabel>();
            date_title.text = StringDatas.DATE_LIST_NAME[mCharacterNumber, i];

            UISprite gold_label = btn_date.transform.Find("sp_gold").GetComponent<UISprite>();

            UILabel gold_num = gold_label.transform.Find("Label_gold").GetComponent<UILabel>();

            // The paid flag is per character and date, e.g. "{DATE_OPEN}_2_4" for character 2,
            // date 4.
            string prefsName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.DATE_OPEN, mCharacterNumber, i).ToString();
            if (Prefs.getPrefsBoolean(prefsName))
            {
                gold_label.gameObject.SetActive(false);
            }
            else
            {
                // Every unpaid date sets the same price. goDate reads mData_open_gold only for an
                // unpaid date, so by then this line has run.
                mData_open_gold = Strings.DATE_OPEN;
                gold_num.text = Strings.DATE_OPEN.ToString();
            }

            // The clear and step keys append only the date index, not the character number.
            if (Prefs.getPrefsBoolean(Prefs.DATE_CLEAR + i))
            {
                gold_label.gameObject.SetActive(false);
                // A cleared date gets its lock shown, so later clicks on it go to the lock branch
                // of onClicked_stage.
                btn_date.transform.Find("lock").gameObject.SetActive(true);
                //@ Special Date에 해당하면
                if (Strings.DATE_SPECIAL_LIST[mCharacterNumber] == (i))
                {
                    specialDateFalg2 = true;
                }
            }
            else if (Prefs.getPrefsBoolean(Prefs.DATE_STEP + i))
            {
                gold_label.gameObject.SetActive(false);
            }

            // This check runs last, so the special date always hides its price and gets the
            // special sprite, whatever the earlier checks set.
            if (Strings.DATE_SPECIAL_LIST[mCharacterNumber] == (i))
            {
                gold_label.gameObject.SetActive(false);
                btn_date.spriteName = "btn_p9_2";
                if (specialDateFalg)
                {
                    btn_date.transform.Find("special").gameObject.SetActive(true);
                }
                else
                {
                    btn_date.transform.Find("lock").gameObject.SetActive(true);
                }
            }
        }
    }

    public void onClicked_shop()
    {
        string content = Localization.Get("text_115");
        Popup.Instance.OpenPopUP("notice", content, goLookChange, null, true);
    }

    public void onClicked_stage(GameObject _button)
    {
        // The lock branch never starts a date: it warns if any date is in progress, stays silent
        // once the special date is cleared, and offers the look change only for the special date
        // without a bought look.
        if (_button.name.Equals("lock"))
        {
            for (int i = 0; i < 5; i++)
            {
                if (Prefs.getPrefsBoolean(Prefs.DATE_STEP + i))
                {
                    string content = Localization.Get("text_116");
                    Popup.Instance.OpenPopUP("notice", content);
                    return;
                }
            }

            if (specialDateFalg2)
            {
                return;
            }

            // The index comes from the parent's name, so "btn_date_3" gives 2.
            int clicked_number = (int.Parse(_button.transform.parent.name.Substring(_button.transform.parent.name.Length - 1, 1))) - 1;
            if (Strings.DATE_SPECIAL_LIST[mCharacterNumber] == (clicked_number) && !specialDateFalg)
            {
                string content = Localization.Get("text_115");
                Popup.Instance.OpenPopUP("notice", content, goLookChange, null, true);
            }

            return;
        }

        // The button name's last digit minus one gives the date index, so "btn_date_4" gives 3.
        mClick_number = (int.Parse(_button.name.Substring(_button.name.Length - 1, 1))) - 1;

        // The index is copied to the persistent singleton so that later scenes know which date was
        // picked.
        MonoSingleton<Story_Date_Manager>.Instance.mClick_number = mClick_number;

        // A date already in progress resumes at once: heart points are added again and DateStart
        // runs without the heart animation.
        if (Prefs.getPrefsBoolean(Prefs.DATE_STEP + mClick_number))
        {
            List<DatePointData> DatePointDataList = ClassSingleton<DataInfo>.Instance.getDatePointDataList();
            for (int i = 0; i < DatePointDataList.Count; i++)
            {
                // Only the first entry for this girl and day is checked. datePointFlag is never
                // reset in this class, so once it is true it stays true while the object lives.
                if ((DatePointDataList[i].girlNo == (mCharacterNumber + 1)) && (DatePointDataList[i].day == dayNo))
                {
                    if (DatePointDataList[i].datePoint == mClick_number)
                    {
                        datePointFlag = true;
                    }
                    break;
                }
            }

            if (datePointFlag)
            {
                game_play_script.heartScore += 10;
            }
            else
            {
                game_play_script.heartScore += 5;
            }

            DateStart();
            return;
        }

        //@ Play중이라면
        bool playFlag = false;
        // Any other date in progress blocks a new one.
        for (int i = 0; i < 5; i++)
        {
            if (Prefs.getPrefsBoolean(Prefs.DATE_STEP + i))
            {
                playFlag = true;
                break;
            }
        }

        if (playFlag)
        {
            string content = Localization.Get("text_116");
            Popup.Instance.OpenPopUP("notice", content);
        }
        else
        {
            // The special date skips the price popup and goes straight to the heart step.
            if (Strings.DATE_SPECIAL_LIST[mCharacterNumber] == (mClick_number))
            {
                heartView();
            }
            else
            {
                // goDate gets the popup's answer; the date's title is passed along for display.
                Popup.Instance.OpenPopUP("date", null, goDate, StringDatas.DATE_LIST_NAME[mCharacterNumber, mClick_number], true);
            }
        }

    }

    void goLookChange(bool bOK, object caller)
    {
        if (bOK)
        {
            LookChange_Event.sceneFlag = 1;
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "scene_look_change");
        }
    }

    void goDate(bool bOK, object caller)
    {
        if (bOK)
        {
            string prefsName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.DATE_OPEN, mCharacterNumber, mClick_number).ToString();
            // A date already paid for goes on without charging again.
            if (Prefs.getPrefsBoolean(prefsName))
            {
                heartView();
            }
            else
            {
                int playerGold = Prefs.getPrefsGold();

                // Gold equal to the price is enough; with less, the notice offers Main's offerwall
                // callback and nothing is charged.
                if (playerGold < mData_open_gold)
                {
                    string content = Localization.Get("text_78");
                    Popup.Instance.OpenPopUP("notice", content, MonoSingleton<Main>.Instance.goldFailOpenOfferwall, null, false);
                    return;
                }

                DatePurchase();

            }
        }
    }

    public void DatePurchase()
    {
        // 골드차감
        Prefs.setPrefsGold(-mData_open_gold);
        // 데이타저장
        string prefsName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.DATE_OPEN, mCharacterNumber, mClick_number).ToString();
        Prefs.setPrefsBoolean(prefsName, true);

        #region Day7AdUtil
        string retentionMessage = string.Empty;
        // The retention message depends on the character number 0 to 4; any other number leaves it
        // empty.
        switch (mCharacterNumber)
        {
            case 0:
                retentionMessage = Localization.Get("text_118");
                break;
            case 1:
                retentionMessage = Localization.Get("text_119");
                break;
            case 2:
                retentionMessage = Localization.Get("text_120");
                break;
            case 3:
                retentionMessage = Localization.Get("text_121");
                break;
            case 4:
                retentionMessage = Localization.Get("text_122");
                break;
        }

        Day7OfferwallAds.Instance.SendRetention(retentionMessage);
        #endregion

        heartView();
    }

    private void heartView()
    {
        // DATE_STEP is set before the animation, so the date already counts as in progress if the
        // scene is left mid-tween.
        Prefs.setPrefsBoolean(Prefs.DATE_STEP + mClick_number, true);

        //날짜데이타리스트 중에서 같은 소녀/날짜에 해당하는 데이타에서 데이트번호를 체크한다.
        List<DatePointData> DatePointDataList = ClassSingleton<DataInfo>.Instance.getDatePointDataList();
        for (int i = 0; i < DatePointDataList.Count; i++)
        {
            if ((DatePointDataList[i].girlNo == (mCharacterNumber + 1)) && (DatePointDataList[i].day == dayNo))
            {
                if (DatePointDataList[i].datePoint == mClick_number)
                {
                    datePointFlag = true;
                }
                break;
            }
        }

        GameObject heart = null;
        // A matching date point adds 10 and uses hearts[1]; any other adds 5 and uses hearts[0].
        if (datePointFlag)
        {
            game_play_script.heartScore += 10;
            heart = hearts[1];
        }
        else
        {
            game_play_script.heartScore += 5;
            heart = hearts[0];
        }

        heart.SetActive(true);
        Vector3 originalPos = heart.transform.localPosition;
        // The target is 30 units above the start, and the two-argument Vector3 sets z to 0.
        Vector3 changePos = new Vector3(heart.transform.localPosition.x, heart.transform.localPosition.y + 30f);
        ClassSingleton<TweenScript>.Instance.setTweenPosition(heart, 0f, 1f, originalPos, changePos);

        TweenAlpha tweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(heart, 0f, 1.2f, 1f, 0f);
        // The delegate calls animationEnd by name on this component once the alpha tween finishes,
        // which is what moves on to DateStart.
        EventDelegate TweenFinished = ClassSingleton<TweenScript>.Instance.setEventDelegate(heart, gameObject.GetComponent<dateStageScript>(), "animationEnd");
        EventDelegate.Add(tweenAlpha.onFinished, TweenFinished);
    }

    public void DateStart()
    {
        MonoSingleton<Story_Date_Manager>.Instance.dateFlag = true;
        // flag = 1 makes Story_Date_Manager.Start show objects[1] on its next load.
        Story_Date_Manager.flag = 1;

        sp_date_box.SetActive(false);
        sp_tip_box.SetActive(false);
        btn_shop.SetActive(false);
        btn_next.SetActive(true);
        playScript.SetActive(true);
    }

    public void animationEnd(GameObject _gameObject)
    {
        // Only objects named heart5 or heart10 start the date; any other finished tween is
        // ignored.
        if ("heart5".Equals(_gameObject.name) || "heart10".Equals(_gameObject.name))
        {
            DateStart();
        }
    }

}
