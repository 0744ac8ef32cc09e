using UnityEngine;

/// <summary>
/// PlayerPrefs key names and typed wrappers around them. Many keys are combined with a suffix, such
/// as an index or "_0".
/// </summary>
public class Prefs : MonoBehaviour
{
	public Prefs ()
	{
	}
  
#region STRING
	public static string AD_FRONT_FLAG = "ad_front_flag";
	/// <summary>
	/// The gold.
	/// </summary>
	public static string PREFS_GOLD = "prefs_gold";
	
	/// <summary>
	/// The play day.
	/// </summary>
	public static string PLAY_DAY = "play_day";
	
	/// <summary>
	/// The play start.
	/// </summary>
	public static string PLAY_START = "play_start";
	
	/// <summary>
	/// The play character number.
	/// </summary>
	public static string PLAY_CHARACTER_NUMBER = "play_character_number";

	/// <summary>
	/// The play step.
	/// </summary>
	public static string PLAY_STEP = "play_step";

	/// <summary>
	/// The play transfer.
	/// </summary>
	public static string PLAY_TRANSFER = "play_transfer";
	
	/// <summary>
	/// The tutorial home.
	/// </summary>
	public static string TUTORIAL_HOME = "tutorial_home";
	
	/// <summary>
	/// The tutorial story.
	/// </summary>
	public static string TUTORIAL_STORY = "tutorial_story";
	
	/// <summary>
	/// The men item.
	/// </summary>
	public static string MEN_ITEM = "men_item";
	
	/// <summary>
	/// The men item on.
	/// </summary>
	public static string MEN_ITEM_ON = "men_item_on";
	
	/// <summary>
	/// The look charm score.
	/// </summary>
	public static string LOOK_CHARM_SCORE = "look_charm_scorm";
	
	
	/// <summary>
	/// The charm score.
	/// </summary>
	public static string CHARM_SCORE = "charm_scorm";
	
	
	/// <summary>
	/// The init charm score.
	/// </summary>
	public static string INIT_CHARM_SCORE = "init_charm_scorm";
	
	
	/// <summary>
	/// The once play.
	/// </summary>
	public static string ONCE_PLAY = "once_play";
	
	
	/// <summary>
	/// The change click off.
	/// </summary>
	public static string CHANGE_CLICK_OFF = "change_click_off";
	
	
	/// <summary>
	/// The transfer open.
	/// </summary>
	public static string TRANSFER_OPEN = "transfer_open";
	
	
	/// <summary>
	/// The date open.
	/// </summary>
	public static string DATE_OPEN = "date_open";
	
	
	/// <summary>
	/// The date clear.
	/// </summary>
	public static string DATE_CLEAR = "date_clear";
	
	
	/// <summary>
	/// The date step.
	/// </summary>
	public static string DATE_STEP = "date_step";
	
	
	/// <summary>
	/// The trip event.
	/// </summary>
	public static string TRIP_EVENT = "trip_event";
	
	
	/// <summary>
	/// The normal ending popup.
	/// </summary>
	public static string NORMAL_ENDING_POPUP = "normal_ending_popup";
	
	/// <summary>
	/// The happy ending popup.
	/// </summary>
	public static string HAPPY_ENDING_POPUP = "happy_ending_popup";
		
	public static string ENDING = "ending";

	public static string SOUND_ON_OFF = "soundOnOff";
	
	public static string PROLOGUE = "prologue";
	
	public static string GOLD_EVENT = "gold_event";
	
	public static string TRANSFER_WEEK_KEY = "transfer_week_key";
	
	public static string NEXT_WEEK_GIRL_NO = "next_week_girl_no";
	
	public static string REVIEW_KEY = "review_key";

	public static string BGM_VOLUME_KEY = "bgm_volume_key";
		
	public static string EFFECT_VOLUME_KEY = "effect_volume_key";
	
	public static string FIRST_START_KEY = "first_start_key";
	
	public static string ATTEND_KEY = "attend_key";
	
	public static string TALK_CHOICE_1_KEY = "talk_choice_1_key";

	public static string TALK_CHOICE_2_KEY = "talk_choice_2_key";
	
	public static string GIRL_BIKINI = "girl_bikini";
	
	public static string GIRL_BIKINI_ON = "girl_bikini_on";
	
	public static string UNITY_AD_COUNT = "unity_ad_count";
	
	public static string UNITY_AD_TIME = "unity_ad_time";

	public static string KAKAO_YELLOW_KEY = "kakao_yellow_key";
	
	public static string TALK_GIFT_KEY = "talk_gift_key";
#endregion
	
