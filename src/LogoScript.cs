/*
 * Runs the splash sequence: after one second the logo appears, and three seconds later the scene
 * is replaced by the permission scene when the Android permission check fails, or by the intro
 * scene otherwise.
 */
using UnityEngine;
using System.Collections;

public class LogoScript : MonoBehaviour {

	public GameObject logoObj;

	void Start () {
		StartCoroutine ( GoMain() );
	}
	
	IEnumerator GoMain(){
	
		yield return new WaitForSeconds( 1.0f );
		
		logoObj.SetActive ( true );

		yield return new WaitForSeconds ( 3.00f );

		if ( !Day7AdPlugin.AndroidInterface.checkPermission() ) {
			BCSceneManager.Instance.Action ( BCSceneManager.ACTION.ACTION_REPLACE, "scene_permission" );
		} else {
			BCSceneManager.Instance.Action ( BCSceneManager.ACTION.ACTION_REPLACE, "scene_intro" );
		}
	}
	
}
