using UnityEngine;

/// <summary>
/// One heroine portrait (the children of sp_character_left). Each portrait has its own atlas, so
/// the body sprite is named by look and pose: "basic_0", "style_1", "bikini_2" ...
/// </summary>
public class GirlCharacterScript : MonoBehaviour {

	public UISprite body;
	public UISprite face;

	public void characterEnabled(bool on){
		gameObject.SetActive(on);
	}

	/// <summary>
	/// Shows the portrait in pose animeNo; the swimsuit wins over the new look. An empty faceName
	/// keeps the current face.
	/// </summary>
	public void characterSetting(int animeNo, string faceName, bool styleOn, bool bikini){
		gameObject.SetActive(true);
		string look = bikini ? "bikini" : (styleOn ? "style" : "basic");
		body.spriteName = look + "_" + animeNo;
		if(!string.IsNullOrEmpty(faceName)){
			face.spriteName = faceName;
		}
	}
}
