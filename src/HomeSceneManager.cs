/*
 * Shows either the home or the transfer panel, picked by the static sceneType when the scene
 * starts. It also handles the back and gold buttons, ignoring clicks while the tutorial flag is
 * set. Closing the gold popup can lead to a notice whose confirmation opens an offerwall.
 */
using UnityEngine;

public class HomeSceneManager : EventManager{
	
	public static int sceneType = 0;

	public static bool clickItem = false;

	public GameObject home;
	public GameObject transfer;


	private void Start(){
		panelChange(sceneType);
	}

	public void panelChange(int type){
		if(type == 0){
			home.SetActive(true);
			transfer.SetActive(false);
		}else if(type == 1){
			home.SetActive(false);
			transfer.SetActive(true);
		}
	}

	public override void OnClick (GameObject gui)
	{
		if (HomeScript.tutorialFlag) {
			return;
		}
		if(gui.name.Equals("btn_back")){
			BCSceneManager.Instance.SetBackKeyAction ();
		}
		if(gui.name.Equals("btn_gold")){
			iGoSingleTone<Popup>.Instance.OpenPopUP ("buyGold", null, buyGoldCallback, null, false);
		}
	}

	void buyGoldCallback(bool bOK, object caller){
		// A set clickItem skips the offerwall notice for one popup close and is then cleared.
		if (clickItem) {
			clickItem = false;
			return;
		}
		if (Day7ADLib.Instance.isUseDay7Ad ()) {
			string message = Localization.Get("text_201", true);
			iGoSingleTone<Popup>.Instance.OpenPopUP ("notice", message, GoOpenOfferwall, null, true);
		}
	}

	void GoOpenOfferwall(bool bOK, object caller){
		if (bOK) {
			Day7OfferwallAds.Instance.ShowOfferwall2 ();	
		}
	}
}
