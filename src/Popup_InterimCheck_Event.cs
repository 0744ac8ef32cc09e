/*
 * Drives a shop popup that offers the current character two items: a type 0 item tied to that
 * character, and the next type 1 item after the highest one already owned. btnOpenCheck fills in
 * and locks the visible slot and stores mGirlNo and heirNo, which OnClick later reads to build
 * ownership keys of the form MEN_ITEM_type_number. itemBuy checks and deducts gold, marks the item
 * owned, equips it through lookEquip and rebuilds the slot. It then refreshes the home scene's
 * objects when they exist.
 */
using UnityEngine;

public class Popup_InterimCheck_Event : EventManager
{
	public GameObject[] items;
	public Item_Event itemEvent;

	public Sprite[] mItem1Bgs;
	public Sprite[] mItem2Bgs;
	public Sprite[] mItem3Bgs;
	public Sprite[] mItem4Bgs;
	public UI2DSprite[] mItemBgs;

	/// <summary>
	/// The current character number, counted from 1. Slot items[mGirlNo - 1] shows that character.
	/// </summary>
	int mGirlNo;
	/// <summary>
	/// The type 1 item number offered by the last btnOpenCheck, between 1 and 4.
	/// </summary>
	int heirNo;

	void Start()
	{
		for (int i = 0; i < mItemBgs.Length; ++i)
		{
			// Slot i gets the sprite named "popup_p4_" + (i + 1) + "_" + language from its own
			// array. The lookup covers only i from 0 to 3; any other index gets null.
			mItemBgs[i].GetComponent<UI2DSprite>().sprite2D = FindObjImg(i);
		}
	}

	void OnEnable()
	{
		// When the home scene is absent, itemEvent keeps whatever value it already had.
		if (GameObject.Find("scene_home") != null)
		{
			itemEvent = GameObject.Find("scene_home").transform.Find("UI Root").Find("Camera").Find("object_home").GetComponent<Item_Event>();
		}

        btnOpenCheck();
    }

	Sprite FindObjImg(int itemNo)
	{
		if (itemNo == 0)
		{
			for (int i = 0; i < mItem1Bgs.Length; ++i)
			{
				string name = string.Format("popup_p4_1_{0}", Localization.language);
				if (name.Equals(mItem1Bgs[i].name))
				{
					return mItem1Bgs[i];
				}
			}
		}
		else if (itemNo == 1)
		{
			for (int i = 0; i < mItem2Bgs.Length; ++i)
			{
				string name = string.Format("popup_p4_2_{0}", Localization.language);
				if (name.Equals(mItem2Bgs[i].name))
				{
					return mItem2Bgs[i];
				}
			}
		}
		else if (itemNo == 2)
		{
			for (int i = 0; i < mItem3Bgs.Length; ++i)
			{
				string name = string.Format("popup_p4_3_{0}", Localization.language);
				if (name.Equals(mItem3Bgs[i].name))
				{
					return mItem3Bgs[i];
				}
			}
		}
		else if (itemNo == 3)
		{
			for (int i = 0; i < mItem4Bgs.Length; ++i)
			{
				string name = string.Format("popup_p4_4_{0}", Localization.language);
				if (name.Equals(mItem4Bgs[i].name))
				{
					return mItem4Bgs[i];
				}
			}
		}
		return null;
	}

	void btnOpenCheck()
	{
        // Needs PLAY_CHARACTER_NUMBER to be at least 1 and at most items.Length.
        int girlNo = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);
        mGirlNo = girlNo;

        var litem = items[mGirlNo - 1];

