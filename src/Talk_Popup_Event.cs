/*
 * Talk popup with one entry per character. On enable, only the stored current character is shown
 * unlocked, with its profile sprite, name and a randomly chosen message; every other entry gets a
 * lock sprite, "???" as its name and "..." as its text. Tapping a locked entry's shadow shows the
 * error message, and tapping that message hides it again. Tapping an item sets a flag and closes
 * the popup, and OnDisable then pushes the asset load scene.
 */
using UnityEngine;

public class Talk_Popup_Event : EventManager {

	public GameObject[] talkList;

	public GameObject errorMessage;

	private bool clickFlag = false;

	void OnEnable(){
		bindData();
	}

	void OnDisable(){
		// The error message is hidden on every close, so it never reappears when the popup opens
		// again.
		errorMessage.SetActive(false);
		if(clickFlag){
			clickFlag = false;
			// The static flag is set before the push, so it already holds 2 when the load scene is
			// created.
			Load_Asset.sceneFlagNo = 2;
			BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_PUSH, "scene_load_asset");
		}
	}

	public override void OnClick (GameObject gui)
	{
		if(gui.name.Equals("error_message")){
			errorMessage.SetActive(false);
			return;
		}
		if(gui.name.Equals("shdow")){
			errorMessage.SetActive(true);
			return;
		}
		// Matches any name containing "item". The scene push waits for OnDisable, after the popup
		// has closed.
		if(gui.name.IndexOf("item") >= 0){
			clickFlag = true;
			iGoSingleTone<Popup>.Instance.ClosPopUP (false);
			return;
		}
		if(gui.name.Equals("close")){
			iGoSingleTone<Popup>.Instance.ClosPopUP (false);
			return;
		}
	}

	void bindData(){
		int playGirlNo = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);
		for(int i=0; i<talkList.Length; i++){
			if(i == playGirlNo){
				openObject(i, false);
			}else{
				openObject(i, true);
			}
		}
	}

	void openObject(int girlNo, bool lockFlag){
		string message = string.Empty;
		// Column index into the message table for the unlocked entry; with an exclusive upper
		// bound it is 0, 1 or 2.
		int talkType = Main.random.Next(0,3);
		if(lockFlag){
			talkList[girlNo].transform.Find("profile").GetComponent<UISprite>().spriteName = "profile_all_1_lock";
			talkList[girlNo].transform.Find("profile").Find("lock").gameObject.SetActive(true);
			talkList[girlNo].transform.Find("name").GetComponent<UILabel>().text = "???";
			talkList[girlNo].transform.Find("shdow").gameObject.SetActive(true);
			talkList[girlNo].transform.Find("balloon").Find("txt").GetComponent<UILabel>().text = "...";
		}else{
			// Sprite names are one-based: character 0 uses profile_all_1.
			talkList[girlNo].transform.Find("profile").GetComponent<UISprite>().spriteName = "profile_all_" + (girlNo+1);
			talkList[girlNo].transform.Find("profile").Find("lock").gameObject.SetActive(false);
			talkList[girlNo].transform.Find("name").GetComponent<UILabel>().text = ClassSingleton<StringDatas>.Instance.GIRL_CHARACTER_NAME[girlNo];

			message = ClassSingleton<StringDatas>.Instance.TALK_STATE_MESSAGE_POSSIBLE[girlNo,talkType];
			talkList[girlNo].transform.Find("shdow").gameObject.SetActive(false);
			talkList[girlNo].transform.Find("balloon").Find("txt").GetComponent<UILabel>().text = message;
		}
	}
}
