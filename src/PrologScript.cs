/*
 * Handles prologue buttons by name: back and gold only log, while skip sets the name sprite's
 * scale to 1 and next sets it to 2.
 */
using UnityEngine;

public class PrologScript : MonoBehaviour {

	public GameObject name_Sprit1;
	public UISprite sprite_name;

	void Start () {
	}

	public void click_button(UIButton uiBtn){	

		if ( uiBtn.name == "btn_back" ) {

			Debug.Log ( "1" );

		} else if ( uiBtn.name == "btn_gold" ) {

			Debug.Log ( "2" );

		} else if ( uiBtn.name == "btn_skip" ) {

			Debug.Log ( "3" );
			sprite_name.transform.localScale = new Vector3( 1.00f, 1.00f );

		} else if ( uiBtn.name == "btn_next" ) {
			Debug.Log ( "4" );

			sprite_name.transform.localScale = new Vector3( 2.00f, 2.00f );
		}
	}

	public void click_btn(){
	}

}
