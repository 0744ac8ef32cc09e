/*
 * Runs the permission screen: OpenPopup shows an agreement popup, and confirming closes it, makes
 * the Android permission request, then after half a second replaces the scene with the intro.
 */
using UnityEngine;
using System.Collections;

public class PremissionScript : EventManager {
	
	void OnEnable(){

	}
	
	public void OpenPopup()
	{
		iGoSingleTone<Popup>.Instance.OpenPopUP("agreement", null, AgreementCallBack);
	}
	
	public void AgreementCallBack(bool bOK, object caller)
	 {
		 if (bOK) {
			 NextScene ();
		 }
	 }
	
	public void NextScene() {
		iGoSingleTone<Popup>.Instance.ClosPopUP ( false );
		StartCoroutine ( DelayNextScene() );
	}

	IEnumerator DelayNextScene() {
		Day7AdPlugin.AndroidInterface.requestPermission();
		yield return new WaitForSeconds ( 0.5f );
		BCSceneManager.Instance.Action ( BCSceneManager.ACTION.ACTION_REPLACE, "scene_intro" );
	}
	
}
