/*
 * Shows the gold stored under Prefs.PREFS_GOLD, and optionally a day title looked up by day
 * number.
 */
using UnityEngine;

public class TitleView : MonoBehaviour {
	public UILabel titleTxt;
	public UILabel goldTxt;

	public void viewGoldUI(){
		int goldCount = PlayerPrefs.GetInt(Prefs.PREFS_GOLD);
		goldTxt.text = goldCount.ToString();
	}

	public void viewGoldTitleUI(int dayNo){
		viewGoldUI();
		string titleStr = string.Empty;
		var dayList = ClassSingleton<DataInfo>.Instance.getDayDataList();
		for(int n =0; n<dayList.Count; n++){
			if(dayList[n].day_no == dayNo){
				titleStr = dayList[n].day;
				break;
			}
		}
		// A day number with no match gives an empty name, so 3 shows "Day 3()".
		titleTxt.text = "Day "+dayNo+"("+titleStr+")";
	}
}
