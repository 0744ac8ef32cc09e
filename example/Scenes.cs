// The scene makers: the registry of every scene and the boot scene (Unity's first scene: Main, the SDK
// objects it reaches, the scene manager, and Popup with its 18 popups).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Each key must equal the name its maker gives Build.Scene, because the scene manager finds
	/// the root by name; the other scenes are added by RegisterPartTwo.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("scene_logo", Logo);
		Engine.RegisterScene("scene_permission", Permission);
		Engine.RegisterScene("scene_intro", Intro);
		Engine.RegisterScene("scene_intro_main", IntroMain);
		RegisterPartTwo();
	}

	/// <summary>
	/// Builds the objects that live before any scene: the scene manager, Main and Popup with every
	/// popup. inapp is created here because the gold shop buttons at the end capture it.
	/// </summary>
	public static void Boot()
	{
		Build.Add<BCSceneManager>(null, "BCSceneManager");
		Build.Add<Day7SDK.CouponID>(null, "CouponID").packageName = "com.example.game";
		Day7InappManager inapp = Build.Add<Day7InappManager>(null, "Day7InappManager");
		Main main = Build.Add<Main>(null, "Main");
		main.gObjBlack = Build.Node(main.gameObject, "black", false);
		main.twitterShareImgs = Build.Sprites("twitter_TW", "twitter_JP");
		Popup p = main.popup = Build.Add<Popup>(null, "Popup");

		// Each popup: inactive, a BCLayer (the back key closes it), bg, boxGroup, and the named buttons sent to Popup.
		GameObject Pop(string name, string title, params string[] buttons)
		{
			// Each popup starts inactive under the Popup object, so a command can reach it only
			// once something switches it on.
			GameObject go = Build.Node(p.gameObject, name, false);
			go.AddComponent<BCLayer>();
			// Child order matters here: bg becomes child 0 and boxGroup child 1, the index Box
			// reads.
			Build.Add<TweenColor>(go, "bg");
			GameObject box = Build.Node(go, "boxGroup");
			box.AddComponent<TweenScale>();
			if (title != null) {
				Build.Label(box, "title", title);
			}
			foreach (string b in buttons) {
				// The same button names ("yes", "close") repeat across popups, so a click needs a
				// longer path, such as "buyItem/boxGroup/yes", to reach a particular popup.
				Build.Button(box, b, p);
			}
			return go;
		}
		// Only valid for popups made by Pop, where boxGroup is child 1.
		GameObject Box(GameObject pop) { return pop.transform.GetChild(1).gameObject; }

		p.attend = Pop("attend", "Daily attendance: 1000 gold", "yes");
		p.buyItem = Pop("buyItem", "Buy this item?", "yes", "close");
		// With a null title the box holds only the buttons.
		p.answer = Pop("answer", null, "yes", "close");
		p.date = Pop("date", null, "yes", "close");
		p.preview = Pop("preview", null, "yes", "close");
		p.review = Pop("review", "Please leave a review", "yes", "close");
		p.reservesionReward = Pop("reservesionReward", "Pre-registration reward: a special item and 4000 gold", "yes");

		// The notice gets no buttons from Pop: "one" holds a single yes and "two" a yes and a
		// close, so "one/yes" and "two/yes" tell them apart.
		GameObject n = p.notice = Pop("notice", null);
		Build.Label(Box(n), "comment");
		GameObject btns = Build.Node(Box(n), "btnGroup");
		Build.Button(Build.Node(btns, "one"), "yes", p);
		GameObject two = Build.Node(btns, "two");
		Build.Button(two, "yes", p);
		Build.Button(two, "close", p);

		GameObject g = p.goldEvent = Pop("goldEvent", "Free gold", "close");
		GoldEvent_Event ge = main.goldEventScript = g.AddComponent<GoldEvent_Event>();
		GameObject grid = Build.Node(Box(g), "grid");
		grid.AddComponent<UIGrid>();
		GameObject[] items = new GameObject[4];
		string[] names = { "item2", "item4", "item6", "item7" };
		string[] texts = { "Facebook: 1000 gold", "Twitter share: 1000 gold", "YouTube: 1000 gold", "Instagram: 1000 gold" };
		for (int i = 0; i < 4; i++) {
			items[i] = Build.Node(grid, names[i]);
			Build.Label(items[i], "txt", texts[i]);
			Build.Button(items[i], "give_btn", ge);
		}
		// Items 0, 2 and 3 become the event buttons; item 1, the share item, is kept on its own
		// below.
		ge.mEventBtns = new GameObject[] { items[0], items[2], items[3] };
		// Child 1 is give_btn because txt was added first. Its lock starts hidden, so Click sends
		// the touch to the button itself.
		ge.twitterShare = items[1].transform.GetChild(1).gameObject;
		Build.Node(ge.twitterShare, "lock", false);
		ge.freeGroup = Build.Node(Box(g), "freeGroup");
		Build.Button(ge.freeGroup, "free1", ge);
		// The handler is reached through EventDelegate by method name, with the button passed as
		// the first argument when GoProvision takes one.
		Build.Button(Box(g), "provision", ge, "GoProvision");

		GameObject s = p.sound = Pop("sound", "Sound", "yes");
		SoundOption so = s.AddComponent<SoundOption>();
		so.mBgmSlider = Build.Add<UISlider>(Box(s), "bgm");
		so.mEffectSlider = Build.Add<UISlider>(Box(s), "effect");
		// Each change reads the slider's current value and hands it to the matching SoundOption
		// method.
		EventDelegate.Add(so.mBgmSlider.onChange, new EventDelegate(() => so.bgmVolume(so.mBgmSlider.value)));
		EventDelegate.Add(so.mEffectSlider.onChange, new EventDelegate(() => so.effectVolume(so.mEffectSlider.value)));

		GameObject t = p.transfer = Pop("transfer", "Transfer", "close");
		Popup_Transfer_Event te = t.AddComponent<Popup_Transfer_Event>();
		// Both arrays are indexed by girl 0 to 4; each continue button starts hidden.
		te.transfers = new GameObject[5];
		te.continueBtns = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			GameObject girl = Build.Node(Box(t), "girl_" + i);
			te.transfers[i] = Build.Button(girl, "transfer_" + i, te);
			te.continueBtns[i] = Build.Button(girl, "continue", te, false);
		}

		GameObject ic = p.interimCheck = Pop("interimCheck", "Items", "close");
		Popup_InterimCheck_Event ie = ic.AddComponent<Popup_InterimCheck_Event>();
		ie.items = new GameObject[4];
		ie.mItemBgs = new UI2DSprite[4];
		for (int i = 0; i < 4; i++) {
			ie.items[i] = Build.Node(Box(ic), "item_" + (i + 1));
			ie.mItemBgs[i] = Build.Add<UI2DSprite>(ie.items[i], "bg");
			// Each item has two kinds, each with a buy button and a hidden lock beside it inside
			// the same btn object.
			for (int k = 1; k <= 2; k++) {
				GameObject btn = Build.Node(Build.Node(ie.items[i], "type_" + k), "btn");
				Build.Button(btn, "buy_item_" + k, ie);
				Build.Node(btn, "lock", false);
			}
		}
		// Each item gets two sprites, listed in the same suffix order as Main's share images.
		ie.mItem1Bgs = Build.Sprites("popup_p4_1_TW", "popup_p4_1_JP");
		ie.mItem2Bgs = Build.Sprites("popup_p4_2_TW", "popup_p4_2_JP");
		ie.mItem3Bgs = Build.Sprites("popup_p4_3_TW", "popup_p4_3_JP");
		ie.mItem4Bgs = Build.Sprites("popup_p4_4_TW", "popup_p4_4_JP");

		GameObject bk = p.bikini = Pop("bikini", "Swimsuits", "close");
		Popup_Bikini_Event be = bk.AddComponent<Popup_Bikini_Event>();
		be.items = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			be.items[i] = Build.Node(Box(bk), "item_" + i);
			GameObject btn = Build.Node(be.items[i], "btn");
			// Buy starts visible while equip and release start hidden; the story button's lock is
			// created active, so Click passes its touch to the lock.
			Build.Button(btn, "buy_" + i, be);
			Build.Button(btn, "equip_" + i, be, false);
			Build.Button(btn, "release_" + i, be, false);
			Build.Node(Build.Button(be.items[i], "btn_story_" + i, be), "lock");
		}

		GameObject ky = p.kakaoYellow = Pop("kakaoYellow", "Add our channel: 1000 gold", "close");
		KakaoYellow_Event ke = ky.AddComponent<KakaoYellow_Event>();
		// The field holds the hidden lock under yes, not the button.
		ke.gObjBlck = Build.Node(Build.Button(Box(ky), "yes", ke), "lock", false);

		GameObject c = p.coupon = Pop("coupon", "Enter a coupon code", "close");
		CouponEvent ce = c.AddComponent<CouponEvent>();
		// Commands.Type writes into whichever UIInput it finds, which reaches this field when the
		// coupon popup is the one open.
		ce.mInputText = Build.Add<UIInput>(Box(c), "input");
		Build.Button(Box(c), "coupon_yes", ce);

		GameObject tk = p.talk = Pop("talk", "Talk", "close");
		Talk_Popup_Event tke = tk.AddComponent<Talk_Popup_Event>();
		tke.talkList = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			GameObject e = tke.talkList[i] = Build.Node(Box(tk), "talk_" + i);
			Build.Node(Build.Add<UISprite>(e, "profile").gameObject, "lock", false);
			Build.Label(e, "name");
			Build.Button(e, "shdow", tke, false);
			Build.Label(Build.Node(e, "balloon"), "txt");
			Build.Button(e, "item", tke);
		}
		tke.errorMessage = Build.Button(Box(tk), "error_message", tke, false);

		GameObject a = p.agreement = Pop("agreement", "Terms of service and privacy policy: agree?", "yes");
		Build.Button(Box(a), "privacy", a.AddComponent<AgreementPopUp>(), "GoPrivacy");

		GameObject bg = p.buyGold = Pop("buyGold", "Gold shop", "close");
		// foreach gives each lambda its own id, so gold_30000 buys gold_30000 and not the last id
		// in the list.
		foreach (string id in new string[] { "gold_10000", "gold_30000", "gold_50000" }) {
			Build.Button(Box(bg), id, () => inapp.InappPurchase(id));
		}
		Build.Button(Box(bg), "video", () => Day7VideoAdManager.Instance.ShowVideoAd());
	}
}
