using UnityEngine;
using System.Collections;

/// <summary>
/// Draws the male lead from face, hair and clothes sprites.
/// </summary>
public class characterMenScript : MonoBehaviour {

	public UISprite face;
	public UISprite hair;
	public UISprite clothes;

	/// <summary>
	/// A null or empty faceName gives the default face. Hair and clothes follow the worn items
	/// (MEN_ITEM_ON_1 and _0); clothes -1 means the default clothes.
	/// </summary>
	public void characterSetting(string faceName, bool bikini = false){
		face.spriteName = string.IsNullOrEmpty(faceName) ? ImgDatas.CHARACTER_MEN_FACE[0] : faceName;
		wear(1, Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_1"));
		if(bikini){
			clothes.spriteName = "bikini";
		}else{
			wear(0, Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_0"));
		}
	}

	/// <summary>
	/// Puts on clothes (type 0) or hair (type 1), worn or just bought (mode 1 or 0). A purchase's
	/// change plays for a second, then clicks are let through again (HomeScript blocks them with
	/// CHANGE_CLICK_OFF meanwhile).
	/// </summary>
	public void characterStyleChange(int itemType, int itemIndex, int mode){
		wear(itemType, itemIndex);
		if(mode == 0){
			StartCoroutine(changeEnd());
		}
	}

	IEnumerator changeEnd(){
		yield return new WaitForSeconds(1f);
		PlayerPrefs.DeleteKey(Prefs.CHANGE_CLICK_OFF);
	}

	// An index outside the table gives the default clothes or the first hair.
	void wear(int itemType, int itemIndex){
		if(itemType == 0){
			clothes.spriteName = itemIndex >= 0 && itemIndex < ImgDatas.CHARACTER_MEN_CLOTHES.Length ? ImgDatas.CHARACTER_MEN_CLOTHES[itemIndex] : "b_c_0";
		}else if(itemType == 1){
			hair.spriteName = itemIndex >= 0 && itemIndex < ImgDatas.CHARACTER_MEN_HAIR.Length ? ImgDatas.CHARACTER_MEN_HAIR[itemIndex] : ImgDatas.CHARACTER_MEN_HAIR[0];
		}
	}
}
