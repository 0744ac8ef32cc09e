/*
 * Runs the character transfer panel. Each enable shows the gold, hides the main icon ad and
 * rebuilds five buttons, setting each one's localized name sprite and its price from
 * TRANSFER_OPEN. A button whose open flag is stored loses its price box and gets its icon. A click
 * resets save data for the chosen character and switches the home panel to 0, while
 * transferPurchase charges the price and stores the open flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class TransferScript : MonoBehaviour {

	public UI2DSprite sp_transfer_bg;

	public GameObject sp_transfer_box;
	private List <UIButton> arBtn_transfer;
	private List <UISprite> arSp_name;
	private List <UISprite> arSp_gold_Box;

	public TitleView titleView;

	public HomeSceneManager homeSceneManager;

	private int mClick_number;

	void OnEnable(){
		titleView.viewGoldUI ();
		Day7ADLib.Instance.HideADMainIcon();
		buttonSetting ();
	}

	public void buttonSetting(){
		
		MonoSingleton<Main>.Instance.playBgm ( "bgm_open" );

		arBtn_transfer = new List<UIButton> ();
		arSp_name = new List<UISprite> ();
		arSp_gold_Box = new List<UISprite> ();

		// ii is 0-based and child names are 1-based, so ii 0 reads btn_transfer_1; the three lists
		// stay aligned by this index.
		for ( int ii = 0; ii < 5; ii++ ) {
			UIButton btn_tr = sp_transfer_box.transform.Find ( string.Concat ( "btn_transfer_", ( ii + 1 ) )).GetComponent<UIButton>();

			arBtn_transfer.Add ( btn_tr );

			btn_tr.transform.Find ( "sp_name").GetComponent<UISprite>().spriteName = 
																string.Format ( "btn_p2_1_txt{0}_{1}", ( ii + 1 ), Localization.language );

			UISprite sp_name = btn_tr.transform.Find ( "sp_name").GetComponent<UISprite>();
			arSp_name.Add ( sp_name );


			UISprite sp_gold_Box = btn_tr.transform.Find ( "sp_gold" ).GetComponent<UISprite>();
			UILabel Label_gold = sp_gold_Box.transform.Find ( "Label_gold" ).GetComponent<UILabel>();
			Label_gold.text = Strings.TRANSFER_OPEN[ii].ToString ();
			arSp_gold_Box.Add ( sp_gold_Box );

			transferOpen_check ( ii );
		}
	}
	
	public void onClicked_button ( GameObject _button ) {
		// Reads the name's last character and subtracts one, so btn_transfer_3 gives 2; only a
		// single digit is read.
		mClick_number = int.Parse ( _button.name.Substring ( _button.name.Length - 1, 1 ) ) - 1;

		//데이터 베이스 변경하기
		PlayerPrefs.DeleteKey ( Prefs.PLAY_TRANSFER );
		Prefs.dataReset ( mClick_number );
		
		HomeSceneManager.sceneType = 0;
		homeSceneManager.panelChange ( 0 );
	}
	

	void goTransfer( bool bOK, object caller ){
		if ( bOK ) {
			transferPurchase();

			//데이터 베이스 변경하기
			Prefs.dataReset ( mClick_number );
		}
	}

	public void transferPurchase() {

		int playerGold = Prefs.getPrefsGold();

		// With too little gold, a notice that can open the offerwall is shown, and nothing is
		// charged or unlocked.
		if ( playerGold < Strings.TRANSFER_OPEN[mClick_number] ) {

			string message = Localization.Get ( "text_78", true);

			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, MonoSingleton<Main>.Instance.goldFailOpenOfferwall );
			return;
		}

		Prefs.setPrefsGold ( -Strings.TRANSFER_OPEN[mClick_number] );
		titleView.viewGoldUI ();

		// The key is TRANSFER_OPEN followed by the index, and transferOpen_check reads the same
		// key to hide the price.
		Prefs.setPrefsBoolean ( string.Concat ( Prefs.TRANSFER_OPEN, mClick_number ), true );

		string message1 = Localization.Get ( "text_165", true);

		iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message1 );
		transferOpen_check ( mClick_number );
	}

	public void transferOpen_check ( int number ) {

		if ( Prefs.getPrefsBoolean ( string.Concat ( Prefs.TRANSFER_OPEN, number ) ) ) {
			arSp_gold_Box[number].gameObject.SetActive ( false );
			arSp_name[number].spriteName = ImgDatas.TRANSFER_ICON[number];
		}
	}
}
