/*
 * Sells the current heroine's new look for gold, then lets the player switch it off and on. Start
 * finds her GirlData, shows the gold and calls showState, which picks the visible button and
 * redraws her portrait. Every purchase and toggle goes through saveLook, which writes the record
 * back through DataPaser before redrawing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The heroine's new-look shop. Buying saves buyLook and lookChange as 1; after that the toggle
/// takes the look off and on again.
/// </summary>
public class LookChange_Event : EventManager {

	// 0: opened from home (back pops), 1: opened from the date stage (back reloads the story).
	public static int sceneFlag;

	public UILabel goldTxt;
	public GirlCharacterScript[] girls;
	public GameObject btn_buy;
	public GameObject btn_toggle;

	private int girlNo;
	private GirlData girlData;

	void Start(){
		girlNo = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);
		ClassSingleton<DataPaser>.Instance.getGirlData();
		List<GirlData> list = ClassSingleton<DataInfo>.Instance.getGirlDataList();
		for(int i=0; i<list.Count; i++){
			// Tables number heroines from 1 and prefs from 0, so prefs 2 matches girlNo 3; girls[]
			// and GIRL_LOOK use the prefs number.
			if(list[i].girlNo == girlNo + 1){
				girlData = list[i];
				break;
			}
		}
		viewGoldUI();
		showState();
	}

	public void viewGoldUI(){
		goldTxt.text = Prefs.getPrefsGold().ToString();
	}

	void showState(){
		bool bought = girlData.buyLook == 1;
		btn_buy.SetActive(!bought);
		btn_toggle.SetActive(bought);
		for(int i=0; i<girls.Length; i++){
			girls[i].characterEnabled(false);
		}
		// Pose 0 with an empty face name keeps the face; the new look shows only when bought and
		// switched on, and the swimsuit never.
		girls[girlNo].characterSetting(0, string.Empty, bought && girlData.lookChange == 1, false);
	}

	void saveLook(int lookChange){
		girlData.buyLook = 1;
		girlData.lookChange = lookChange;
		ClassSingleton<DataPaser>.Instance.setGirlData(girlData);
		showState();
	}

	public override void OnClick(GameObject gui){
		if(gui.name.Equals("btn_buy")){
			// Too little gold spends nothing and opens a notice whose callback is the offerwall.
			if(Prefs.getPrefsGold() < Strings.GIRL_LOOK[girlNo]){
				string message = Localization.Get("text_78", true);
				iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, MonoSingleton<Main>.Instance.goldFailOpenOfferwall);
				return;
			}
			Prefs.setPrefsGold(-Strings.GIRL_LOOK[girlNo]);
			viewGoldUI();
			saveLook(1);
		}else if(gui.name.Equals("btn_toggle")){
			// Flips lookChange between 1 and 0, but only once the look is bought.
			if(girlData.buyLook == 1){
				saveLook(girlData.lookChange == 1 ? 0 : 1);
			}
		}else if(gui.name.Equals("btn_gold")){
			iGoSingleTone<Popup>.Instance.OpenPopUP("buyGold", null, null);
		}else if(gui.name.Equals("btn_back")){
			BCSceneManager.Instance.SetBackKeyAction();
		}
	}
}
