/*
 * Fills one shop row for a men item of a given type and index, and handles buying and wearing it.
 * setItemData stores the type, finds the row's widgets through itemDataSetting, then fills in the
 * name, icon, price and text. A click on the buy button either wears an owned item through
 * lookEquip or asks to buy it; itemBuy charges gold, stores ownership, then equips the item or
 * refreshes the row. Ownership is kept as MEN_ITEM_type_index and the worn item per type as
 * MEN_ITEM_ON_type, and itemOnOffCheck turns these into the button's sprite and state.
 */
using UnityEngine;

public class itemScript : MonoBehaviour {
	
	public GameObject object_item;
	public TitleView titleView;
	
	private GameObject object_star;
	private GameObject object_item_IconBox;
	private GameObject object_btn_buy;
	
	private UILabel uiLabel_itemName;
	private UILabel uiLabel_Item_ex;
	private UILabel uiLabel_Item_gold;
	
	private UISprite uiSp_item_icon;
	private UISprite uiSp_gold;
	
	public UISprite btn_lock;
	
	private UIButton btn_item;
	
	int mItemType;

	void Awake(){
		// Replaces any inspector value with the title view found by a fixed path under scene_home,
		// so that path must exist when this object wakes.
		titleView = GameObject.Find ( "scene_home" ).transform.Find("UI Root").Find( "Camera" ).Find( "title" ).GetComponent < TitleView > ();
	}

	public void itemTutorial_btnON() {
		btn_lock.gameObject.SetActive ( false );
	}
	
	public void setItemData ( int itemType, int itemIndex ){
		//0:man, 1:clothe, 2:special
		mItemType = itemType;
		
		// mItemType must be set before this call, because itemDataSetting and itemOnOffCheck read
		// it.
		itemDataSetting ( itemIndex );
		
		uiLabel_itemName.text = ClassSingleton<StringDatas>.Instance.MEN_ITEM_NAME[itemType, itemIndex];
		
		uiSp_item_icon.spriteName = ImgDatas.MEN_ITEM_LIST[itemType][itemIndex];
		
		// The empty prefix leaves only the price number on the label.
		uiLabel_Item_gold.text = Strings.sbBuilder().AppendFormat ( "{0}{1}", "" , Strings.MEN_ITME_GOLD[itemType][itemIndex] ).ToString ();
		
		// Type 2 rows get a fixed text and type 0 rows a charm bonus percentage; the text for type
		// 1 rows is set inside itemDataSetting.
		if ( itemType == 2 ) {
			uiLabel_Item_ex.text = Localization.Get ( "text_155", true);
		} else if ( mItemType == 0 ) {
			uiLabel_Item_ex.text = Strings.sbBuilder().AppendFormat ( "{0} {1}{2}", Localization.Get ( "text_156", true), Strings.HARI_CHARM_POINT [ itemIndex ],"%" + " UP" ).ToString ();
		}
	}

	
	//공통정보
	public void itemDataSetting ( int itemIndex ) {

		// After the home tutorial the lock cover is hidden; during it, the lock stays until
		// itemTutorial_btnON is called.
		if ( Prefs.getPrefsBoolean ( Prefs.TUTORIAL_HOME ) ) {
			btn_lock.gameObject.SetActive ( false );
		}
		
		GameObject item_box = object_item.transform.Find ( "sp_item_box" ).gameObject;
		
		uiLabel_itemName = item_box.transform.Find( "Label_item_name" ).GetComponent < UILabel > (); 
		
		object_item_IconBox = item_box.transform.Find( "sp_item_icon_box" ).gameObject;
		
		uiSp_item_icon = object_item_IconBox.transform.Find( "sp_item_icon" ).GetComponent < UISprite > ();
		uiLabel_Item_ex = object_item_IconBox.transform.Find( "Label_item_ex" ).GetComponent < UILabel > ();

		object_btn_buy = item_box.transform.Find( "btn_buy" ).gameObject;
		uiSp_gold = object_btn_buy.transform.Find ( "sp_gold" ).GetComponent < UISprite > ();
		uiLabel_Item_gold = object_btn_buy.transform.Find ( "Label_item_gold" ).GetComponent < UILabel > ();

		btn_item = object_btn_buy.transform.GetComponent < UIButton > ();
		// The button is renamed to the item index so clecked_item can parse it back; index 3 names
		// it 3.
		btn_item.name = Strings.sbBuilder().AppendFormat ( "{0}", itemIndex ).ToString ();
		
		itemOnOffCheck ( mItemType, itemIndex, false );

		// Binds clecked_item with the button object as its single argument.
		EventDelegate clickDelegate = new EventDelegate ( gameObject.GetComponent < itemScript >(), "clecked_item");
		EventDelegate.Parameter buttonParam = new EventDelegate.Parameter ();
		buttonParam.obj = btn_item.gameObject;
		buttonParam.expectedType = typeof(GameObject);
		
		clickDelegate.parameters[0] = buttonParam;
		EventDelegate.Add (btn_item.onClick, clickDelegate);
		
		// A clothes row whose index equals the current character number gets the highlighted box
		// and the clothes charm bonus; other clothes rows get a fixed text.
		if ( mItemType == 1 ) {
			
			if ( Prefs.getPrefsInt ( Prefs.PLAY_CHARACTER_NUMBER ) == itemIndex ) {
				UISprite sprite_box = item_box.GetComponent < UISprite > ();
				sprite_box.spriteName = "bg_item_p4_2";
				
				uiLabel_Item_ex.text = Strings.sbBuilder().AppendFormat ( "{0} {1}{2}", Localization.Get ( "text_156", true), Strings.CLOTHES_CHARM,  " UP" ).ToString ();
				
			} else {
				uiLabel_Item_ex.text = Localization.Get ( "text_202", true);
			}
		}
	}
	
