using UnityEngine;

/// <summary>
/// The home item list: one itemScript row per item type (0 outfit, 1 hair, 2 special) and index,
/// in that order.
/// </summary>
public class Item_Event : EventManager {

	public itemScript[] items;

	// setItemData renames each row's buy button, so it runs once; later binds only refresh the rows.
	private bool bound = false;

	void OnEnable(){
		bindBtnData();
	}

	public void bindBtnData(){
		int row = 0;
		for(int type=0; type<Strings.MEN_ITEM_SIZE.Length; type++){
			for(int index=0; index<Strings.MEN_ITEM_SIZE[type]; index++){
				if(bound){
					items[row].itemOnOffCheck(type, index, false);
				}else{
					items[row].setItemData(type, index);
				}
				row++;
			}
		}
		bound = true;
		// The home tutorial lets the player buy only the first outfit.
		if(!Prefs.getPrefsBoolean(Prefs.TUTORIAL_HOME)){
			items[0].itemTutorial_btnON();
		}
	}
}
