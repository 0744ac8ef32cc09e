/*
 * Drives the main menu scene. Awake reads the play day and loads photo data. Start picks a
 * background for the current language and, once the ad library has initialised, shows the front,
 * popup and icon ads. It then starts the menu music and runs the attendance check, time events and
 * pending ending notices before any queued mid ad. Coupon results arrive through events that are
 * subscribed in OnEnable and removed in OnDisable, and become gold, items and notices. Button
 * clicks are routed by object name to popups or scene pushes, and confirm dialogs call back into
 * reStart, goTransfer or newStart.
 */
using UnityEngine;
using System;

public class MainScript : EventManager {

	private int mDayNo;
	public Sprite[] mBgImgs;
	public UI2DSprite mBg;
	public GameObject couponBtn;
	
	/// <summary>
	/// Static, so another scene can set it before this one loads; CheckMidAd clears it, so each set
	/// shows the mid ad once.
	/// </summary>
	public static bool midAdFlag = false;
	void Awake() {
		mDayNo = Prefs.getPrefsInt ( Prefs.PLAY_DAY );
		ClassSingleton<DataPaser>.Instance.getPhotoData ();
	}

	void OnEnable() {
		// The handlers are removed again in OnDisable, so the singleton keeps no handler for a
		// disabled menu.
		CouponManager.Instance.OnReward += OnCouponReward;
		CouponManager.Instance.OnFailed += OnCouponFailed;
	}

	void OnDisable() {
		CouponManager.Instance.OnReward -= OnCouponReward;
		CouponManager.Instance.OnFailed -= OnCouponFailed;
	}

	void Start() {
		mBg.sprite2D = FindIntroBg ();

		if ( Day7ADLib.Instance.isInitSuccess ) {
			// On the first visit after the ad library is ready, only the flag is stored; the front
			// ad shows from the next visit on.
			if ( !Prefs.getPrefsBoolean ( Prefs.AD_FRONT_FLAG ) ) {
				Prefs.setPrefsBoolean ( Prefs.AD_FRONT_FLAG, true );
			} else {
				Day7ADLib.Instance.ShowADFront ( Day7ADLib.AniType.scale );
			}
			
			//메인화면 팝업
			Day7OfferwallAds.Instance.ShowPopup( "com.example.changeschoolglobal" );

			//메인화면 아이콘 광고
			Day7ADLib.Instance.ShowADMainIcon();

		}

		MonoSingleton<Main>.Instance.playBgm ( "bgm_main" );

		SoundOption.setVolume ();

		mainLogic ();
		
		CheckMidAd();

		// The coupon button is shown only while the ad library reports that it is in use.
		if ( Day7ADLib.Instance.isUseDay7Ad() ) {
			couponBtn.SetActive ( true );
		} else {
			couponBtn.SetActive ( false );
		}
	}

	private void OnCouponReward(CouponServerData.Reward[] rewards)
	{
		// Closes the open popup, then applies every reward in array order.
		iGoSingleTone<Popup>.Instance.ClosPopUP ( false );
		
		for ( int i = 0; i < rewards.Length; i++ ) {
			CouponReward( rewards[i] );
		}
	}

