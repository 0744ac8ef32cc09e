/*
 * Drives the home screen of a day-based story game. On enable it picks the background for the
 * chosen character, fades out a black shadow and runs homeStart. homeStart reads the saved day,
 * step and scores from Prefs, then jumps to the ending scene, runs the home tutorial, shows a trip
 * choice or plays the entry animation. Tween finishes are routed back into animationEnd, which
 * uses the finished object's name to chain the charm bar fill, the end of the tutorial and the
 * hiding of the shadow. The right-hand buttons, built by BtnSetting and restyled by
 * rightBtnRefresh from the day's event number, open popups or push other scenes after setting
 * static flags on Story_Date_Manager and Load_Asset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HomeScript : MonoSingleton<HomeScript>
{
	
	
	#region declare 

	public UI2DSprite object_background;
	/// <summary>
	/// Searched by name in setBackground, where an entry named bg_image1_N is picked for character
	/// number N-1.
	/// </summary>
	public Sprite[] bgSprites;
	public GameObject object_ment_box;
	public GameObject object_character;
	public GameObject object_right_btn;
	
	public GameObject object_item;
	public GameObject object_arrow;

	public GameObject object_charm_box;
	public GameObject sp_bottom_item_list;
	public GameObject sp_bottom_tirp_box;
	public GameObject object_tip_box;
	public UILabel object_tip_txt;
	public GameObject object_prograssBar;
	public UILabel label_charm_persent;

	public GameObject character_men;
	public GameObject object_trip_btn;

	public GameObject black_shodow;
	public Item_Event item_event;

	private UIButton btn_tutorial_next;

	/// <summary>
	/// Filled by BtnSetting in the order katalk, play, transfer, shop, bikini, and the entry
	/// coroutine indexes it by that position.
	/// </summary>
	private List<GameObject> array_Object_button;
	/// <summary>
	/// The title and icon lists hold only the first three buttons, so index 1 in them is the play
	/// button.
	/// </summary>
	private List<UISprite> array_sprite_title;
	private List<UISprite> array_sprite_icon;
	private List<UISprite> array_sprite_lock;

	private List<DialogTable> list_tutorial;
	private DialogTable tutorial_data;
	
	public ParticleSystem mParticle_clothes_puchase, mParticle_clothes_change;
	public ParticleSystem mParticle_hair_puchase, mParticle_hair_change;


	public TitleView titleView;

	private int mItemTpye;
	private int mPlayDay;
	/// <summary>
	/// Position in list_tutorial. Both the next button and the charm bar finishing during the
	/// tutorial advance it.
	/// </summary>
	private int mTutorial_index;
	/// <summary>
	/// Which right-hand button the entry coroutine slides in next. startAnimation resets it.
	/// </summary>
	private int mRight_btn_AniIndex;
	/// <summary>
	/// Target fill of the charm bar: the charm percent divided by 100.
	/// </summary>
	private float charmSlider;
	/// <summary>
	/// True only for the day-22 trip choice, until the player confirms going home.
	/// </summary>
	private bool trip_event;
	/// <summary>
	/// Event number of the current day from the day data. It chooses the play button's look and the
	/// story flag that button sets.
	/// </summary>
	public int homeEventNo;
	public int stepNo;
	private int girlNo;

	/// <summary>
	/// Set when the store page opens from the review prompt, and checked when the app resumes.
	/// </summary>
	private bool reviewRewardFlag = false;

	/// <summary>
	/// Static, so other scripts can see that the home tutorial is running.
	/// </summary>
	public static bool tutorialFlag = false;
	/// <summary>
	/// Set while a tutorial step waits for the player to change style. Hair particles are held back
	/// while it is set.
	/// </summary>
	public static bool tutorialLockFlag = false;

	#endregion

	#region awake & start 
	/// <summary>
	/// Shows or hides all four particle objects together. homeStart turns them on and OnDisable
	/// turns them off.
	/// </summary>
	public void particleOnOff(bool flag){
		mParticle_clothes_puchase.transform.gameObject.SetActive (flag);
		mParticle_clothes_change.transform.gameObject.SetActive (flag);
		mParticle_hair_puchase.transform.gameObject.SetActive (flag);
		mParticle_hair_change.transform.gameObject.SetActive (flag);
	}

	void OnEnable()
	{
		Day7ADLib.Instance.HideADMainIcon();
		// The character number is read first because the background, the Saturday check and the
		// trip key all use it.
		girlNo = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);
		setBackground();
		blackShadowOn();
		homeStart();
	}
	void setBackground()
	{
		if (girlNo > 0)
		{
			// Character 0 keeps the scene's default background. For girlNo 1 the sprite looked up
			// is bg_image1_2.
			string spriteName = Strings.sbBuilder().AppendFormat("bg_image1_{0}",girlNo + 1).ToString();
			Sprite sp = null;
			for (int i = 0 ; i<bgSprites.Length ; i++)
			{
				if (bgSprites[i].name.Equals(spriteName))
				{
					sp = bgSprites[i];
					break;
				}
			}
			object_background.sprite2D = sp;
		}
	}

	void OnDisable()
	{
		particleOnOff (false);
	}

    private void OnApplicationPause(bool pause)
    {
        if( pause ) { }
        else
        {
            // Resuming with the flag set means the player is back from the store page opened by
            // goReview. The flag is cleared so this is handled once.
            if (!reviewRewardFlag)
                return;
            reviewRewardFlag = false;

            StartCoroutine(DelayReviewReward());
        }
    }
    IEnumerator DelayReviewReward()
    {
        // The review is recorded one second after resume, which keeps the day-11 prompt from
        // appearing again.
        yield return new WaitForSeconds(1f);
        Prefs.setPrefsBoolean(Prefs.REVIEW_KEY, true);
    }

    void blackShadowOn()
	{
		black_shodow.SetActive (true);
		// The shadow fades as the screen opens, and its finish callback reaches animationEnd,
		// whose black_shdow branch deactivates it.
		TweenAlpha _tween = ClassSingleton<TweenScript>.Instance.setTweenAlpha(black_shodow, 0.0f, 2.0f, 1.0f, 0.0f);
		EventDelegate ed = ClassSingleton<TweenScript>.Instance.setEventDelegate (black_shodow, this.gameObject.GetComponent<HomeScript>(), "animationEnd");
		EventDelegate.Add (_tween.onFinished, ed);
	}
	IEnumerator DelayGoEnding()
	{
		yield return new WaitForSeconds (1f);
		// Pushes the asset-loading scene with the story flags set by homeStart's day-36 branch.
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "scene_load_asset");
	}
	/**@brief 홈 화면 구성 */
	public void homeStart()
	{
		MonoSingleton<Main>.Instance.playBgm ("bgm_myroom");
		particleOnOff (true);
		// Deleting this key re-enables the right-hand buttons that setItemPurchase blocked.
		PlayerPrefs.DeleteKey (Prefs.CHANGE_CLICK_OFF);
		mPlayDay = Prefs.getPrefsInt (Prefs.PLAY_DAY);
		stepNo = Prefs.getPrefsInt (Prefs.PLAY_STEP);

		// On day 36 the home screen is skipped. If charm plus look charm reaches the character's
		// happy-ending point, the ending flag is set, and the loading scene is pushed after a
		// one-second delay.
		if (mPlayDay == 36) {
			int charmScore = Prefs.getPrefsInt (Prefs.CHARM_SCORE) + Prefs.getPrefsInt (Prefs.LOOK_CHARM_SCORE);
			if (charmScore >= Strings.HAPPY_ENDING_POINT[girlNo]) {
				Story_Date_Manager.endingFlag = true;
			}
			titleView.viewGoldUI ();
			Story_Date_Manager.flag = 2;
			Load_Asset.sceneFlagNo = 1;

			StartCoroutine(DelayGoEnding());
			return;
		}
		titleView.viewGoldTitleUI (mPlayDay);

		// The goodbye notice wins over the event notice. If both flags are set, eventFlag stays
		// set and its notice shows on a later visit.
		if (Story_Date_Manager.goodByeFlag) {
			Story_Date_Manager.goodByeFlag = false;
			string openMsg = Localization.Get("text_148");
			Popup.Instance.OpenPopUP ("notice", openMsg,null);
		}else {
			if (Story_Date_Manager.eventFlag){
				Story_Date_Manager.eventFlag = false;
				string openMsg = Localization.Get("text_149");
				Popup.Instance.OpenPopUP ("notice", openMsg,null);
			}
		}

		// Every even day from 2 to 34 shows a mid ad. Day 11 is odd, so this branch never shadows
		// the review branch below.
		if (mPlayDay == 2 || mPlayDay == 4 || mPlayDay == 6 || mPlayDay == 8 || mPlayDay == 10 || mPlayDay == 12 || mPlayDay == 14 || mPlayDay == 16 ||
			mPlayDay == 18 || mPlayDay == 20 || mPlayDay == 22 || mPlayDay == 24 || mPlayDay == 26 || mPlayDay == 28 || mPlayDay == 30 || mPlayDay == 32 || mPlayDay == 34)
		{
			Day7ADLib.Instance.ShowADMid (Day7ADLib.AniType.none);
		}
        else if (mPlayDay == 11 && !Prefs.getPrefsBoolean(Prefs.REVIEW_KEY) &&
            Day7ADLib.Instance.isUseDay7Ad())
        {           
            string openMsg = Localization.Get("text_150");
            // The review prompt appears only on day 11, while no review has been recorded and
            // Alsavio ads are in use.
            Popup.Instance.OpenPopUP("notice", openMsg, goReview, null, true);
        }
        trip_event = false;
        // The trip choice appears on day 22 unless this character's trip key is already set.
        if (mPlayDay == 22 && !Prefs.getPrefsBoolean(Prefs.TRIP_EVENT + girlNo)) {
			trip_event = true;
		}

		// The interim check popup opens on a Saturday day when the character is not 0 and either
		// of its two men items is not saved.
		if (girlNo > 0) {
			if (isSaturday () && !checkSaveItem ()) {
				Popup.Instance.OpenPopUP ("interimCheck",null);
			}
		}

		List<DayData> dayDataList = ClassSingleton<DataInfo>.Instance.getDayDataList ();

		// The first day entry matching today sets homeEventNo. If none matches, the field keeps
		// its previous value.
		for (int i = 0; i < dayDataList.Count; i++) {
			if (dayDataList [i].day_no == mPlayDay) {
				homeEventNo = dayDataList [i].event_no;
				break;
			}
		}

		// BtnSetting must run before rightBtnRefresh, because the refresh indexes the lists it
		// builds.
		BtnSetting ();
		rightBtnRefresh();

		// Until the tutorial is marked done, the tutorial runs in place of the entry animation and
		// transfer slot 0 is opened.
		if (!Prefs.getPrefsBoolean (Prefs.TUTORIAL_HOME)) {
			tutorialSetting ();
			Prefs.setPrefsBoolean (Prefs.TRANSFER_OPEN + 0, true);
		} else {
			character_men.GetComponent<characterMenScript> ().characterSetting (null,false);
			// On the trip day the tip box and item list stay hidden behind the trip box. The entry
			// animation waits until a trip button is chosen.
			if (trip_event) {
				object_tip_box.SetActive (false);
				sp_bottom_item_list.SetActive (false);
				sp_bottom_tirp_box.SetActive (true);
			} else {
				object_ment_box.SetActive (false);
				startAnimation ();
			}
		}


	}
	bool checkSaveItem()
	{
		bool state = false;
		// Keys take the form MEN_ITEM_slot_girlNo, and both slot 0 and slot 1 must be saved for
		// the result to be true.
		string _itemPrefs01 = Strings.sbBuilder().AppendFormat ("{0}_{1}_{2}", Prefs.MEN_ITEM, 0, girlNo).ToString();
		string _itemPrefs02 = Strings.sbBuilder().AppendFormat ("{0}_{1}_{2}", Prefs.MEN_ITEM, 1, girlNo).ToString();

		if(Prefs.getPrefsBoolean(_itemPrefs02) && Prefs.getPrefsBoolean(_itemPrefs01)){
			state = true;
		}else{
			state = false;
		}

		return state;
	}

	bool isSaturday()
	{
		// A linear scan of the fixed Saturday day list for the current day.
		for (int m = 0; m < Strings.SATURDAY_LIST.Length; m++) {
			if(Strings.SATURDAY_LIST[m]==mPlayDay)
			{
				return true;
			}	
		}
		return false;
	}

	/// <summary>
	/// Popup callback. Only a confirm opens the store page and arms reviewRewardFlag for
	/// OnApplicationPause.
	/// </summary>
	void goReview(bool bOK, object caller)
	{
		if (bOK){
            reviewRewardFlag = true;

            string strUrl = "market://details?id=com.welnebex.changeschoolglobal";
            Application.OpenURL (strUrl);
        }

	}
	#endregion

	#region Tutorial
	
	/// <summary>
	/// Sets the static tutorial flag, binds the item buttons, pops the speech box in and loads the
	/// home tutorial lines before showing the first one.
	/// </summary>
	public void tutorialSetting()
	{
		tutorialFlag = true;
		SettingData.tutorial_DataSetting ();
		item_event.bindBtnData();
		titleView.viewGoldTitleUI (mPlayDay);
		object_ment_box.SetActive (true);
		object_ment_box.GetComponent<TweenScale> ().ResetToBeginning ();
		object_ment_box.GetComponent<TweenScale> ().PlayForward ();

		list_tutorial = ClassSingleton<DataPaser>.Instance.loadStory ("home_tutorial");

		btn_tutorial_next = object_ment_box.transform.Find ("btn_tutorial_next").GetComponent<UIButton> ();
		tutorialPlay ();
	}
	public void tutorialPlay()
	{
		// Entries are read by mTutorial_index until one with end equal to 10 finishes the
		// tutorial.
		tutorial_data = list_tutorial [mTutorial_index];

		if (tutorial_data.end == 10) {
			tutorialEnd ();
			return;
		}

		// A style_change step hides the next button, shows the arrow and sets the lock. The
		// tutorial resumes only when a wear starts the charm bar, whose completed fill advances
		// the index.
		if(tutorial_data.style_change == "true")
		{
			btn_tutorial_next.enabled = false;
			btn_tutorial_next.gameObject.SetActive (false);
			object_arrow.SetActive (true);
			tutorialLockFlag = true;
			return;
		}else{
			btn_tutorial_next.enabled = true;
			btn_tutorial_next.gameObject.SetActive (true);
		}
		
		// Text is set only for ordinary steps, so a style_change step keeps the previous line on
		// screen.
		UILabel object_ment = object_ment_box.transform.Find ("Label_ment").GetComponent<UILabel>();
		object_ment.text = tutorial_data.ment;
	}
	
	public void tutorialEnd()
	{
		// The next button is disabled so no further step can be requested while the box shrinks.
		btn_tutorial_next.GetComponent<TweenAlpha> ().enabled = false;
		btn_tutorial_next.enabled = false;
		
		// Reverses the speech box tween so it shrinks from full size to zero.
		object_ment_box.GetComponent<TweenScale> ().from = new Vector3 (1.0f,1.0f,1.0f);
		object_ment_box.GetComponent<TweenScale> ().to = new Vector3 (0.0f,0.0f,0.0f);
		object_ment_box.GetComponent<TweenScale> ().ResetToBeginning ();
		object_ment_box.GetComponent<TweenScale> ().PlayForward ();
		
		Vector3 _position = new Vector3 (401.0f, -50.0f, 0);
		// The charm box moves aside. When the move finishes, the handler built with the speech box
		// reaches animationEnd, which marks the tutorial done and starts the entry animation.
		TweenPosition _tween = TweenPosition.Begin(object_charm_box, 0.5f, _position);
		
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_charm_box, 0.0f, 0.4f, 1.0f, 0.0f);
		EventDelegate ed = ClassSingleton<TweenScript>.Instance.setEventDelegate (object_ment_box, this.gameObject.GetComponent<HomeScript>(), "animationEnd");
		EventDelegate.Add (_tween.onFinished, ed);
		
		// Both flags are cleared at once, before the tweens finish.
		tutorialFlag = false;
		tutorialLockFlag = false;
	}
	#endregion
	#region animation
	
	public IEnumerator StartRollingTipText()
	{
		// Cycles tips 0, 1, 2, 0 and so on every five seconds while the coroutine runs. Only the
		// first three TIP_MESSAGE entries are used.
		int tipIndex = 0;
		while (true) {
			object_tip_txt.text = StringDatas.Instance.TIP_MESSAGE [tipIndex];
			tipIndex++;
			if(tipIndex>=3)tipIndex = 0;
			yield return new WaitForSeconds(5f);
		}
	}
	
	public void startAnimation()
	{
		// Restarts the button order so the coroutine begins from the first button.
		mRight_btn_AniIndex = 0;

		object_tip_box.SetActive (true);
		StartCoroutine (StartRollingTipText ());
		Vector3 _position = new Vector3 (-340, -130, 0);
		Vector3 _position02 = new Vector3 (-340, -150, 0);
		
		ClassSingleton<TweenScript>.Instance.setTweenPosition(object_tip_box, 0, 1.0f, _position, _position02);
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_tip_box, 0, 0.7f, 0.0f, 1.0f);
		
		object_charm_box.SetActive (true);
		// The bar and label start at zero. When the scale tween finishes, animationEnd receives
		// the charm box and fills the bar through charmSetting.
		object_prograssBar.GetComponent<UISlider> ().value = 0.0f;
		label_charm_persent.text = "0";
		object_charm_box.transform.localPosition = new Vector3(201.0f, 404.0f, 0.0f);
		TweenScale _tween = ClassSingleton<TweenScript>.Instance.setTweenScaleUp(object_charm_box, 0.0f, 0.5f);
		
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_charm_box, 0.0f, 0.5f, 0.0f, 1.0f);
		EventDelegate ed = ClassSingleton<TweenScript>.Instance.setEventDelegate (object_charm_box, this.gameObject.GetComponent<HomeScript>(), "animationEnd");
		EventDelegate.Add (_tween.onFinished, ed);
		
		object_right_btn.SetActive (true);
		StartCoroutine(startAnimation_IEnumerator());
	}
	
	public void tripAnimation()
	{
		// Fades out the trip box and slides the item list up into place before the normal entry
		// animation.
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(sp_bottom_tirp_box, 0f, 0.6f,1.0f,0.0f);

		sp_bottom_item_list.SetActive (true);
		Vector3 _position = new Vector3 (0, -700, 0);
		Vector3 _position02 = new Vector3 (0, -371.4f, 0);
		ClassSingleton<TweenScript>.Instance.setTweenPosition(sp_bottom_item_list, 0, 0.8f, _position, _position02);
		startAnimation ();
	}
	
	IEnumerator startAnimation_IEnumerator()
	{
		// Four slots, 0.25 s apart. Normally buttons 0, 1, 3 and 4 appear, because at i = 2 the
		// index jumps to 3 and skips transfer. On day 15 before the transfer is played there is no
		// jump, so 0, 1, 2 and 3 appear. On the trip day only home (index 0) and trip (index 1)
		// slide in, and the later slots just wait.
		for (int i = 0; i < 4; i++) {
			yield return new WaitForSeconds (0.25f);
			if(trip_event){
				UIGrid tripGrid = object_trip_btn.GetComponent<UIGrid>();
				tripGrid.gameObject.SetActive(true);
				if(mRight_btn_AniIndex == 0)
				{
					GameObject homeBtn = object_trip_btn.transform.Find ("btn_home").GetComponent<UISprite> ().gameObject;
					homeBtn.SetActive(true);
					float _fromY = homeBtn.transform.localPosition.y;
					btnAnimation(homeBtn, _fromY);
				}else if(mRight_btn_AniIndex == 1)
				{
					GameObject tripBtn = object_trip_btn.transform.Find ("btn_trip").GetComponent<UISprite> ().gameObject;
					tripBtn.SetActive(true);
					float _fromY = tripBtn.transform.localPosition.y;
					btnAnimation(tripBtn, _fromY);
				}

			}else{
				if(mPlayDay != 15)
				{
					if(i==2)
						mRight_btn_AniIndex = 3;
				}else{
					if( Prefs.getPrefsBoolean(Prefs.PLAY_TRANSFER) ){
						if(i==2)
							mRight_btn_AniIndex = 3;
					}
				}

				array_Object_button [mRight_btn_AniIndex].SetActive (true);
				float _fromY = array_Object_button [mRight_btn_AniIndex].transform.localPosition.y;
				btnAnimation(array_Object_button [mRight_btn_AniIndex], _fromY);

			}
			mRight_btn_AniIndex++;
		}
	}

	// btn Animation
	public void btnAnimation(GameObject _gameObject, float fromY)
	{
		// Slides the button in from x = 200 to x = 0 at its own height while fading it in.
		Vector3 _position = new Vector3 (200, fromY, 0);
		Vector3 _position02 = new Vector3 (0, fromY, 0);
		ClassSingleton<TweenScript>.Instance.setTweenPosition(_gameObject, 0, 0.4f, _position, _position02);
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(_gameObject, 0f, 0.4f, 0f,1.0f);
	}
	
	public void charmSetting()
	{
		int charmScore = Prefs.getPrefsInt (Prefs.CHARM_SCORE) + Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE);
		// Charm out of 200 becomes a percent. For example, a total of 150 gives 75, shown as 75,
		// with a target fill of 0.75.
		float charmPersent = charmScore * 100f / 200f;
		charmSlider = charmPersent / 100;
		label_charm_persent.text = Strings.sbBuilder().AppendFormat("{0}",charmPersent).ToString();
		StartCoroutine(progressBarPlus ());
	}

	IEnumerator progressBarPlus()
	{
		// The first step waits 0.5 s and later steps 0.01 s. The bar climbs in steps of 0.01 and
		// stops at the first value reaching charmSlider, so 0.75 stops near step 75.
		float stepDelay = 0.5f;
		for (int i = 0; i < 100; i++) {
			yield return new WaitForSeconds(stepDelay);
			stepDelay = 0.01f;
			
			float plus = (i + 1)*0.01f;
			
			object_prograssBar.GetComponent<UISlider> ().value = plus;
			if(charmSlider <= plus)
			{
				// During the tutorial, the filled bar is what moves on to the next tutorial line.
				if(!Prefs.getPrefsBoolean (Prefs.TUTORIAL_HOME)){
					mTutorial_index++;
					tutorialPlay();
				}
				break;
			}
		}
	}
	#endregion
	#region setItem
	/**@brief 버튼들 Setting*/
	public void BtnSetting()
	{
		// The lists are recreated on each call, so repeated homeStart calls don't pile up entries.
		array_Object_button = new List<GameObject> ();
		array_sprite_title = new List<UISprite> ();
		array_sprite_icon = new List<UISprite> ();
		array_sprite_lock = new List<UISprite>();

		UIGrid rightBtnGrid = object_right_btn.transform.Find("Grid_right_btn").GetComponent<UIGrid>();
		
		for (int i = 0; i < rightBtnGrid.transform.childCount; i++) {
			string[] BUTTON_NAME = new string[]{"btn_katalk","btn_play","btn_transfer","btn_shop","btn_bikini"};
			string TITLE_NAME = "sp_title";
			string ICON_NAME =  "sp_icon";
			
			GameObject _button = rightBtnGrid.transform.Find(BUTTON_NAME [i]).gameObject;
			array_Object_button.Add(_button);
			// Every button has a child named after it with _lock appended.
			UISprite _sprite_lock = _button.transform.Find(BUTTON_NAME[i] + "_lock").GetComponent<UISprite>();
			array_sprite_lock.Add(_sprite_lock);

			// Shop (3) and bikini (4) get no title or icon entries, which keeps those lists three
			// long.
			if(i == 3 || i == 4)
				continue;

			UISprite _sprite_title = _button.transform.Find(TITLE_NAME).gameObject.GetComponent<UISprite>();
			UISprite _sprite_icon = _button.transform.Find(ICON_NAME).gameObject.GetComponent<UISprite>();
			array_sprite_title.Add(_sprite_title);
			array_sprite_icon.Add(_sprite_icon);
		}
	}
	/**@brief 스토리 데이타에따른 사진 Setting*/
	public void rightBtnRefresh()
	{
		// The play button is reset to its default look first. Events 2 and 3 override it, and any
		// other event keeps the default.
		array_Object_button [1].GetComponent<UISprite> ().spriteName = "btn_b0_3";
		array_Object_button [1].GetComponent<UIButton>().normalSprite = "btn_b0_3";
		array_sprite_title [1].spriteName = string.Format ("btn_b0_3_txt_p4_2_{0}", Localization.language); 
		array_sprite_icon [1].spriteName = "btn_b0_3_icon_p4_2";

		// 전학날 15일째
		if (mPlayDay == 15) {

			// On day 15, before the transfer story is played, a notice opens and the transfer icon
			// starts rotating.
			if(!Prefs.getPrefsBoolean (Prefs.PLAY_TRANSFER)){
				string openMsg = Localization.Get("text_151");
				Popup.Instance.OpenPopUP ("notice", openMsg,null);
				UISprite _sprite_icon = array_Object_button [2].transform.Find("sp_icon").GetComponent<UISprite> ();
				ClassSingleton<TweenScript>.Instance.setTweenRotation(_sprite_icon.gameObject, 0, 1.5f);
			}
		}

		// Event 1 with step 1 locks katalk and unlocks play, and any other step does the reverse.
		// Events 2 and 3 lock katalk and restyle play with a pulsing icon.
		if (homeEventNo == 1) {
			if(stepNo == 1)
			{
				array_sprite_lock[0].gameObject.SetActive(true);
				array_sprite_lock[1].gameObject.SetActive(false);
			}else{
				array_sprite_lock[0].gameObject.SetActive(false);
				array_sprite_lock[1].gameObject.SetActive(true);
			}
		} else if (homeEventNo == 2) {
			array_sprite_lock[0].gameObject.SetActive(true);
			array_Object_button [1].GetComponent<UISprite> ().spriteName = "btn_b0_5";
			array_Object_button [1].GetComponent<UIButton>().normalSprite = "btn_b0_5";
			array_sprite_title [1].spriteName = string.Format ("btn_b0_5_txt_p4_1_{0}", Localization.language); 
			array_sprite_icon [1].spriteName = "btn_b0_5_icon_p4_1";
			ClassSingleton<TweenScript>.Instance.setTweenScalePingPong (array_sprite_icon [1].gameObject, 0f, 1.1f);
		} else if (homeEventNo == 3) {
			array_sprite_lock[0].gameObject.SetActive(true);
			array_Object_button [1].GetComponent<UISprite> ().spriteName = "btn_b0_4";
			array_Object_button [1].GetComponent<UIButton>().normalSprite = "btn_b0_4";
			array_sprite_title [1].spriteName = string.Format ("btn_b0_4_txt_p4_2_{0}", Localization.language);
			array_sprite_icon [1].spriteName = "btn_b0_4_icon_p4_2";
			ClassSingleton<TweenScript>.Instance.setTweenScalePingPong (array_sprite_icon [1].gameObject, 0f, 1.1f);
		}
	}
	#endregion
	#region clickButton Event
	public void clicked_button_trip(GameObject _button)
	{
		// Buttons are told apart by object name. btn_trip_go accepts the trip and shows the item
		// list.
		if (_button.name == "btn_trip_go") {
			tripAnimation ();
		}else if( _button.name == "btn_home"){
			string openMsg = Localization.Get("text_152");
			Popup.Instance.OpenPopUP ("notice", openMsg, endEvent, null, true);
		}else if( _button.name == "btn_trip"){
			string _itemPrefs01 = Strings.sbBuilder().AppendFormat ("{0}_{1}_{2}", Prefs.MEN_ITEM, 0, girlNo).ToString();
			
			// Going on the trip needs this character's slot-0 men item. Without it, only a notice
			// shows.
			if(Prefs.getPrefsBoolean(_itemPrefs01)){
				string openMsg = Localization.Get("text_153");
				Popup.Instance.OpenPopUP ("notice", openMsg, goEvent, null, true);
			}else{
				string openMsg = Localization.Get("text_154");
				Popup.Instance.OpenPopUP ("notice", openMsg,null);
			}
		}
	}
	/// <summary>
	/// Confirming the trip sets eventFlag, which makes homeStart show the event notice when the
	/// player returns.
	/// </summary>
	void goEvent(bool bOK, object caller)
	{
		if (bOK){
			Story_Date_Manager.eventFlag = true;
			Story_Date_Manager.flag = 1;
			Load_Asset.sceneFlagNo = 1;
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "scene_load_asset");
		}
	}
	/// <summary>
	/// Choosing home ends the trip choice and runs the normal entry animation.
	/// </summary>
	void endEvent(bool bOK, object caller)
	{
		if (bOK){
			trip_event = false;
			object_trip_btn.SetActive (false);
			startAnimation ();
		}
	}
	
	/**@brief 버튼들 클릭 이벤트 */
	public void clickedButton_Right(GameObject button)
	{
		// Clicks are ignored while a purchase holds the block key.
		if(Prefs.getPrefsBoolean(Prefs.CHANGE_CLICK_OFF))return;
		if (button.name == "btn_katalk") {
			Popup.Instance.OpenPopUP("talk",null);
		}else if(button.name == "btn_play")
		{
			// Event 2 loads the story with flag 0, and events 1 and 3 with flag 1. Any other event
			// number leaves the play button doing nothing.
			switch(homeEventNo){
			case 1:
			case 3:
				Story_Date_Manager.flag = 1;
				Load_Asset.sceneFlagNo = 1;
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "scene_load_asset");
				break;
			case 2:
				Story_Date_Manager.flag = 0;
				Load_Asset.sceneFlagNo = 1;
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "scene_load_asset");
				break;
			}
		}else if(button.name == "btn_transfer")
		{
			Popup.Instance.OpenPopUP("transfer",null);
		}else if(button.name == "btn_shop")
		{
			LookChange_Event.sceneFlag = 0;
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "scene_look_change");
		}else if(button.name == "btn_tutorial_start" ){
			
		}else if(button.name == "btn_tutorial_next"){
			// The same advance the charm bar makes at the end of its fill during the tutorial.
			mTutorial_index++;
			tutorialPlay();
		}else if(button.name.Equals("btn_bikini")){
			Popup.Instance.OpenPopUP("bikini",null);
		}
	}
	
	public void OpenTransferNotice()
	{
		// The coroutine runs on this component, so the notice opens half a second later.
		StartCoroutine (DelayOpenTransferNotice ());
	}

	IEnumerator DelayOpenTransferNotice()
	{
		yield return new WaitForSeconds (0.5f);
		string openMsg = Localization.Get("text_147");
		Popup.Instance.OpenPopUP ("notice", openMsg, goGoodbyeStory, null, true);
	}

	/// <summary>
	/// Confirming marks the transfer as played, which changes day 15's button order and notice. It
	/// also sets goodByeFlag for the notice homeStart shows next.
	/// </summary>
	void goGoodbyeStory(bool bOK, object caller)
	{
		if (bOK){
			Prefs.setPrefsBoolean (Prefs.PLAY_TRANSFER, true);
			Story_Date_Manager.flag = 1;
			Story_Date_Manager.goodByeFlag = true;
			Load_Asset.sceneFlagNo = 1;
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "scene_load_asset");
		}
	}
	
	#endregion

	#region event Button
	
	public void setItem_Wear(int itemType, int itemIndex, bool click_wear)
	{
		///> 튜토리얼 : 튜토리얼시 설정
		if (! Prefs.getPrefsBoolean (Prefs.TUTORIAL_HOME)) {
			
			// In the tutorial, a wear only brings in the charm box, and the item itself is not
			// applied here. The box's scale tween finish runs charmSetting, whose filled bar
			// advances the tutorial.
			object_arrow.SetActive(false);
			object_charm_box.SetActive(true);			
			object_charm_box.transform.localPosition = new Vector3(201.0f, -50.0f, 0.0f);
			// Alpha is set to zero first so the box stays invisible during the 1.5 s scale delay.
			ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_charm_box, 0.0f, 0.0f, 0.0f, 0.0f);
			Vector3 _from = new Vector3(0.0f, 0.0f, 0.0f);
			Vector3 _to = new Vector3(1.0f, 1.0f, 1.0f);		
			
			TweenScale _tween = TweenScale.Begin(object_charm_box , 0.5f, _to);
			_tween.from = _from;
			_tween.delay = 1.5f;			
			
			ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_charm_box, 2.0f, 0.4f, 0.0f, 1.0f);
			EventDelegate ed = ClassSingleton<TweenScript>.Instance.setEventDelegate (object_charm_box, this.gameObject.GetComponent<HomeScript>(), "animationEnd");
			EventDelegate.Add (_tween.onFinished, ed);
		}else{
						
			///> 옷 갈아 입히기
			
			if(click_wear){
				// Wear effects play only when click_wear is set. The hair particle is skipped
				// while tutorialLockFlag is set, but the style change still happens.
				if(itemType == 0){
					mParticle_clothes_change.Play();
				}else if(itemType == 1 && !tutorialLockFlag){
					mParticle_hair_change.Play();
				}
				
				character_men.GetComponent<characterMenScript>().characterStyleChange(itemType, itemIndex, 1);
			}
		}
	}
	
	public void setItemPurchase(int itemType, int itemIndex)
	{		
		// Item type 2 is ignored on purchase, and other types block the right-hand buttons until
		// the style change ends.
		if(itemType != 2){
			Prefs.setPrefsBoolean(Prefs.CHANGE_CLICK_OFF, true);
						
			if(itemType == 0){
				mParticle_clothes_puchase.Play();
			}else if(itemType == 1 && !tutorialLockFlag){
				mParticle_hair_puchase.Play();
			}			
			
			// Passes 0 as the last argument, where setItem_Wear passes 1.
			character_men.GetComponent<characterMenScript>().characterStyleChange(itemType, itemIndex, 0);
		}
	}
	
	public void animationEnd(GameObject gameObject)
	{
		// Dispatches by the finished object's name. The speech box ends the tutorial and starts
		// the entry animation, the charm box fills the charm bar, and the black shadow is hidden.
		if ("sp_ment_box".Equals (gameObject.name)) {
			/***************** 리텐션 적용***************/
			Day7OfferwallAds.Instance.SendRetention("튜토리얼 끝");
			// Saved before startAnimation, so the charm bar fill that it triggers no longer
			// advances the tutorial.
			Prefs.setPrefsBoolean (Prefs.TUTORIAL_HOME, true);
			startAnimation ();
		} else if ("sp_charm_box".Equals (gameObject.name)) {
			charmSetting ();
		} else if ("black_shdow".Equals (gameObject.name)) {
			black_shodow.SetActive (false);
		}
	}
	#endregion

}