        string sKeyGirl = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 0, mGirlNo).ToString();
        if (Prefs.getPrefsBoolean(sKeyGirl) == true)
        {
            litem.transform.Find("type_2").Find("btn").Find("buy_item_2").gameObject.SetActive(false);
            litem.transform.Find("type_2").Find("btn").Find("lock").gameObject.SetActive(true);
        }
        
        // Any heirNo below 4 is one past the highest owned item, so it is unowned by construction.
        // Only 4 needs the ownership check below.
        heirNo = checkHaveHairItem();

        var heirSprite = Strings.sbBuilder().AppendFormat("iteam_p4_boy_b{0}", heirNo).ToString();

        litem.transform.Find("type_1").Find("item_name").GetComponent<UILabel>().text = ClassSingleton<StringDatas>.Instance.MEN_ITEM_NAME[1, heirNo];
        litem.transform.Find("type_1").Find("item").GetComponent<UISprite>().spriteName = heirSprite;
        litem.transform.Find("type_1").Find("btn").Find("buy_item_1").Find("price").GetComponent<UILabel>().text = Strings.MEN_ITME_GOLD[1][heirNo].ToString();

        

        if (heirNo == 4)
        {
            string saveName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 1, heirNo).ToString();
            if (Prefs.getPrefsBoolean(saveName) == true)
            {
                litem.transform.Find("type_1").Find("btn").Find("buy_item_1").gameObject.SetActive(false);
                litem.transform.Find("type_1").Find("btn").Find("lock").gameObject.SetActive(true);
            }
        }

        // Only the current character's slot stays active.
        for (int i = 0; i < items.Length; ++i)
		{
			if (i == mGirlNo - 1)
			{
				items[i].SetActive(true);
			}
			else
			{
				items[i].SetActive(false);
			}
		}
	}

    int checkHaveHairItem()
    {
        int hair = 0;

        // Keeps the highest owned index among 0 to 4, adds one and caps the result at 4. Examples:
        // owning 0 and 2 gives 3; owning nothing gives 1; owning 4 gives 4.
        for (int i = 0; i < 5; ++i)
        {
            string strKey = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 1, i).ToString();
            if (Prefs.getPrefsBoolean(strKey))
            {
                hair = i;
            }
        }
        hair += 1;
        if (hair >= 4)
        {
            hair = 4;
        }

        return hair;
    }

    public override void OnClick(GameObject gui)
    {
        if (gui.name.Equals("buy_item_1"))
        {
            // Uses heirNo from the last btnOpenCheck, which runs in OnEnable, so the key matches
            // the item on screen.
            string saveName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 1, heirNo).ToString();
            itemBuy(1, heirNo, saveName);
        }
        else if (gui.name.Equals("buy_item_2"))
        {
            string saveName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 0, mGirlNo).ToString();
            itemBuy(0, mGirlNo, saveName);
        }
    }

    public void itemBuy(int type, int itemNo, string itemSaveName)
    {
        if (Prefs.getPrefsGold() < Strings.MEN_ITME_GOLD[type][itemNo])
        {
            string s = Localization.Get("text_78");
            // On too little gold, only the notice opens, with the offerwall as its callback.
            // Nothing is deducted.
            iGoSingleTone<Popup>.Instance.OpenPopUP("notice", s, Main.Instance.goldFailOpenOfferwall);
            return;
        }

        Main.Instance.playEffect("e_buy_item", false);
        // 가지고 있는 보석에서 아이템가격 차이만큼 빼주기
        Prefs.setPrefsGold(-Strings.MEN_ITME_GOLD[type][itemNo]);
        if (HomeScript.Instance != null)
        {
            HomeScript.Instance.titleView.viewGoldUI();
        }

        // Stored before btnOpenCheck runs, so the rebuilt slot advances heirNo to the next item or
        // locks the bought one.
        Prefs.setPrefsBoolean(itemSaveName, true);
        lookEquip(type, itemNo, true);
        btnOpenCheck();
        // Home, and with it itemEvent, may be absent.
        if (itemEvent != null)
        {
            itemEvent.bindBtnData();
        }
        Day7OfferwallAds.Instance.SendRetention(ClassSingleton<StringDatas>.Instance.MEN_ITEM_NAME[type, itemNo]);
        if (HomeScript.Instance != null)
        {
            HomeScript.Instance.setItemPurchase(type, itemNo);
        }
    }

	public void lookEquip(int type, int itemNo, bool buyFlag)
	{
		// Adds 30 charm for type 0 and 10 for type 1, then records itemNo as the equipped item
		// under MEN_ITEM_ON followed by the type. Each call adds charm again, even for an item
		// already equipped.
		int charmScore = Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE);
		if (type == 0)
		{
			Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, charmScore + 30);
		}
		else if (type == 1)
		{
			Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, charmScore + 10);
		}

		string key = Strings.sbBuilder().AppendFormat("{0}_{1}", Prefs.MEN_ITEM_ON, type).ToString();
		Prefs.setPrefsInt(key, itemNo);

		if (HomeScript.Instance != null)
		{
			HomeScript.Instance.charmSetting();
			HomeScript.Instance.setItem_Wear(type, itemNo, true);
		}
	}
}