	private void CouponReward( CouponServerData.Reward reward ) {
		// Index 0 adds compCnt gold and shows a notice. Index 1 marks the type-2 item keyed by the
		// current character number as owned and adds 4000 gold. Any other index is ignored.
		switch ( reward.compIdx ) { 
		case 0:
			Prefs.setPrefsGold ( reward.compCnt );
			// text_89 is a format string filled with the source name and the amount, so a compCnt
			// of 500 fills in Coupon and 500.
			string logMsg = string.Format(Localization.Get ( "text_89", true ), "Coupon", reward.compCnt );
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", logMsg);
			
			break;
		case 1 :
			string strItem = Strings.sbBuilder().AppendFormat ( "{0}_{1}_{2}",  Prefs.MEN_ITEM, 2, Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER) ).ToString ();
			
			Prefs.setPrefsBoolean ( strItem, true );
			Prefs.setPrefsGold ( 4000 );
			
			iGoSingleTone<Popup>.Instance.OpenPopUP("reservesionReward");
			break;
		}
   }

	private void OnCouponFailed( string errorCode, string errorMessage)
	{
		iGoSingleTone<Popup>.Instance.ClosPopUP ( false );	
		string message = string.Empty;
		// Known codes map to the localized texts 204 to 209; an unknown code leaves the message
		// empty, so no notice opens.
		if (  "NUC".Equals(errorCode) )
		{
			message = Localization.Get ( "text_204", true);
		} else if ( "CUBU".Equals(errorCode) ) {
			//쿠폰 사용 기간 지남
			message = Localization.Get ( "text_205", true);
		} else if ( "CUA".Equals(errorCode) ) {
			//사용이 가능한 쿠폰입니다.
			message = Localization.Get ( "text_206", true);
		} else if ( "CEA".Equals(errorCode) ) {
			//쿠폰이 이미 사용한 쿠폰입니다.
			message = Localization.Get ( "text_207", true);
		} else if ( "IC".Equals(errorCode) ) {
			//잘못된 쿠폰 번호입니다.
			message = Localization.Get ( "text_208", true);
		} else if ( "N".Equals ( errorCode) ) {
			//네트워크의 문제로 쿠폰 사용이 불가능합니다.
			message = Localization.Get ( "text_209", true);
		}
		
		if ( !string.Empty.Equals ( message) ) {
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message);
		}
   }

	private Sprite FindIntroBg()
	{
		// Looks for a sprite named intro_ plus the language code, for example intro_en; if none
		// matches, the background sprite is set to null.
		for (int i = 0; i < mBgImgs.Length; i++)
		{
			string findTarget = string.Format("intro_{0}", Localization.language);
			if (findTarget.Equals(mBgImgs[i].name))
			{
				return mBgImgs[i];
			}
		}
		return null;
	}
	
	void mainLogic(){
		checkAttend ();
		
		TimeEventManager.Instance.CheckEvent ();
		
		// The ending notices are one-shot: the key is deleted before the popup opens. When both
		// flags are set, the happy ending wins and the normal one waits for the next visit.
		if ( Prefs.getPrefsBoolean ( Prefs.HAPPY_ENDING_POPUP  ) ){
			PlayerPrefs.DeleteKey ( Prefs.HAPPY_ENDING_POPUP );
			
			string message = Localization.Get ( "text_159", true );
			
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message);
		} else if ( Prefs.getPrefsBoolean ( Prefs.NORMAL_ENDING_POPUP ) ){
			PlayerPrefs.DeleteKey ( Prefs.NORMAL_ENDING_POPUP );
			
			string message = Localization.Get ( "text_160", true );
			
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message);
		}
		
	}

	private void CheckMidAd()
	{
		if (midAdFlag) {
			midAdFlag = false;
			Day7ADLib.Instance.ShowADMid ( Day7ADLib.AniType.none );
		}

	}
	
	//당일 출석 체크
	void checkAttend(){
		// Attendance is stored as the next day's midnight. The popup opens when nothing is stored
		// or when that moment is already past the server time.
		string attendTime = Prefs.getPrefsString ( Prefs.ATTEND_KEY );

		if ( string.Empty.Equals ( attendTime ) ) {
			iGoSingleTone<Popup>.Instance.OpenPopUP("attend", null, attendReward);
		} else {
			DateTime now = DateTime.Parse( Main.serverTime);
			DateTime attend = DateTime.Parse( attendTime );
			
			// A negative value means the stored time has passed; for example, a stored 00:00
			// against a server time of 09:00 that same day gives -32400.
			double result = ( attend - now).TotalSeconds;
		
			if ( result < 0 ) {
				iGoSingleTone<Popup>.Instance.OpenPopUP("attend", null, attendReward);
			}
		}
	}
	//오늘 날짜 +1
	void attendReward ( bool bOK, object caller ) {
		// Grants 1000 gold for the check-in popup.
		Prefs.setPrefsGold ( 1000 );
		
		DateTime now = DateTime.Parse( Main.serverTime );
		DateTime add1Day = now.AddDays ( 1 );
		// Reformatting through yyyy-MM-dd drops the time of day, so a server time of 14:30 stores
		// the next day at 00:00:00.
		DateTime attend = DateTime.Parse ( add1Day.ToString("yyyy-MM-dd")  ); //시간제외
		
		Prefs.setPrefsString( Prefs.ATTEND_KEY , attend.ToString("yyyy-MM-dd HH:mm:ss") );
	}
	
	void saveVolumeData(bool bOK, object caller){
		MonoSingleton<SoundOption>.Instance.saveVolumeData ();
	}
	
	/// <summary>
	/// Routes by the clicked object's name; names that are not listed do nothing.
	/// </summary>
	public override void OnClick ( GameObject gui ) {
		if ( "btn_sound".Equals ( gui.name ) ) { 
			iGoSingleTone<Popup>.Instance.OpenPopUP("sound", null, saveVolumeData );
		} else if ( "btn_gold_free".Equals ( gui.name ) ) {
			iGoSingleTone<Popup>.Instance.OpenPopUP("goldEvent");
		} else if ( "btn_coupon".Equals ( gui.name ) ) {

			iGoSingleTone<Popup>.Instance.OpenPopUP("coupon");
			
		} else if ( "btn_album".Equals ( gui.name ) ) {
			// The static is set before the push, so the pushed scene sees 0.
			Load_Asset.sceneFlagNo = 0;
			BCSceneManager.Instance.Action ( BCSceneManager.ACTION.ACTION_PUSH, "scene_load_asset" );
		} else if ( "btn_recall".Equals ( gui.name ) ) {
			
			
			// Without a finished prologue, a confirm is offered; 2 is passed as the caller, and
			// newStart casts it back into the scene type.
			if ( !Prefs.getPrefsBoolean (Prefs.PROLOGUE) ) {
				
				string message = Localization.Get ( "text_161", true );
				
				iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, newStart, 2, true );
			} else {
				int characterNumber = Prefs.getPrefsInt ( Prefs.PLAY_CHARACTER_NUMBER );
				
				// A negative stored character number leads to a confirm for the transfer screen
				// instead of the home scene.
				if ( characterNumber >= 0 ) {
					sceneTypeCheck ( 2 );
				} else {
					
					string message = Localization.Get ( "text_162", true );
					
					iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, goTransfer, null, true );
				}
			}
		} else if ( "btn_start".Equals ( gui.name ) ) {
			
			// After an ending, home opens with sceneType 1; without the prologue, the story
			// starts; otherwise a confirm leads to reStart, which resets the data.
			if ( Prefs.getPrefsBoolean ( Prefs.ENDING ) ) {
				HomeSceneManager.sceneType = 1;
				BCSceneManager.Instance.Action ( BCSceneManager.ACTION.ACTION_PUSH, "scene_home");
			} else if ( !Prefs.getPrefsBoolean (Prefs.PROLOGUE) ) {
				prologueData();
			} else {
				
				string message = Localization.Get ( "text_163", true );
				
				iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, reStart, null, true );
			}
			
		} else if ( "btn_trasfer".Equals ( gui.name ) ) {

			if ( !Prefs.getPrefsBoolean (Prefs.PROLOGUE) ) {
				
				string message = Localization.Get ( "text_164", true );
				
				iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message );
			}else {
				HomeSceneManager.sceneType = 1;
				BCSceneManager.Instance.Action ( BCSceneManager.ACTION.ACTION_PUSH, "scene_home");
			}
			
		} else if ( "btn_kakaoYellow".Equals ( gui.name ) ) {
			iGoSingleTone<Popup>.Instance.OpenPopUP("kakaoYellow");
		}
	}

	void reStart ( bool bOK, object caller ) {
		if ( bOK ) {
			// Resets save data for the current character before opening home with sceneType 0.
			int playCharacterNumber = Prefs.getPrefsInt ( Prefs.PLAY_CHARACTER_NUMBER );
			Prefs.dataReset ( playCharacterNumber );
			
			HomeSceneManager.sceneType = 0;
			BCSceneManager.Instance.Action ( BCSceneManager.ACTION.ACTION_PUSH, "scene_home");
		}
	}
	
	//선택된 캐릭터로 이동 
	void goTransfer( bool bOK, object caller ){
		if ( bOK ) {
			HomeSceneManager.sceneType = 1;
			BCSceneManager.Instance.Action ( BCSceneManager.ACTION.ACTION_PUSH, "scene_home");
		}
	}
	
	void newStart ( bool bOK, object caller ) {
		if ( bOK ) {
			// caller carries the int given as the popup's fourth argument, for example 2 from the
			// recall button.
			int type = ( int ) caller;
			sceneTypeCheck (type);
		}
	}
	

	/// <summary>
	/// Type 1 resets the data for character 0, while type 2 keeps the existing data; both hide the
	/// main icon ad and open home with sceneType 0.
	/// </summary>
	void sceneTypeCheck( int type ) {
		Day7ADLib.Instance.HideADMainIcon();
		if ( !Prefs.getPrefsBoolean ( Prefs.PROLOGUE ) ) {
			prologueData();
			
			return;
		}
		
		if ( type == 1 ) {
			Prefs.dataReset ( 0 );
		} else if ( type == 2 ) {
			if ( !Prefs.getPrefsBoolean ( Prefs.PROLOGUE ) ) {
				Prefs.dataReset ( 0 );
			}
		}
		
		HomeSceneManager.sceneType = 0;
		BCSceneManager.Instance.Action ( BCSceneManager.ACTION.ACTION_PUSH, "scene_home");
	}
	
	void prologueData(){
		// These statics are set before the story scene is pushed, so that scene starts in prologue
		// mode with flag 1.
		Story_Date_Manager.prologue = true;
		Story_Date_Manager.flag = 1;
		Day7ADLib.Instance.HideADMainIcon();
		BCSceneManager.Instance.Action ( BCSceneManager.ACTION.ACTION_PUSH, "scene_story" );
	}
}
