/*
 * Shows the bikini shop popup, where each entry in items is one girl's bikini that can be bought,
 * equipped, released, or opened as a special story date. State lives in per-girl preference flags,
 * GIRL_BIKINI_i for owned and GIRL_BIKINI_ON_i for equipped. checkOpenBtn reads those flags to
 * show or hide buttons, on enable and after every change. OnClick reads the girl index from the
 * clicked object's name; the story button sets the static fields of Story_Date_Manager and
 * Load_Asset before pushing the loading scene.
 */
using UnityEngine;

public class Popup_Bikini_Event : EventManager {
	/// <summary>
	/// Entry i must have children named "btn_story_i", "btn/buy_i", "btn/equip_i" and
	/// "btn/release_i".
	/// </summary>
	public GameObject[] items;

	// Use this for initialization
	void OnEnable () {
		checkOpenBtn ();
	}

	void checkOpenBtn()
	{
		for(int i=0;i<items.Length;i++)
		{
			string key = Strings.sbBuilder().AppendFormat("{0}_{1}",Prefs.GIRL_BIKINI,i).ToString();

			if(Prefs.getPrefsBoolean(key))
			{
				// When owned, the lock and buy button are hidden and exactly one of equip or
				// release shows, according to the equipped flag.
				items[i].transform.Find("btn_story_"+i).Find("lock").gameObject.SetActive(false);
				items[i].transform.Find("btn").Find("buy_"+i).gameObject.SetActive(false);
				string equippedKey = Strings.sbBuilder().AppendFormat("{0}_{1}",Prefs.GIRL_BIKINI_ON,i).ToString();
				
				if(Prefs.getPrefsBoolean(equippedKey))
				{
					items[i].transform.Find("btn").Find("equip_"+i).gameObject.SetActive(false);
					items[i].transform.Find("btn").Find("release_"+i).gameObject.SetActive(true);
				}
				else
				{
					items[i].transform.Find("btn").Find("equip_"+i).gameObject.SetActive(true);
					items[i].transform.Find("btn").Find("release_"+i).gameObject.SetActive(false);
				}
			}
			else
			{
				// When not owned, buy and lock are shown; the equip and release buttons keep
				// whatever state they already had.
				items[i].transform.Find("btn").Find("buy_"+i).gameObject.SetActive(true);
				items[i].transform.Find("btn_story_"+i).Find("lock").gameObject.SetActive(true);
			}
		}
	}

	public override void OnClick (GameObject gui)
	{
		if(gui.name.IndexOf("buy_") >= 0)
		{
			// A name like "buy_3" splits into "buy" and "3", so index 1 holds the number.
			int no = int.Parse(gui.name.Split('_')[1]);
			buyBikini(no);
		}

		if(gui.name.IndexOf("equip_") >= 0)
		{
			int no = int.Parse(gui.name.Split('_')[1]);
			bikiniEquipAndRelease(no,true);
		}
		
		if(gui.name.IndexOf("release_") >= 0)
		{
			int no = int.Parse(gui.name.Split('_')[1]);
			bikiniEquipAndRelease(no,false);
		}
		else if(gui.name.IndexOf("btn_story_") >= 0)
		{
			// "btn_story_3" splits into "btn", "story" and "3", so the number sits at index 2.
			int no = int.Parse(gui.name.Split('_')[2]);
			
			Story_Date_Manager.specialDateFlag = true;
			Story_Date_Manager.specialDateGirlNo = no;
			Story_Date_Manager.flag = 1;
			
			if(!"scene_home".Equals(BCSceneManager.Instance.CurrentScene().name))
			{
				// Tells Load_Asset to pop back to an existing story scene rather than replace the
				// current one.
				Load_Asset.prevSceneFlag = true;
			}
			
			// Story mode makes Load_Asset load the girl bundle, and specialDateFlag makes it use
			// specialDateGirlNo.
			Load_Asset.sceneFlagNo = 1;
			
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH,"scene_load_asset",null,0.5f);

			iGoSingleTone<Popup>.Instance.ClosPopUP(false);
		}
	}

	void buyBikini(int girlNo)
	{
		// Without enough gold, nothing is charged and the notice popup offers the offerwall
		// callback.
		if(Prefs.getPrefsGold() < Strings.GIRL_BIKINI_GOLD)
		{
			string message = Localization.Get("text_78");
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice",message,MonoSingleton<Main>.Instance.goldFailOpenOfferwall);
		}
		else
		{
			// Called with the negated price to take it from the balance.
			Prefs.setPrefsGold(-Strings.GIRL_BIKINI_GOLD);

			//포토 데이터에 비키니 구입
			PhotoData data = new PhotoData();
			data.groupNo = 4;
			// Shifted by one, so item 0 is recorded as girl 1 in group 4.
			data.girlNo = girlNo+1;
			data.have = 1;

			ClassSingleton<DataPaser>.Instance.setPhotoData(data);

			string retentionName = string.Empty;
			
			// Girls 0 to 4 map to their own text; any other index sends an empty name.
			switch(girlNo)
			{
			case 0:			
				retentionName = Localization.Get("text_79");
				break;
			case 1:
				retentionName = Localization.Get("text_80");
				break;
			case 2:
				retentionName = Localization.Get("text_81");
				break;
			case 3:
				retentionName = Localization.Get("text_82");
				break;
			case 4:			
				retentionName = Localization.Get("text_83");
				break;
			}

			Day7OfferwallAds.Instance.SendRetention(retentionName);

			// Refreshes the gold display in whichever of the home or game-play screens exists.
			if(MonoSingleton<HomeScript>.Instance != null)
			{
				MonoSingleton<HomeScript>.Instance.titleView.viewGoldUI();
			}
			else if(MonoSingleton<game_play_script>.Instance != null)
			{
				MonoSingleton<game_play_script>.Instance.viewGoldUI();
			}

			string key = Strings.sbBuilder().AppendFormat("{0}_{1}",Prefs.GIRL_BIKINI,girlNo).ToString();
			// The owned flag is written after the purchase steps, and then the buttons are
			// redrawn.
			Prefs.setPrefsBoolean(key,true);
			checkOpenBtn();
		}
	}

	void bikiniEquipAndRelease(int girlNo, bool equip)
	{
		string key = Strings.sbBuilder().AppendFormat("{0}_{1}",Prefs.GIRL_BIKINI_ON,girlNo).ToString();
		Prefs.setPrefsBoolean(key,equip);
		checkOpenBtn();

		if(MonoSingleton<game_play_script>.Instance != null)
			MonoSingleton<game_play_script>.Instance.characterSetting();
	}
}
