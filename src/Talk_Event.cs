using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The talk day's chat: one row per tap of btn_next. A choice adds its points and keeps only the
/// rows whose tag is 0 or the choice's tag. At the end, enough points show the girl's self
/// illustration; either way Talk_Heart starts StartLoad once the fades end.
/// </summary>
public class Talk_Event : EventManager {

	// True while the chat runs; BCSceneManager refuses the back key then.
	public bool talkEventFlag = false;
	// True while the self illustration fades in (Talk_Heart clears it).
	public static bool illust_ani = false;

	public Talk_Heart talkHeart;
	public UILabel goldTxt;
	public UI2DSprite object_bg;
	public UILabel label_name;
	public UILabel label_mes;
	public GameObject btn_next;
	public GameObject[] btn_select;
	public UILabel[] label_select;
	public GameObject black;
	public GameObject self_illust;

	private List<TalkData> list_talk;
	private TalkData talk_data;
	private int index = -1;
	private int girlNo;
	private int choiceTag = 0;
	private int earnedPoint = 0;
	private bool choiceOn = false;
	private bool endFlag = false;
	private Vector3 heartPos;

	void Start(){
		girlNo = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);
		viewGoldUI();
		list_talk = ClassSingleton<DataPaser>.Instance.getTalkData(girlNo + 1, Prefs.getPrefsInt(Prefs.PLAY_DAY), false);
		talkEventFlag = true;
		illust_ani = false;
		black.SetActive(false);
		self_illust.SetActive(false);
		talkHeart.illustTitleBtn.SetActive(false);
		heartPos = talkHeart.heart.transform.localPosition;
		showChoices(false);
		playNext();
	}

	public void viewGoldUI(){
		goldTxt.text = Prefs.getPrefsGold().ToString();
	}

	void playNext(){
		for(index++; index < list_talk.Count; index++){
			if(list_talk[index].tag == 0 || list_talk[index].tag == choiceTag){
				playData(list_talk[index]);
				return;
			}
		}
		talkEnd();
	}

	void playData(TalkData data){
		talk_data = data;
		if(data.background.Length != 0){
			object_bg.sprite2D = MonoSingleton<Main>.Instance.getBackgroundSprite(data.background);
		}
		if(data.bgm.Length != 0){
			MonoSingleton<Main>.Instance.playBgm(data.bgm);
		}
		label_name.text = data.name;
		label_mes.text = data.message;
		if(data.select1_message.Length != 0){
			label_select[0].text = data.select1_message;
			label_select[1].text = data.select2_message;
			label_select[2].text = data.select3_message;
			showChoices(true);
		}
	}

	void showChoices(bool on){
		choiceOn = on;
		btn_next.SetActive(!on);
		for(int i=0; i<btn_select.Length; i++){
			btn_select[i].SetActive(on && label_select[i].text.Length != 0);
		}
	}

	void choose(int no){
		int point = 0;
		if(no == 1){
			point = talk_data.select1_point;
			choiceTag = talk_data.select1_tag;
		}else if(no == 2){
			point = talk_data.select2_point;
			choiceTag = talk_data.select2_tag;
		}else{
			point = talk_data.select3_point;
			choiceTag = talk_data.select3_tag;
		}
		earnedPoint += point;
		Prefs.setPrefsInt(Prefs.CHARM_SCORE, Prefs.getPrefsInt(Prefs.CHARM_SCORE) + point);
		Prefs.setPrefsInt(Prefs.INIT_CHARM_SCORE, Prefs.getPrefsInt(Prefs.INIT_CHARM_SCORE) + point);
		if(point > 0){
			GameObject heart = talkHeart.heart;
			heart.SetActive(true);
			Vector3 endPos = new Vector3(heartPos.x, heartPos.y + 30f, 0f);
			ClassSingleton<TweenScript>.Instance.setTweenPosition(heart, 0f, 1f, heartPos, endPos);
			ClassSingleton<TweenScript>.Instance.setTweenAlpha(heart, 0f, 1.2f, 1f, 0f);
		}
		showChoices(false);
		playNext();
	}

	/// <summary>
	/// The last row's top_point, when above 0 and reached by this chat's choices, shows the self
	/// illustration; otherwise "black" fades in and out.
	/// </summary>
	void talkEnd(){
		endFlag = true;
		int topPoint = list_talk.Count > 0 ? list_talk[list_talk.Count - 1].top_point : 0;
		GameObject target = black;
		TweenAlpha _TweenAlpha;
		if(topPoint > 0 && earnedPoint >= topPoint){
			target = self_illust;
			illust_ani = true;
			self_illust.SetActive(true);
			self_illust.GetComponent<UI2DSprite>().sprite2D = MonoSingleton<Main>.Instance.getPhotoSprite("illust_self_" + (girlNo + 1));
			_TweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(self_illust, 0f, 1.5f, 0f, 1f);
		}else{
			talkHeart.BG_ani = true;
			black.SetActive(true);
			_TweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(black, 0f, 1f, 0f, 1f);
		}
		EventDelegate onTween_finished = ClassSingleton<TweenScript>.Instance.setEventDelegate(target, talkHeart, "animationEnd");
		EventDelegate.Add(_TweenAlpha.onFinished, onTween_finished);
	}

	public override void OnClick(GameObject gui){
		if(gui.name.Equals("btn_gold")){
			iGoSingleTone<Popup>.Instance.OpenPopUP("buyGold", null, null);
		}else if(gui.name.Equals("illust_end")){
			// Saves the self photo (group 1) and fades the illustration out; the tween keeps
			// Talk_Heart.animationEnd, which then starts StartLoad.
			talkHeart.illustTitleBtn.SetActive(false);
			PhotoData data = new PhotoData();
			data.groupNo = 1;
			data.girlNo = girlNo + 1;
			data.have = 1;
			ClassSingleton<DataPaser>.Instance.setPhotoData(data);
			ClassSingleton<TweenScript>.Instance.setTweenAlpha(self_illust, 0.1f, 1.5f, 1f, 0f);
		}else if(endFlag){
			return;
		}else if(gui.name.Equals("btn_next") && !choiceOn){
			playNext();
		}else if(gui.name.StartsWith("select") && choiceOn){
			choose(int.Parse(gui.name.Substring(6)));
		}
	}

	/// <summary>
	/// Ends the talk day: the next day at step 1, back home as game_play_script.storyEnd does.
	/// </summary>
	public IEnumerator StartLoad(){
		talkEventFlag = false;
		Prefs.setPrefsInt(Prefs.PLAY_DAY, Prefs.getPrefsInt(Prefs.PLAY_DAY) + 1);
		Prefs.setPrefsInt(Prefs.PLAY_STEP, 1);
		yield return null;
		if(BCSceneManager.Instance.IsContainsScene("scene_home") == true){
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POPFORNAME, "scene_home", null, 0.5f);
		}else{
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "scene_home", null, 0.5f);
		}
	}
}
