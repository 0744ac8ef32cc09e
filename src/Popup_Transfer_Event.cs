/*
 * Transfer popup with one entry per character. On enable, the stored current character shows a
 * continue button and every other character shows a transfer button. Picking a transfer stores
 * that number in mGirlNo and closes the popup; the transfer notice opens only in OnDisable.
 */
using UnityEngine;

public class Popup_Transfer_Event : EventManager {

	public static int mGirlNo = 0;

	public GameObject[] transfers;
	public GameObject[] continueBtns;

	private bool clickFlag = false;

	void OnEnable(){
		checkOpenBtn();
	}

	void OnDisable(){
		Debug.LogError(clickFlag);
		if(clickFlag){
			clickFlag = false;
			MonoSingleton<HomeScript>.Instance.OpenTransferNotice();
		}
	}

	/// <summary>
	/// Only the current character's transfer button is swapped for continue; the others show transfer.
	/// </summary>
	void checkOpenBtn(){
		int playGirlNo = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);
		// The loop runs over continueBtns, so transfers needs at least as many elements.
		for(int i=0; i<continueBtns.Length; i++){
			if(playGirlNo == i){
				transfers[i].SetActive(false);
				continueBtns[i].SetActive(true);
			}else{
				transfers[i].SetActive(true);
				continueBtns[i].SetActive(false);
			}
		}
	}

	public override void OnClick (GameObject gui)
	{
		if(gui.name.IndexOf("transfer_") >= 0){
			// A name like transfer_2 yields 2, taken from the text after the first underscore.
			int girlNo = int.Parse(gui.name.Split('_')[1]);
			mGirlNo = girlNo;
			clickFlag = true;
			iGoSingleTone<Popup>.Instance.ClosPopUP (false);
		}
		if(gui.name.Equals("continue")){
			iGoSingleTone<Popup>.Instance.ClosPopUP (false);
		}
	}
}
