/*
 * Runs one story scene of a dialog-driven game: Awake picks which story script the DataPaser loads
 * from the saved day and the Story_Date_Manager statics, Start sets up the buttons and fetches the
 * loaded rows, and playData shows the row at index. A row can start a background crossfade, an
 * illustration, a touch (skinship) minigame, a profile card or a two-way choice; tween callbacks,
 * popup callbacks and the next button all lead back to playNext, which advances index and shows
 * the next row. btnClick_off blocks clicked_button while an animation or popup owns the screen,
 * and clicked_choice acts only while it is set. storyEnd writes progress and heart points to Prefs
 * and returns to the home scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class game_play_script : MonoSingleton<game_play_script> {
	
	public GameObject object_bg;
	public Sprite background;
	private string choice_ment = string.Empty;
	public GameObject object_illust;
	public GameObject object_character;
	public GameObject object_profile_box;
	public GameObject object_choice_box;
	public GameObject object_bg_black;
	
	public UISprite btn_choice_1;
	public UISprite btn_choice_2;
	public UILabel label_name;
	public UILabel label_mes;
	public UIButton btn_skip;
	public UIButton btn_next;
	public UILabel titleTxt;
	public UILabel goldTxt;
	public GameObject sp_character;
	public GameObject character_men;
	public GameObject heart;
	public GameObject talkBox;
	public GameObject talkBoxSmall;
	public GameObject[] skinshipObject;
	public GameObject skinshipEx;
	public GameObject illustTitleBtn;
	public GameObject btn_bikini;
	
	/// <summary>
	/// Dialog rows loaded by the DataPaser call in Awake and fetched in Start; a row with end == 10
	/// finishes the scene, so each script needs such a row before the list runs out.
	/// </summary>
	private List<DialogTable> list_story;
	private DialogTable story_data;
	public UIAtlas shadow_men;
	public UIAtlas shadow_women;
	public GameObject voiceToast;
	
	/// <summary>
	/// Position in list_story of the row on screen; only playNext increments it and only the skip
	/// button moves it elsewhere.
	/// </summary>
	private int index = 0;
	private int character_number;
	/// <summary>
	/// 0 shows a row's main fields, 1 or 2 the fields of the branch picked in the choice box;
	/// clicked_choice sets it and nothing here resets it to 0, so every later row reads the picked
	/// branch.
	/// </summary>
	private int choice_number;
	/// <summary>
	/// While true, clicked_button ignores every button; clicked_choice works only while it is true;
	/// playNext clears it.
	/// </summary>
	public bool btnClick_off = false;
	/// <summary>
	/// True until the first row that names a background; that one is applied at once and later ones
	/// crossfade through object_bg_black.
	/// </summary>
	private bool basic_background = true;
	/// <summary>
	/// Tells animationEnd whether the illustration tween that just finished was the fade-in (show
	/// touch area and title button, then wait) or the fade-out (hide and advance).
	/// </summary>
	public bool illust_ani = true;
	/// <summary>
	/// Same role for the black overlay: true while fading to black, false while fading back.
	/// </summary>
	private bool BG_ani = true;
	
	private int dayNo;
	/// <summary>
	/// Static heart points earned in this scene; storyEnd adds them to the saved charm scores for
	/// date and school stories, and every path through storyEnd zeroes them.
	/// </summary>
	public static int heartScore;
	/// <summary>
	/// Set by the first skip press or any choice; a later skip press then ends the story at once.
	/// </summary>
	private bool skipFlag = false;
	private bool styleOn = false;
	private bool specialDateFlag = false;
	private bool walkFlag = false;
	private bool storyCheckFlag = false;
	/// <summary>
	/// Once set, playNext routes to playSkinshipData instead of playData for the rest of the scene.
	/// </summary>
	private bool skinshipFlag = false;
	/// <summary>
	/// Blocks skinshipClicked_button while a touch reaction's voice clip plays.
	/// </summary>
	private bool skinshipBtnFlag = false;
	private bool skipDateEnd = false;
	private bool bikiniSpecialDateFlag = false;
	private int soundMentNo = 0;
	
	/// <summary>
	/// Latches when the skinship path reaches its end row so further next presses cannot call
	/// storyEnd again.
	/// </summary>
	private bool skinshipEndFlag = false;
	GameObject touch1;
	GameObject touch2;
	/// <summary>
	/// Makes girlCharacterSpriteChange use the first girl's model whatever the row's character
	/// name; set when skinship starts for character 0.
	/// </summary>
	bool yumiBikiniFlag = false;
	/// <summary>
	/// 0 after touching touch1, 1 or 2 after touch2; selects choice_face_1..3 and choice_tag_1..3
	/// on skinship rows.
	/// </summary>
	int skinshipChoice_number = 0;
	
	/// <summary>
	/// Blocks the greeting button while its voice toast is on screen.
	/// </summary>
	bool soundPlayFlag = false;
	
	/// <summary>
	/// Runs after Awake, so dayNo, walkFlag, storyCheckFlag and the special-date flags are already
	/// set here. The skip button first appears only if this character was played before, then is
	/// hidden again on FRIDAY_LIST days and for walks, dates, goodbyes, events, endings and the
	/// prologue.
	/// </summary>
	void Start () 
	{
		object_bg.GetComponent<UI2DSprite>().sprite2D = background;
		if(Prefs.getPrefsBoolean(Prefs.ONCE_PLAY + character_number))
		{
			btn_skip.gameObject.SetActive(true);
		}

		for(int i=0; i < Strings.FRIDAY_LIST.Length; i++)
		{
			if(Strings.FRIDAY_LIST[i] == dayNo)
			{
				btn_skip.gameObject.SetActive(false);
				break;
			}
		}

		if(walkFlag ||MonoSingleton<Story_Date_Manager>.Instance.dateFlag || storyCheckFlag || 
		   Story_Date_Manager.eventFlag || Story_Date_Manager.flag == 2 || Story_Date_Manager.prologue)
		{
			btn_skip.gameObject.SetActive(false);
		}

		// The bikini button is offered only in ordinary school and date stories, not in walks,
		// endings, events, the prologue or either special date.
		if(walkFlag || Story_Date_Manager.flag == 2 || Story_Date_Manager.eventFlag || Story_Date_Manager.prologue
		     || bikiniSpecialDateFlag || specialDateFlag)
		{
			btn_bikini.SetActive(false);
		}
		else
		{
			btn_bikini.SetActive(true);
		}

		sp_character.transform.localPosition = new Vector3(310f, 64f, 0f);
		// Resets the male character to its default look before the first row sets a face.
		character_men.GetComponent<characterMenScript>().characterSetting(null, false);
		// Takes the rows that Awake's DataPaser call loaded; playData then starts at row 0.
		list_story = ClassSingleton<DataInfo>.Instance.getDialogTableList();
		playData();
	}

	void Awake()
	{
		// Character numbers are 0-based here, while the DataPaser loaders and sprite names take
		// 1-based girl numbers, hence the many "+ 1" below.
		character_number = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);
		dayNo = Prefs.getPrefsInt(Prefs.PLAY_DAY);

		for(int i=0; i < Strings.WALK_DAY_LIST.Length; i++)
		{
			if(Strings.WALK_DAY_LIST[i] == dayNo)
			{
				walkFlag = true;
				break;
			}
		}

		// On FRIDAY_LIST days the touch-button tables are loaded; skinshipStart later reads them
		// to place touch1 and touch2.
		for(int i=0; i < Strings.FRIDAY_LIST.Length; i++)
		{
			if(Strings.FRIDAY_LIST[i] == dayNo)
			{
				ClassSingleton<DataPaser>.Instance.getSkinshipBtnData();
				ClassSingleton<DataPaser>.Instance.getBikiniSkinshipBtnData();
				break;
			}
		}

        // Picks exactly one story loader by priority: summer special date, regular date, prologue,
        // walk day, goodbye, event, ending, otherwise the school story for this day. The
        // special-date request is one-shot: the static flag and girl number are cleared and the
        // request lives on only in bikiniSpecialDateFlag for this scene.
        if (Story_Date_Manager.specialDateFlag)
        {
            Story_Date_Manager.specialDateFlag = false;
            bikiniSpecialDateFlag = true;
            ClassSingleton<DataPaser>.Instance.getSummerDateStory(Story_Date_Manager.specialDateGirlNo + 1);
            Story_Date_Manager.specialDateGirlNo = 0;
        }
		else if(MonoSingleton<Story_Date_Manager>.Instance.dateFlag)
		{
			ClassSingleton<DataPaser>.Instance.getDateStory(character_number+1, ClassSingleton<StringDatas>.Instance.DATE_LIST_FILE_NAME[character_number, MonoSingleton<Story_Date_Manager>.Instance.mClick_number]);
	        // The date that matches DATE_SPECIAL_LIST for this character is its special date; any
	        // other date turns styleOn on only when this girl's GirlData shows her look bought and
	        // switched on.
	        if(MonoSingleton<Story_Date_Manager>.Instance.mClick_number == Strings.DATE_SPECIAL_LIST[character_number])
	        {
	        	specialDateFlag = true;
				styleOn = true;
	        }
	        else
	        {
	        	specialDateFlag = false;
		        List<GirlData> list_data = ClassSingleton<DataInfo>.Instance.getGirlDataList();
		        for(int i=0; i < list_data.Count; i++)
		        {
		        	if( (character_number + 1) == list_data[i].girlNo && list_data[i].buyLook == 1 && list_data[i].lookChange == 1)
			        {
						styleOn = true;
						break;
					}
				}
			}
		}
		else if(Story_Date_Manager.prologue)
		{
			ClassSingleton<DataPaser>.Instance.getPrologueStory();
		}
		else if(walkFlag)
		{
			int walkType = 1;
			// Walk type 2 is loaded when next week's girl has already been transferred; day 35
			// also passes the earthquake variant.
			int nextGirl = Prefs.getPrefsInt(Prefs.NEXT_WEEK_GIRL_NO);
			if(Prefs.getPrefsBoolean(Prefs.TRANSFER_WEEK_KEY + nextGirl))
			{
				walkType = 2;
			}
			bool bEarthquake = false;
			if(dayNo==35)
				bEarthquake = true;

			ClassSingleton<DataPaser>.Instance.getWalkStory(nextGirl + 1, walkType, bEarthquake);
		}
		else if(Story_Date_Manager.goodByeFlag)
		{
			// Goodbye marks this character's week as transferred and resets the data of the girl
			// held in Popup_Transfer_Event.mGirlNo; storyCheckFlag keeps skip hidden and makes
			// storyEnd save no progress.
			storyCheckFlag = true;
			Prefs.setPrefsBoolean(Prefs.TRANSFER_WEEK_KEY + character_number, true);
			Prefs.dataReset(Popup_Transfer_Event.mGirlNo);
			Popup_Transfer_Event.mGirlNo = 0;
			ClassSingleton<DataPaser>.Instance.getGoodbyeStory(character_number+1);
		}
		else if(Story_Date_Manager.eventFlag)
		{
			ClassSingleton<DataPaser>.Instance.getEventStory(character_number+1);
		}
		else if(Story_Date_Manager.flag == 2)
		{
			ClassSingleton<DataPaser>.Instance.getEndingStory(character_number+1);
		}
		else
		{
			ClassSingleton<DataPaser>.Instance.getSchoolStory(character_number+1, dayNo);
		}
		
		// Title is a fixed localized text on day 36 and in the prologue, otherwise the day number
		// and name from the day table.
		if(dayNo == 36)
		{
			titleTxt.text = Localization.Get("text_123");
			viewGoldUI();
		}
		else if(Story_Date_Manager.prologue)
		{
			titleTxt.text = Localization.Get("text_124");
			viewGoldUI();
		}
		else
		{
			viewGoldTitleUI(dayNo);
		}
	}
	
	public void viewGoldUI()
	{
		int gold = PlayerPrefs.GetInt(Prefs.PREFS_GOLD);
		goldTxt.text = gold.ToString();
	}
	
	/// <summary>
	/// Refreshes the gold label and builds the title from the DayData row for dayNo; with no
	/// matching row the name part stays empty, e.g. day 12 shows "Day 12()".
	/// </summary>
	public void viewGoldTitleUI(int dayNo)
	{
		viewGoldUI();
		string dayTitle = string.Empty;
		List<DayData> list_data = ClassSingleton<DataInfo>.Instance.getDayDataList();
		for(int i=0; i < list_data.Count; i++)
		{
			if(list_data[i].day_no == dayNo)
			{
				dayTitle = list_data[i].day;
				break;
			}
		}
		titleTxt.text = "Day " + dayNo + "(" + dayTitle + ")";
	}
	
	
	
	
	/// <summary>
	/// Shows list_story[index] and returns early whenever the row hands control to an animation or
	/// popup whose callback later leads to playNext. Checks run in a fixed order: end row, sounds,
	/// background, illustration, skinship, profile card, then characters and text.
	/// </summary>
	public void playData()
	{
		story_data = list_story[index];
		
		if(story_data.end == 10)
		{
			storyEnd();
			return;
		}
		soundPlay();
		// The first background row swaps the sprite instantly (the prologue keeps the sprite set
		// in Start); later ones show the line, lock input and fade to black, and animationEnd
		// swaps the sprite at full black, fades back and advances without drawing this row's
		// characters.
		if(string.Empty.Equals(story_data.background) == false)
		{
			if(basic_background == true)
			{
				basic_background = false;
				if(!Story_Date_Manager.prologue)
					object_bg.GetComponent<UI2DSprite>().sprite2D = MonoSingleton<Main>.Instance.getBackgroundSprite(story_data.background);
			}
			else
			{
				PlayStoryMent();
				btnClick_off = true;
				
				BG_ani = true;
				object_bg_black.SetActive(true);
				TweenAlpha _TweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_bg_black, 0, 1, 0f, 1f);
				EventDelegate onTween_finished = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_bg_black, this.gameObject.GetComponent<game_play_script>(), "animationEnd");
				EventDelegate.Add(_TweenAlpha.onFinished, onTween_finished);
				
				return;
			}
		}
		
		// Endings fade the ending illustration in directly; other stories first ask through a
		// notice popup whose callback fades in the date illustration.
		if(story_data.illust.Length != 0)
		{
			if(Story_Date_Manager.endingFlag)
			{
				openIllust(true);
				return;
			}
			string message = Localization.Get("text_125");
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, popupOpenIllust);
			return;
		}
		
		// A skinship row asks through a notice popup, and skinshipStart then switches the scene to
		// the touch minigame for good.
		if(story_data.skinship.Length != 0)
		{
			string message = Localization.Get("text_126");
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, skinshipStart);
			return;
		}
		
		// The profile card does not return, so the row's characters and line still render under
		// it; the next button stays disabled until btn_x closes the card and its tween callback
		// advances.
		if(story_data.profile_popup.Length != 0)
		{
			btn_next.enabled = false;
			object_profile_box.SetActive(true);
			UILabel profileNameLabel = object_profile_box.transform.Find("Label_name").GetComponent<UILabel>();
			UILabel label_ex = object_profile_box.transform.Find("Label_ex").GetComponent<UILabel>();
			profileNameLabel.text = ClassSingleton<StringDatas>.Instance.CHARACTER_PROFILE[0, character_number];
			label_ex.text = ClassSingleton<StringDatas>.Instance.CHARACTER_PROFILE[1, character_number];
			ClassSingleton<TweenScript>.Instance.setTweenScaleUp(object_profile_box, 0f, 0.3f);
		}
		
		characterSetting();
		
		PlayStoryMent();
	}

	/// <summary>
	/// Popup callback; bOK is not checked, so closing the notice in any way still opens the
	/// illustration.
	/// </summary>
	private void popupOpenIllust(bool bOK, object caller)
	{
		illust_ani = true;
		btnClick_off = true;
		openIllust(false);
	}

	/// <summary>
	/// true shows the 1-based ending illustration and reports to animationEnd2; false shows the
	/// date illustration and reports to animationEnd, which also reveals the touch area. Character
	/// 2, for example, gets "illust_ending_3" or "illust_date_3".
	/// </summary>
	private void openIllust(bool flag)
	{
		if(flag)
		{
			TweenAlpha _TweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_illust, 0, 1.5f, 0f, 1f);
			EventDelegate onTween_finished = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_illust, this.gameObject.GetComponent<game_play_script>(), "animationEnd2");
			EventDelegate.Add(_TweenAlpha.onFinished, onTween_finished);
			object_illust.SetActive(true);
			string name_ = "illust_ending_" + (character_number + 1);
			object_illust.GetComponent<UI2DSprite>().sprite2D = MonoSingleton<Main>.Instance.getPhotoSprite(name_);
		}
		else
		{
			TweenAlpha _TweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_illust, 0, 1.5f, 0f, 1f);
			EventDelegate onTween_finished = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_illust, this.gameObject.GetComponent<game_play_script>(), "animationEnd");
			EventDelegate.Add(_TweenAlpha.onFinished, onTween_finished);
			object_illust.SetActive(true);
			string name_ = "illust_date_" + (character_number + 1);
			object_illust.GetComponent<UI2DSprite>().sprite2D = MonoSingleton<Main>.Instance.getPhotoSprite(name_);
		}
		
	}
	
	/// <summary>
	/// Skinship counterpart of playData: no sounds, backgrounds or popups, only the girl's face and
	/// the small talk box for the current row.
	/// </summary>
	public void playSkinshipData()
	{
		if(skinshipEndFlag == true) return;
		story_data = list_story[index];
		
		if(story_data.end == 10)
		{
			skinshipEndFlag = true;
			storyEnd();
			return;
		}
		
		skinshipCharacterSetting();
		skinshipStoryMent();
		
	}
	
	/// <summary>
	/// Popup callback that switches to the minigame: shows this girl's skinship object on the left
	/// slot and places touch1 and touch2 from the table rows matching her 1-based number, dayNo and
	/// button number, using the bikini table when checkBikiniFlag holds. Both buttons need a
	/// matching row, because skinshipAnimationEnd uses touch1 and touch2 directly.
	/// </summary>
	private void skinshipStart(bool bOK, object caller)
	{
		skinshipFlag = true;
		btnClick_off = true;
		if(character_number == 0)
		{
			yumiBikiniFlag = true;
		}
		skinshipCharacterSetting();
		btn_bikini.SetActive(false);
		GameObject obj = skinshipObject[character_number];
		object_character.transform.Find("sp_character_left").gameObject.SetActive(true);
		object_character.transform.Find("sp_character_right").gameObject.SetActive(false);
		obj.SetActive(true);
		skinshipEx.SetActive(true);											
		List<SkinshipBtnData> skinship_table = ClassSingleton<DataInfo>.Instance.getSkinshipBtnDataList();
		if(checkBikiniFlag(character_number) == true)
		{
			skinship_table = ClassSingleton<DataInfo>.Instance.getBikiniSkinshipBtnDataList();
		}
		for(int i=0; i < skinship_table.Count; i++)
		{
			// Rows with girlNo 0 or less never match.
			if(0 < skinship_table[i].girlNo)
			{
				if((character_number + 1) == skinship_table[i].girlNo)
				{
					if(skinship_table[i].day == dayNo)
					{
						if(skinship_table[i].btnNo == 1)
						{
							obj.transform.Find("touch1").transform.localPosition = new Vector3(skinship_table[i].x, skinship_table[i].y, 0f);
							touch1 = obj.transform.Find("touch1").gameObject;
						}
						else if(skinship_table[i].btnNo == 2)
						{
							obj.transform.Find("touch2").transform.localPosition = new Vector3(skinship_table[i].x, skinship_table[i].y, 0f);
							touch2 = obj.transform.Find("touch2").gameObject;
						}
					}
				}
			}
		}											
		
		// The object moves from where it stands to a fixed spot while scaling between initScale
		// and middleScale; the end of the scale tween calls skinshipAnimationEnd.
		Vector3 curPos = obj.transform.localPosition;
		Vector3 endPos = new Vector3(145, -120f, 0f);
		
		Vector3 initScale = new Vector3(1f, 1f, 1f);
		Vector3 middleScale = new Vector3(1.2f, 1.2f, 1f);
		
		TweenScale _TweenScale1 = ClassSingleton<TweenScript>.Instance.setTweenScaleUp2(obj, 0f, 0.5f, initScale, middleScale);
		ClassSingleton<TweenScript>.Instance.setTweenPosition(obj, 0, 0.5f, curPos, endPos);
		EventDelegate onTween_finished1 = ClassSingleton<TweenScript>.Instance.setEventDelegate(obj, this.gameObject.GetComponent<game_play_script>(), "skinshipAnimationEnd");
		EventDelegate.Add(_TweenScale1.onFinished, onTween_finished1);
	}

	/// <summary>
	/// Fades out the main talk box and makes both touch points pulse so the player can pick one.
	/// </summary>
	public void skinshipAnimationEnd(GameObject gameObject)
	{
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(talkBox, 0, 0.8f, 1f, 0f);
		touch1.SetActive(true);
		touch2.SetActive(true);
		
		ClassSingleton<TweenScript>.Instance.setTweenScalePingPong(touch1, 0f, 0.5f);
		ClassSingleton<TweenScript>.Instance.setTweenScalePingPong(touch2, 0f, 0.5f);
	}
	
	/// <summary>
	/// touch1 always means choice 0 and +1 heart; touch2 means choice 2 and +2 hearts only when
	/// INIT_CHARM_SCORE is at least 9, otherwise choice 1 with no points (e.g. a score of 8 gives
	/// choice 1). The reaction voice is named from girl and day, e.g. girl 1 on day 5 touching
	/// touch1 plays "girl1_school5_sound_1_1".
	/// </summary>
	public void skinshipTouch(GameObject button)
	{
		talkBoxSmall.SetActive(true);
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(talkBoxSmall, 0, 0.8f, 0.6f, 1f);
		touch1.SetActive(false);
		touch2.SetActive(false);
		string skinshipSoundName = string.Empty;
		if("touch1".Equals(button.name))
		{
			skinshipChoice_number = 0;
			heartScore = heartScore + 1;
			skinshipHeart("bg_p4_2_2_1");
			skinshipSoundName = Strings.sbBuilder().AppendFormat("girl{0}_school{1}_sound_1_1", (character_number + 1), dayNo).ToString();
			
		}
		else if("touch2".Equals(button.name))
		{
			int initCharmScore = Prefs.getPrefsInt(Prefs.INIT_CHARM_SCORE);
			if(initCharmScore < 9)
			{
				skinshipChoice_number = 1;
				skinshipSoundName = Strings.sbBuilder().AppendFormat("girl{0}_school{1}_sound_2_1", (character_number + 1), dayNo).ToString();
			}
			else
			{
				skinshipChoice_number = 2;
				heartScore = heartScore + 2;
				skinshipHeart("bg_p4_2_2_2");
				skinshipSoundName = Strings.sbBuilder().AppendFormat("girl{0}_school{1}_sound_2_2", (character_number + 1), dayNo).ToString();
			}
		}
		
		MonoSingleton<Main>.Instance.playEffect(skinshipSoundName, false , 0f, 0f);
		
		skinshipBtnFlag = true;
		// Next presses stay blocked for the length of the first sub-item clip of that voice;
		// playNext below shows the reaction row at once.
		StartCoroutine(delaySkinshipNext(AudioController.GetAudioItem(skinshipSoundName).subItems[0].Clip.length));

		playNext();
	}
	
	public IEnumerator delaySkinshipNext(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		skinshipBtnFlag = false;
	}
	
	/// <summary>
	/// Shows the heart with the given sprite, floats it 30 units up and fades it out.
	/// </summary>
	private void skinshipHeart(string spriteName)
	{
		heart.transform.Find("Sprite").GetComponent<UISprite>().spriteName = spriteName;
		heart.SetActive(true);
		Vector3 curPos = heart.transform.localPosition;
		Vector3 endPos = new Vector3(heart.transform.localPosition.x, heart.transform.localPosition.y + 30f, 0f);
		ClassSingleton<TweenScript>.Instance.setTweenPosition(heart, 0f, 1f, curPos, endPos);
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(heart, 0f, 1.2f, 1f, 0f);
	}
	
	/// <summary>
	/// voice_start and voice_end are TimeSpan strings turned into seconds, e.g. "00:00:12.5" gives
	/// 12.5, and that span of the girl's "girl{n}_date" clip is played; voice_end has to parse
	/// whenever voice_start is set. Sound effect and bgm play when their fields are non-empty.
	/// </summary>
	public void soundPlay()
	{
		if(string.Empty.Equals(story_data.voice_start) == false)
		{
			double startTime = System.TimeSpan.Parse(story_data.voice_start).TotalMilliseconds * 0.001;
			double endTime = System.TimeSpan.Parse(story_data.voice_end).TotalMilliseconds * 0.001;
			
			string voiceClipName = Strings.sbBuilder().AppendFormat("girl{0}_date", character_number + 1).ToString();
			MonoSingleton<Main>.Instance.playEffect(voiceClipName, true, (float)startTime, (float)endTime);
		}
		
		if(story_data.sound_effect.Length != 0)
		{
			MonoSingleton<Main>.Instance.playEffect(story_data.sound_effect, false, 0f, 0f);
		}
		
		if(story_data.bgm.Length != 0)
		{
			MonoSingleton<Main>.Instance.playBgm(story_data.bgm);
		}
	}
	
	/// <summary>
	/// Reads the name and face of the current branch and shows at most one of three slots: the left
	/// slot for any of the five heroine names, the right slot for the male lead, or a center
	/// silhouette from the men's or women's shadow atlas for the listed codes; any other name,
	/// including empty, hides all three. Heroine names are matched with Contains, so a name with a
	/// trailing pose digit still matches.
	/// </summary>
	public void characterSetting()
	{
		GameObject girl_left = object_character.transform.Find("sp_character_left").gameObject;
		GameObject man_right = object_character.transform.Find("sp_character_right").gameObject;
		GameObject objectCenter = object_character.transform.Find("sp_character_center").gameObject;
		
		string faceName = string.Empty;
		string characterName = string.Empty;
		
		if(choice_number == 0)
		{
			characterName = story_data.character;
			faceName = story_data.face;
		}
		else if(choice_number == 1)
		{
			characterName = story_data.character_1;
			faceName = story_data.choice_face_1;
		}
		else if(choice_number == 2)
		{
			characterName = story_data.character_2;
			faceName = story_data.choice_face_2;
		}
		objectCenter.SetActive(false);
		man_right.SetActive(false);
		girl_left.SetActive(true);
		
		if(characterName.Contains("김유미") || characterName.Contains("서다은") || 
		   characterName.Contains("정단비") || characterName.Contains("채희연") || characterName.Contains("문수정"))
		{
			girlCharacterSpriteChange(girl_left, characterName, faceName);
		}
		else if(characterName.Contains("한지우"))
		{
			girl_left.SetActive(false);
			man_right.SetActive(true);
			man_right.transform.Find("prefab_character_men").GetComponent<characterMenScript>().characterSetting(faceName, bikiniSpecialDateFlag);
		}
		else if("s_b_s".Equals(characterName) || "s_b1".Equals(characterName) || "s_b2".Equals(characterName)
		        || "s_fa".Equals(characterName) || "s_man".Equals(characterName))
		{
			girl_left.SetActive(false);
			objectCenter.SetActive(true);
			objectCenter.transform.localPosition = new Vector3(-1f, 24f, 0f);
			objectCenter.GetComponent<UISprite>().atlas = shadow_men;
			objectCenter.GetComponent<UISprite>().spriteName = characterName;
			objectCenter.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if("s_g_s".Equals(characterName) || "s_ma".Equals(characterName) || "s_w1".Equals(characterName)
		        || "s_w2".Equals(characterName) || "s_woman".Equals(characterName))
		{
			girl_left.SetActive(false);
			objectCenter.SetActive(true);
			objectCenter.transform.localPosition = new Vector3(33f, 100f, 0f);
			objectCenter.GetComponent<UISprite>().atlas = shadow_women;
			objectCenter.GetComponent<UISprite>().spriteName = characterName;
			objectCenter.GetComponent<UISprite>().MakePixelPerfect();
		}
		else
		{
			girl_left.SetActive(false);
			man_right.SetActive(false);
			objectCenter.SetActive(false);
		}
	}
	
	/// <summary>
	/// faceName is empty on entry, so the character always comes from the row and the face from
	/// choice_face_1, _2 or _3 for skinshipChoice_number 0, 1 or 2.
	/// </summary>
	public void skinshipCharacterSetting()
	{
		GameObject girl_left = object_character.transform.Find("sp_character_left").gameObject;
		string faceName = string.Empty;
		string characterName = string.Empty;
		
		if(string.Empty.Equals(faceName))
		{
			characterName = story_data.character;
		}
		
		if(string.Empty.Equals(faceName))
		{
			if(skinshipChoice_number == 0)
			{
				faceName = story_data.choice_face_1;
			}
			else if(skinshipChoice_number == 1)
			{
				faceName = story_data.choice_face_2;
			}
			else if(skinshipChoice_number == 2)
			{
				faceName = story_data.choice_face_3;
			}
		}
		else
		{
			if(string.Empty.Equals(story_data.choice_face_1) == false)
			{
				if(skinshipChoice_number == 0)
				{
					faceName = story_data.choice_face_1;
				}
				else if(skinshipChoice_number == 1)
				{
					faceName = story_data.choice_face_2;
				}
				else if(skinshipChoice_number == 2)
				{
					faceName = story_data.choice_face_3;
				}
			}
		}
		
		girl_left.SetActive(true);
		girlCharacterSpriteChange(girl_left, characterName, faceName);
		
	}

	/// <summary>
	/// Disables all five girl models, then sets up the one whose name the character string
	/// contains. A trailing "1" or "2" becomes the animation number, e.g. a name ending in "2"
	/// gives animeNo 2 and any other ending gives 0. Each girl's bikini state is looked up by her
	/// fixed 0-4 number.
	/// </summary>
	private void girlCharacterSpriteChange(GameObject characterLeft, string character, string faceName)
	{
		int animeNo = 0;
		characterLeft.transform.Find("yumi_character").GetComponent<Yumi_script>().characterEnabled(false);
		characterLeft.transform.Find("daeun_character").GetComponent<Daeun_script>().characterEnabled(false);
		characterLeft.transform.Find("danbi_character").GetComponent<Danbi_script>().characterEnabled(false);
		characterLeft.transform.Find("huiyeon_character").GetComponent<Huiyeon_script>().characterEnabled(false);
		characterLeft.transform.Find("sujeong_character").GetComponent<sujeong_script>().characterEnabled(false);
		if(string.Empty.Equals(character) == false)
		{
			if(character.Substring(character.Length - 1, 1).Contains("1") || character.Substring(character.Length - 1, 1).Contains("2"))
			{
				animeNo = Int32.Parse(character.Substring(character.Length - 1, 1));
			}
		}
		if(character.Contains("김유미") || yumiBikiniFlag)
		{
			characterLeft.transform.Find("yumi_character").GetComponent<Yumi_script>().characterSetting(animeNo, faceName, styleOn, checkBikiniFlag(0));
		}
		else if(character.Contains("서다은"))
		{
			characterLeft.transform.Find("daeun_character").GetComponent<Daeun_script>().characterSetting(animeNo, faceName, styleOn, checkBikiniFlag(1));
		}
		else if(character.Contains("정단비"))
		{
			characterLeft.transform.Find("danbi_character").GetComponent<Danbi_script>().characterSetting(animeNo, faceName, styleOn, checkBikiniFlag(2));
		}
		else if(character.Contains("채희연"))
		{
			characterLeft.transform.Find("huiyeon_character").GetComponent<Huiyeon_script>().characterSetting(animeNo, faceName, styleOn, checkBikiniFlag(3));
		}
		else if(character.Contains("문수정"))
		{
			characterLeft.transform.Find("sujeong_character").GetComponent<sujeong_script>().characterSetting(animeNo, faceName, styleOn, checkBikiniFlag(4));
		}
	}
	
	/// <summary>
	/// True during the summer special date or when the Prefs key "{GIRL_BIKINI_ON}_{girlNo}" is
	/// set, but always false during a regular special date.
	/// </summary>
	private bool checkBikiniFlag(int girlNo)
	{
		bool flag = false;
		if(bikiniSpecialDateFlag == true)
		{
			flag = true;
		}
		else
		{
			string key = Strings.sbBuilder().AppendFormat("{0}_{1}", Prefs.GIRL_BIKINI_ON, girlNo).ToString();
			if(Prefs.getPrefsBoolean(key))
			{
				flag = true;
			}
			else
			{
				flag = false;
			}
		}
		
		if(flag && specialDateFlag)
		{
			flag = false;
		}
		
		return flag;
	}
	

	/// <summary>
	/// Maps six localized speaker names to the six SKINSHIP_PROFILE_ICON entries in order; any
	/// other name gives an empty sprite name.
	/// </summary>
	private string getProfileName(string name)
	{
		string iconName = string.Empty;
		if(Localization.Get("text_127").Equals(name))
		{
			iconName = ImgDatas.SKINSHIP_PROFILE_ICON[0];
		}
		else if(Localization.Get("text_128").Equals(name))
		{
			iconName = ImgDatas.SKINSHIP_PROFILE_ICON[1];
		}
		else if(Localization.Get("text_129").Equals(name))
		{
			iconName = ImgDatas.SKINSHIP_PROFILE_ICON[2];
		}
		else if(Localization.Get("text_130").Equals(name))
		{
			iconName = ImgDatas.SKINSHIP_PROFILE_ICON[3];
		}
		else if(Localization.Get("text_131").Equals(name))
		{
			iconName = ImgDatas.SKINSHIP_PROFILE_ICON[4];
		}
		else if(Localization.Get("text_132").Equals(name))
		{
			iconName = ImgDatas.SKINSHIP_PROFILE_ICON[5];
		}
		return iconName;
	}

	/// <summary>
	/// Writes the speaker and line of the current branch; a row with choice_ment_1 then opens the
	/// choice box over that text.
	/// </summary>
	public void PlayStoryMent()
	{
		if(choice_number == 0)
		{
			label_name.text = story_data.name;
			label_mes.text = story_data.ment;
		}
		else if(choice_number == 1)
		{
			label_name.text = story_data.name_1;
			label_mes.text = story_data.choice_tag_1;
		}
		else if(choice_number == 2)
		{
			label_name.text = story_data.name_2;
			label_mes.text = story_data.choice_tag_2;
		}
		if(story_data.choice_ment_1.Length != 0)
		{
			choicePopup();
		}
	}
	
	/// <summary>
	/// Sets the speaker icon and, on rows with choice tags, the reaction line for
	/// skinshipChoice_number. Those rows also set btnClick_off, which skinshipClicked_button does
	/// not check.
	/// </summary>
	public void skinshipStoryMent()
	{
		UISprite profileSprite= talkBoxSmall.transform.Find("profile").GetComponent<UISprite>();
		UILabel talkBoxSmallMent = talkBoxSmall.transform.Find("Label_mes").GetComponent<UILabel>();
		
		string profileName = getProfileName(story_data.name);
		profileSprite.spriteName = profileName;
		
		if(story_data.choice_tag_1.Length != 0)
		{
			if(skinshipChoice_number == 0)
			{
				talkBoxSmallMent.text = story_data.choice_tag_1;
			}
			else if(skinshipChoice_number == 1)
			{
				talkBoxSmallMent.text = story_data.choice_tag_2;
			}
			else if(skinshipChoice_number == 2)
			{
				talkBoxSmallMent.text = story_data.choice_tag_3;
			}
		}
		
		if(story_data.choice_tag_1.Length != 0)
		{
			btnClick_off = true;
		}
	}

	/// <summary>
	/// Sets the lock that keeps clicked_button idle and that clicked_choice requires before it
	/// accepts a choice.
	/// </summary>
	public void choicePopup()
	{
		btnClick_off = true;
		object_choice_box.SetActive(true);
		ClassSingleton<TweenScript>.Instance.setTweenScaleUp(object_choice_box, 0f, 0.3f);
		UILabel label_choice_1 = btn_choice_1.transform.Find("Label_choice_1").GetComponent<UILabel>();
		UILabel label_choice_2 = btn_choice_2.transform.Find("Label_choice_2").GetComponent<UILabel>();
		label_choice_1.text = story_data.choice_ment_1;
		label_choice_2.text = story_data.choice_ment_2;
	}
	
	/// <summary>
	/// Next handler used during skinship; only btn_next does anything, and only after the reaction
	/// voice finishes.
	/// </summary>
	public void skinshipClicked_button(GameObject button)
	{
		if(skinshipBtnFlag) return;
		if(button.name == "btn_next")
		{
			playNext();
		}
	}
	
	/// <summary>
	/// Dispatches on the pressed object's name; all of it is ignored while btnClick_off is set.
	/// </summary>
	public void clicked_button(GameObject button)
	{
		if(btnClick_off == true)
		{
			return;
		}

		if(button.name == "btn_skip")
		{
			if(skipFlag)
			{
				storyEnd();
				return;
			}
			// Skip counts rows up to and including the first one with a choice, then steps back
			// one to land on it: a choice on row 4 gives index 5, then 4. With no choice row,
			// index ends on the last row.
			if( index > 0)
			{
				index = 0;
			}

			for(int i=0; i < list_story.Count; i++)
			{
				index ++;
				if(string.Empty.Equals(list_story[i].choice_ment_1) == false)
				{
					break;
				}
			}
										
			skipFlag = true;
			index --;
			playData();
		}
		else if(button.name == "btn_date_skip")
		{
			string message = Localization.Get("text_133");
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, goSkipDate, null, true);
		}
		else if(button.name == "btn_back")
		{
			// Back leaves the scene without saving, dropping heart points and any special-date
			// request; the prologue ignores it.
			if(Story_Date_Manager.prologue) return;
			heartScore = 0;
            Story_Date_Manager.specialDateGirlNo = 0;

			BCSceneManager.Instance.SetBackKeyAction();
		}
		else if(button.name == "btn_next")
		{
			playNext();
		}
		else if(button.name == "btn_geeting")
		{
			if(soundPlayFlag) return;
			int randomNo = Main.random.Next(1, 3);
			// Greeting voice name such as "girl3_prol_2"; the same string is the Localization key
			// for the toast text.
			string soundName = Strings.sbBuilder().AppendFormat("girl{0}_prol_{1}", character_number + 1, randomNo).ToString();
			MonoSingleton<Main>.Instance.playEffect(soundName, false , 0f, 0f);
			voiceToast.SetActive(false);
			voiceToast.transform.GetChild(1).GetComponent<UILabel>().text = Localization.Get(soundName);
			StartCoroutine(ShowSoundTextToast(soundName));
		}
		else if(button.name == "btn_x")
		{
			// Closes the profile card; animationEnd sees "sp_profile_box", hides it and advances.
			btnClick_off = true;
			TweenScale _TweenScale = ClassSingleton<TweenScript>.Instance.setTweenScaleDown(object_profile_box, 0.1f, 0.3f);
			EventDelegate onTween_finished = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_profile_box, this.gameObject.GetComponent<game_play_script>(), "animationEnd");
			EventDelegate.Add(_TweenScale.onFinished, onTween_finished);
		}
		else if(button.name == "illust_end")
		{
			btnClick_off = true;
			illust_ani = false;
			illustTitleBtn.SetActive(false);
			// The illustration sprite name is split on "_", so "illust_date_3" gives group "date"
			// (2) and girl 3, recorded as owned.
			string spriteName = object_illust.GetComponent<UI2DSprite>().sprite2D.name;
			string[] params_ = spriteName.Split ("_"[0]);
			PhotoData data = new PhotoData();
			data.groupNo = findPhotoGroup(params_[1]);
			data.girlNo = int.Parse(params_[2]);
			data.have = 1;
			ClassSingleton<DataPaser>.Instance.setPhotoData(data);

			// The fade-in's callback (animationEnd, or animationEnd2 on endings) stays on the tween
			// and moves the story on after this fade-out.
			ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_illust, 0.1f, 1.5f, 1f, 0f);
		}
		else if("btn_gold".Equals(button.name))
		{
			iGoSingleTone<Popup>.Instance.OpenPopUP("buyGold", null, null);
		}
        else if ("btn_bikini".Equals(button.name))
        {
            iGoSingleTone<Popup>.Instance.OpenPopUP("bikini", null, null);
        }
	}

	/// <summary>
	/// Shows the voice toast for the clip's length and keeps further greetings blocked until it
	/// hides.
	/// </summary>
	IEnumerator ShowSoundTextToast(string soundName)
	{
		soundPlayFlag = true;
		voiceToast.SetActive(true);
		yield return new WaitForSeconds(AudioController.GetAudioItem(soundName).subItems[0].Clip.length);
		voiceToast.SetActive(false);
		soundPlayFlag = false;
	}

	/// <summary>
	/// Only a confirmed popup ends the story; skipDateEnd makes storyEnd move to the next day with
	/// no date rewards.
	/// </summary>
	private void goSkipDate(bool bOK, object caller)
	{
		if(bOK)
		{
			skipDateEnd = true;
			storyEnd();
		}
	}

	/// <summary>
	/// "self" gives 1, "date" 2, "ending" 3 and anything else 0.
	/// </summary>
	private int findPhotoGroup(string title)
	{
		int type = 0;
		if("self".Equals(title))
		{
			type = 1;
		}
		else if("date".Equals(title))
		{
			type = 2;
		}
		else if("ending".Equals(title))
		{
			type = 3;
		}
		return type;
	}
	
	/// <summary>
	/// Accepts a choice only while the choice box holds the lock, then releases it. heartScore is
	/// replaced by the branch's score, not added to, and the heart animates only for a positive
	/// score; the box's shrink callback advances to the next row, which reads the branch fields.
	/// </summary>
	public void clicked_choice(GameObject button)
	{
		if(btnClick_off == false)
		{
			return;
		}
		btnClick_off = false;
		skipFlag = true;
		switch(button.name)
		{
		case "btn_choice_1":
			choice_number = 1;
			heartScore = story_data.choice_score_1;
			choice_ment = story_data.choice_ment_1;
			break;
		case "btn_choice_2":
			choice_number = 2;
			heartScore = story_data.choice_score_2;
			choice_ment = story_data.choice_ment_2;
			break;
		}
		
		if(heartScore > 0)
		{
			heart.SetActive(true);
			Vector3 curPos = heart.transform.localPosition;
			Vector3 endPos = new Vector3(heart.transform.localPosition.x, heart.transform.localPosition.y+30f , 0f);
			ClassSingleton<TweenScript>.Instance.setTweenPosition(heart, 0f, 1f, curPos, endPos);
			ClassSingleton<TweenScript>.Instance.setTweenAlpha(heart, 0f, 1.2f, 1f, 0f);
		}
		
		TweenScale _TweenScale = ClassSingleton<TweenScript>.Instance.setTweenScaleDown(object_choice_box, 0.1f, 0.3f);
		EventDelegate onTween_finished = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_choice_box, this.gameObject.GetComponent<game_play_script>(), "animationEnd");
		EventDelegate.Add(_TweenScale.onFinished, onTween_finished);
	}
	
	/// <summary>
	/// The single place where the story moves on: unlocks input, re-enables the next button,
	/// increments index and sends the row to the skinship or normal player.
	/// </summary>
	public void playNext()
	{
		btnClick_off = false;
		btn_next.enabled = true;
		index ++;
		if(skinshipFlag)
		{
			playSkinshipData();
		}
		else
		{
			playData();
		}
	}
	
	/// <summary>
	/// Shared tween-end callback, chosen by the finished object's name. Choice and profile boxes
	/// hide and advance; the illustration fade-in reveals the touch area and waits for illust_end,
	/// its fade-out hides and advances; the black overlay's first finish swaps the background and
	/// fades back, its second hides and advances. Every path that does not return ends in playNext.
	/// </summary>
	public void animationEnd(GameObject _gameObject)
	{
		btnClick_off =true;
		if(_gameObject.name.Equals("sp_choice_box"))
		{
			object_choice_box.SetActive(false);
		}
		else if(_gameObject.name.Equals("sp_profile_box"))
		{
			object_profile_box.SetActive(false);
		}
		else if(_gameObject.name.Equals("sp_illust_page"))
		{
			if(illust_ani)
			{
				object_illust.transform.Find("touch" + (character_number + 1)).gameObject.SetActive(true);
				illustTitleBtn.SetActive(true);
				illust_ani = false;
				btnClick_off = false;
				return;
			}
			else
			{
				object_illust.SetActive(false);
			}
		}
		else if(_gameObject.name.Equals("object_bg_black"))
		{
			if(BG_ani)
			{
				BG_ani = false;
				object_bg.GetComponent<UI2DSprite>().sprite2D = MonoSingleton<Main>.Instance.getBackgroundSprite(story_data.background);
				TweenAlpha _TweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_bg_black, 0.1f, 1, 1f, 0f);
				EventDelegate onTween_finished = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_bg_black, this.gameObject.GetComponent<game_play_script>(), "animationEnd");
				EventDelegate.Add(_TweenAlpha.onFinished, onTween_finished);
				return;
			}
			else
			{
				object_bg_black.SetActive(false);
			}
		}
		playNext();
	}
	
	/// <summary>
	/// Ending version of animationEnd for the illustration: the fade-in only shows the title
	/// button, the fade-out hides it and advances.
	/// </summary>
	public void animationEnd2(GameObject _gameObject)
	{
		if(_gameObject.name.Equals("sp_illust_page"))
		{
			if(illust_ani)
			{
				illustTitleBtn.SetActive(true);
				illust_ani = false;
				btnClick_off = false;
				return;
			}
			else
			{
				object_illust.SetActive(false);
			}
		}
		playNext();
	}
	
	/// <summary>
	/// Locks input and saves by story kind, then returns home. A summer special date saves nothing;
	/// dates move to the next day, mark the date cleared and add heart points; a skipped date only
	/// moves the day; walks move the day and rotate next week's girl; the prologue resets data;
	/// events set the trip flag; endings clear transfer state and go to the intro scene instead;
	/// goodbyes save nothing; school days add points and mark the character as played.
	/// </summary>
	public void storyEnd()
	{
		btnClick_off = true;
		if(bikiniSpecialDateFlag == true)
		{
			bikiniSpecialDateFlag = false;
		}
		else
		{
			if(MonoSingleton<Story_Date_Manager>.Instance.dateFlag)
			{
				Prefs.setPrefsInt(Prefs.PLAY_STEP, 1);
				Prefs.setPrefsInt(Prefs.PLAY_DAY, dayNo + 1);
				Prefs.setPrefsBoolean(Prefs.DATE_CLEAR + MonoSingleton<Story_Date_Manager>.Instance.mClick_number, true);
				int charmScore = Prefs.getPrefsInt(Prefs.CHARM_SCORE);
				Prefs.setPrefsInt(Prefs.CHARM_SCORE, charmScore + heartScore);
				int initCharmScore = Prefs.getPrefsInt(Prefs.INIT_CHARM_SCORE);
				Prefs.setPrefsInt(Prefs.INIT_CHARM_SCORE, initCharmScore + heartScore);
				heartScore = 0;
				PlayerPrefs.DeleteKey(Prefs.DATE_STEP + MonoSingleton<Story_Date_Manager>.Instance.mClick_number);
			}
			else if(skipDateEnd)
			{
				Prefs.setPrefsInt(Prefs.PLAY_STEP, 1);
				Prefs.setPrefsInt(Prefs.PLAY_DAY, Prefs.getPrefsInt(Prefs.PLAY_DAY) + 1);
			}
			else if(walkFlag)
			{
				Prefs.setPrefsInt(Prefs.PLAY_DAY, dayNo + 1);
				Prefs.setPrefsInt(Prefs.PLAY_STEP, 1);
				int nextGirlNo = Prefs.getPrefsInt(Prefs.NEXT_WEEK_GIRL_NO);
				int girlNo = 0;
				// Next week's girl cycles through 0 to 4, so 4 wraps back to 0.
				if(nextGirlNo == 4)
				{
					girlNo = 0;
				}
				else
				{
					girlNo = nextGirlNo + 1;
				}
				Prefs.setPrefsInt(Prefs.NEXT_WEEK_GIRL_NO, girlNo);
				PlayerPrefs.DeleteKey(Prefs.INIT_CHARM_SCORE);
				
			}
			else if(Story_Date_Manager.prologue)
			{
				Prefs.dataReset(0);
			}
			else if(Story_Date_Manager.eventFlag)
			{
				Prefs.setPrefsBoolean(Prefs.TRIP_EVENT + character_number, true);
			}
			else
			{
				if(Story_Date_Manager.flag == 2)
				{
					Story_Date_Manager.flag = 0;
					if(Story_Date_Manager.endingFlag)
					{
						Prefs.setPrefsBoolean(Prefs.HAPPY_ENDING_POPUP, true);
					}
					else
					{
						Prefs.setPrefsBoolean(Prefs.NORMAL_ENDING_POPUP, true);
					}
					Story_Date_Manager.endingFlag = false;
					Prefs.setPrefsBoolean(Prefs.ENDING, true);
					PlayerPrefs.DeleteKey(Prefs.PLAY_TRANSFER);

					// Five girls, numbered 0 to 4, each have a transfer key.
					for(int i = 0; i < 5; i++)
					{
						PlayerPrefs.DeleteKey(Prefs.TRANSFER_WEEK_KEY + i);
					}
					Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, -1);
					MonoSingleton<Main>.Instance.checkEndStoryAdbrix(character_number + 1, dayNo, true);
					MainScript.midAdFlag = true;
					BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POPFORNAME, "scene_intro_main", null, 0.5f);
					return;
				}
				else if(storyCheckFlag)
				{
					storyCheckFlag = false;
				}
				else
				{
					// On days listed in that table the same day continues at step 2 instead of
					// moving to the next day.
					bool kakaoTalkDay = false;
					for(int i=0; i < Strings.KAKAO_TALK_DAY.Length; i++)
					{
						if(Strings.KAKAO_TALK_DAY[i] == dayNo)
						{
							kakaoTalkDay = true;
							break;
						}
					}
					if(kakaoTalkDay)
					{
						Prefs.setPrefsInt(Prefs.PLAY_STEP, 2);
					}
					else
					{
						Prefs.setPrefsInt(Prefs.PLAY_DAY, dayNo + 1);
					}
					int charmScore = Prefs.getPrefsInt(Prefs.CHARM_SCORE);
					Prefs.setPrefsInt(Prefs.CHARM_SCORE, charmScore + heartScore);
					int initCharmScore = Prefs.getPrefsInt(Prefs.INIT_CHARM_SCORE);
					Prefs.setPrefsInt(Prefs.INIT_CHARM_SCORE, initCharmScore + heartScore);
					Prefs.setPrefsBoolean(Prefs.ONCE_PLAY + character_number, true);
					heartScore = 0;
				}
			}

			// Only here is the prologue recorded as done; other stories stop their playing effects
			// instead.
			if(Story_Date_Manager.prologue)
			{
				Story_Date_Manager.prologue = false;
				Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
			}
			else
			{
				MonoSingleton<Main>.Instance.endPlayEffect();
			}
			MonoSingleton<Main>.Instance.checkEndStoryAdbrix(character_number + 1, dayNo, false);
		}
		// Points that no branch above saved end with the scene.
		heartScore = 0;

		// Returns to the home scene already on the stack if there is one, otherwise replaces this
		// scene with a new home scene.
		if(BCSceneManager.Instance.IsContainsScene("scene_home") == true)
		{
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POPFORNAME, "scene_home", null, 0.5f);
		}
		else
		{
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "scene_home", null, 0.5f);
		}

	}
	
}