	public void clecked_item ( GameObject button ){
		
		//한번 클릭후 ani재생 시간 동안 클릭 막기 
		if ( Prefs.getPrefsBoolean( Prefs.CHANGE_CLICK_OFF ) ) {
			return;
		}
		
		// button.name holds the index that itemDataSetting set.
		int number = int.Parse ( button.name );
		
		string item = Strings.sbBuilder().AppendFormat ( "{0}_{1}_{2}", Prefs.MEN_ITEM, mItemType, number ).ToString ();
		
		//해당 아이템을 가지고 있다면 
		if ( Prefs.getPrefsBoolean(item) ){
			
			// An owned special item is never equipped, while an owned item of type 0 or 1 is worn
			// at no charge.
			if ( mItemType != 2 ) {
				lookEquip ( mItemType, number, false );
			}
		} else {

			string message = Localization.Get ( "text_157", true );
			
			// number reaches buyItem as caller through the confirm popup.
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, buyItem, number, true);
		}
	}

	void buyItem (bool bOK, object caller) {
		if ( bOK ) {
			int number = ( int) caller;
			
			// Before the home tutorial, only index 0 can be bought.
			if ( !Prefs.getPrefsBoolean( Prefs.TUTORIAL_HOME ) ) {
				if ( number != 0 ) return;
			}
			
			string item = Strings.sbBuilder().AppendFormat ( "{0}_{1}_{2}", Prefs.MEN_ITEM, mItemType, number ).ToString ();
			itemBuy ( number, item );
		}
	}

	//Prefs.MEN_ITEM_ON 에 각 저장값을 입력한다
	public void lookEquip ( int type, int itemIndex, bool buyFlag ) {
		//정보 입력
		int charm_Score = Prefs.getPrefsInt ( Prefs.LOOK_CHARM_SCORE );
		
		//남성일때
		if ( type == 0 ) {
			// For type 0, picking the current character's index adds 30 charm. Picking another
			// index, while the stored worn type-0 index equals the current character, removes 30
			// with a floor of 0, so 20 becomes 0. Type 1 adds the item's charm points only on
			// purchase.
			int mCharacter = Prefs.getPrefsInt ( Prefs.PLAY_CHARACTER_NUMBER );
			
			if ( mCharacter == itemIndex ) {
				//이전데이터에서 +30
				Prefs.setPrefsInt ( Prefs.LOOK_CHARM_SCORE, charm_Score + 30 );
				
			} else {
				//예전 캐릭터가 착용중이
				int beforeCharacter = Prefs.getPrefsInt ( Prefs.MEN_ITEM_ON + "_0" );

				//다른 캐릭터 선택시 착용을 취소한다.

				if ( beforeCharacter == mCharacter ) {
					int beforeCharm_Score = charm_Score - 30;
					if ( beforeCharm_Score <= 0 ) {
						beforeCharm_Score = 0; 
					}
					Prefs.setPrefsInt ( Prefs.LOOK_CHARM_SCORE, beforeCharm_Score );
				}
			}
			
		} else if ( type == 1 ) {
			//구입하지않고 착용한 것이 아니면 쳐감 +한다.
			if ( buyFlag ) {
				Prefs.setPrefsInt ( Prefs.LOOK_CHARM_SCORE, charm_Score + Strings.HARI_CHARM_POINT [ itemIndex ] );
			}
		}
		
		// The worn index is stored per type, and itemOnOffCheck compares each row against it.
		string BOX_ON = Strings.sbBuilder().AppendFormat ( "{0}_{1}", Prefs.MEN_ITEM_ON, mItemType ).ToString ();
		
		Prefs.setPrefsInt ( BOX_ON, itemIndex );

		MonoSingleton<HomeScript>.Instance.charmSetting();

		// After the home tutorial the rows are checked again; an owned item worn by a touch is put on.
		if ( Prefs.getPrefsBoolean ( Prefs.TUTORIAL_HOME ) ) {
			MonoSingleton<HomeScript>.Instance.item_event.bindBtnData ();
			itemOnOffCheck ( mItemType, itemIndex, !buyFlag );
		}
	}
	
	public void itemOnOffCheck( int itemType, int itemIndex , bool click_wear ) {
		// Only owned items change the row: the price is hidden, a special item shows a disabled
		// sprite, and for other types the worn item is disabled and passed to HomeScript while the
		// rest stay clickable.
		string item = Strings.sbBuilder().AppendFormat ( "{0}_{1}_{2}", Prefs.MEN_ITEM, itemType, itemIndex ).ToString ();
		
		if ( Prefs.getPrefsBoolean ( item ) ) {
			
			uiSp_gold.gameObject.SetActive ( false );
			uiLabel_Item_gold.gameObject.SetActive ( false );
			
			if ( mItemType == 2 ) {
				btn_item.normalSprite = "btn_p4_4";
				btn_item.enabled = false;
			} else {
				string BOX_ON = Strings.sbBuilder().AppendFormat ( "{0}_{1}", Prefs.MEN_ITEM_ON, mItemType ).ToString ();
				int checkItem = Prefs.getPrefsInt ( BOX_ON );
				
				//착용중인것 확인 
				if ( Prefs.getPrefsBoolean ( item ) ) {
					
					if ( itemIndex == checkItem ) {
						btn_item.normalSprite = "btn_p4_3";
						btn_item.enabled = false;
						
						MonoSingleton<HomeScript>.Instance.setItem_Wear ( mItemType, itemIndex, click_wear );
						
					} else {
						btn_item.normalSprite = "btn_p4_2";
						btn_item.enabled = true;
					}
				}
			}
		}
	}

	public void itemBuy( int itemIndex, string itemSaveName ) {

		// With too little gold, a notice that can open the offerwall is shown, and nothing is
		// charged.
		if ( Prefs.getPrefsGold() < Strings.MEN_ITME_GOLD[mItemType][itemIndex] ) {
			
			string message = Localization.Get ( "text_78", true);
			
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, MonoSingleton<Main>.Instance.goldFailOpenOfferwall );
			return;
		}

		switch ( mItemType ) {
		case 0:
			MonoSingleton<Main>.Instance.playEffect ( "e_buy_item" );
			break;
		case 1:
			MonoSingleton<Main>.Instance.playEffect ( "e_buy_item" );
			break;
		case 2:
			MonoSingleton<Main>.Instance.playEffect ( "e_buy_answer" );
			break;
		}
		

		// The price is passed as a negative amount to spend it, and the gold UI is refreshed right
		// after.
		Prefs.setPrefsGold ( -Strings.MEN_ITME_GOLD[mItemType][itemIndex] );
		titleView.viewGoldUI ();

		Prefs.setPrefsBoolean ( itemSaveName, true );

		// A bought character or clothes item is equipped at once with buyFlag true, so clothes
		// charm is added; a special item only refreshes its row.
		if ( mItemType != 2 ) {
			lookEquip ( mItemType, itemIndex, true );
		} else {
			itemOnOffCheck ( mItemType, itemIndex, false );
		}

		// Reports the bought item's name to the offerwall service, then tells HomeScript about the
		// purchase.
		Day7OfferwallAds.Instance.SendRetention( ClassSingleton<StringDatas>.Instance.MEN_ITEM_NAME[mItemType, itemIndex] );

		MonoSingleton<HomeScript>.Instance.setItemPurchase ( mItemType, itemIndex );
	}
	
}