	/// <summary>
	/// Resets progress for a new week with girlNo. The order matters: look score is cleared, then
	/// rebuilt from the base bonus and the owned items.
	/// </summary>
	public static void dataReset (int girlNo)
	{
		PlayerPrefs.DeleteKey(CHARM_SCORE);
		PlayerPrefs.DeleteKey(INIT_CHARM_SCORE);
		PlayerPrefs.DeleteKey(LOOK_CHARM_SCORE);
		
		// Gives a base look score of 30 when slot 0 is set to this girl and the prologue is done.
		int girl = getPrefsInt(Prefs.MEN_ITEM_ON + "_0");
		if (girl == girlNo && getPrefsBoolean(Prefs.PROLOGUE) == true) {
			setPrefsInt (Prefs.LOOK_CHARM_SCORE, 30);
		}
		
		int newScore = 0;
		// Item row 1, index 0, is skipped. Each other owned item adds 10, so owning indexes 1 to 4
		// adds 40, which with the base gives 70.
		for (int i = 0; i < 5; ++i) {
			string newItem = Strings.sbBuilder ().AppendFormat ("{0}_{1}_{2}", Prefs.MEN_ITEM, 1, i).ToString ();

			if (getPrefsBoolean (newItem) && i > 0) {
				newScore += 10;
			}
		}
	
		int lookScore = getPrefsInt (Prefs.LOOK_CHARM_SCORE);
	
		setPrefsInt (LOOK_CHARM_SCORE, lookScore + newScore);
		
		
		// The per-girl date keys are cleared for indexes 0 to 4, and every transfer is reopened.
		for (int i = 0; i < 5; ++i) {
			PlayerPrefs.DeleteKey(Prefs.DATE_CLEAR + i);
			PlayerPrefs.DeleteKey(Prefs.DATE_STEP + i);
			PlayerPrefs.DeleteKey(Prefs.ONCE_PLAY + i);
			setPrefsBoolean(Prefs.TRANSFER_OPEN + i, true);
		}
		
		int nextGirlNo = 0;
		// The next girl cycles 0→1→2→3→4→0.
		if( girlNo == 4 ){
			nextGirlNo = 0;
		}else{
			nextGirlNo = girlNo + 1;
		}

		setPrefsInt (NEXT_WEEK_GIRL_NO, nextGirlNo);
		
		setPrefsInt (Prefs.PLAY_CHARACTER_NUMBER, girlNo);
			
		setPrefsInt (Prefs.PLAY_DAY, 1);
	
		setPrefsInt (Prefs.PLAY_STEP, 1);

	}

	#region SETPREFS

	
	/// <summary>
	/// Adds to the gold.
	/// </summary>
	/// <param name='gold'>
	/// Gold.
	/// </param>
	public static void setPrefsGold (int gold)
	{
		// Adds rather than sets, so pass a negative amount to spend. A missing key counts as 0,
		// and no check stops the total going below zero.
		int g  = PlayerPrefs.GetInt (PREFS_GOLD) + gold;
		PlayerPrefs.SetInt (PREFS_GOLD, g);
		
	}
	
	/// <summary>
	/// Sets the pre int.
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='num'>
	/// Number.
	/// </param>
	public static void setPrefsInt (string name, int num)
	{
		PlayerPrefs.SetInt (name, num);
	}
	
	/// <summary>
	/// Sets the string.
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='data'>
	/// Data.
	/// </param>
	public static void setPrefsString (string name, string data)
	{
	
		PlayerPrefs.SetString (name, data);
	}
	
	/// <summary>
	/// Sets the preference.
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// /// <param name='data'>
	/// Data.
	/// </param>
	public static void setPrefsBoolean (string name, bool data)
	{
		// Booleans are stored as int 1 or 0, because PlayerPrefs has no bool type.
		int k;
		if (data) {
			k = 1;
		} else {
			k = 0;
		}
		
		PlayerPrefs.SetInt (name, k);
	}
	
	
	/// <summary>
	/// Sets the preference float.
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='num'>
	/// Number.
	/// </param>
	public static void setPrefsFloat (string name, float num)
	{
		PlayerPrefs.SetFloat (name, num);
	}
	#endregion
	#region GETPREFS
	
	/// <summary>
	/// Gets the gold.
	/// </summary>
	/// <returns>
	/// The gold.
	/// </returns>
	public static int getPrefsGold ()
	{
		return PlayerPrefs.GetInt (PREFS_GOLD);
	}
	
	/// <summary>
	/// Gets the instance int.
	/// </summary>
	/// <returns>
	/// The instance int.
	/// </returns>
	public static int getPrefsInt (string name)
	{
		return PlayerPrefs.GetInt (name);
	}
	
	/// <summary>
	/// Gets the instance string.
	/// </summary>
	/// <returns>
	/// The instance string.
	/// </returns>
	public static string getPrefsString (string name)
	{
		return PlayerPrefs.GetString (name);
	}
	
	/// <summary>
	/// Gets the instance boolean.
	/// </summary>
	/// <returns>
	/// The instance boolean.
	/// </returns>
	public static bool getPrefsBoolean (string name)
	{
		bool flag = false;
		// Any nonzero value reads as true. A missing key reads as false, because GetInt defaults
		// to 0.
		if (PlayerPrefs.GetInt (name) == 0) {
			flag = false;
		} else {
			flag = true;
		}
		
		return flag;
	}
	
	/// <summary>
	/// Gets the instance float.
	/// </summary>
	/// <returns>
	/// The instance float.
	/// </returns>
	public static float getPrefsFloat (string name)
	{
		return  PlayerPrefs.GetFloat (name);
	}
	#endregion
}
