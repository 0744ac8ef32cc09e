/*
 * Receives tween and animation callbacks for the talk scene's intro. The heart helpers reset or
 * hide the heart, and animationEnd picks its reaction by object name. For the self illustration,
 * the static Talk_Event.illust_ani decides between showing the title button and restoring the talk
 * UI before loading.
 */
using UnityEngine;

public class Talk_Heart : MonoBehaviour {
	
	public Talk_Event talkEvent;

	public GameObject heart;
	public GameObject talkBase;
	public GameObject talkBtnGroup;
	public GameObject illustTitleBtn;

	public bool BG_ani = true;

	public void resetTweenPosition(){
		heart.GetComponent<TweenPosition>().ResetToBeginning();
	}
	
	public void resetTweenAlpha(){
		heart.GetComponent<TweenAlpha>().ResetToBeginning();
	}
	
	public void heartTweenEnd(){
		heart.SetActive(false);
	}
	
	public void animationEnd(GameObject _gameObject){
		if("black".Equals(_gameObject.name)){
			Debug.LogError("BG_ani : " + BG_ani);
			// The first time the black object finishes, BG_ani starts one more alpha tween; the
			// next finish hides the object and starts the talk load.
			if(BG_ani){
				BG_ani = false;
				ClassSingleton<TweenScript>.Instance.setTweenAlpha(_gameObject, 0.1f, 1f, 1f, 0f);
			}else{
				_gameObject.SetActive(false);
				StartCoroutine(talkEvent.StartLoad());
			}
		}else if("self_illust".Equals(_gameObject.name)){
			if(Talk_Event.illust_ani){
				Talk_Event.illust_ani = false;
				talkBase.SetActive(false);
				talkBtnGroup.SetActive(false);
				illustTitleBtn.SetActive(true);
			}else{
				talkBase.SetActive(true);
				talkBtnGroup.SetActive(true);
				illustTitleBtn.SetActive(false);
				StartCoroutine(talkEvent.StartLoad());
			}
		}
	}
}
