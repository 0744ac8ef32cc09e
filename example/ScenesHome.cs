// Scene makers, part two: the home (with the transfer panel) and the asset loader.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Each maker builds a root whose name matches its key, through Build.Scene.
	/// </summary>
	static void RegisterPartTwo()
	{
		Engine.RegisterScene("scene_home", MakeHome);
		Engine.RegisterScene("scene_load_asset", MakeLoadAsset);
		Engine.RegisterScene("scene_story", MakeStory);
		Engine.RegisterScene("scene_talk", MakeTalk);
		Engine.RegisterScene("scene_look_change", MakeLookChange);
		Engine.RegisterScene("scene_photo_album", MakeAlbum);
	}

	/// <summary>
	/// The title bar is shared: the home panel, every item row and the transfer panel all hold the
	/// same TitleView.
	/// </summary>
	static void MakeHome()
	{
		GameObject root = Build.Scene("scene_home");
		HomeSceneManager manager = root.AddComponent<HomeSceneManager>();
		GameObject cam = Build.Node(Build.Node(root, "UI Root"), "Camera");
		TitleView title = Build.Add<TitleView>(cam, "title");
		title.titleTxt = Build.Label(title.gameObject, "Label_title");
		title.goldTxt = Build.Label(title.gameObject, "Label_gold");
		// These buttons send touches to the manager's object, the scene root.
		Build.Button(title.gameObject, "btn_back", manager);
		Build.Button(title.gameObject, "btn_gold", manager);

		// Both panels start hidden: HomeSceneManager.Start shows the one HomeSceneManager.sceneType asks for,
		// and showing the home panel is what starts HomeScript (OnEnable).
		GameObject home = manager.home = Build.Node(cam, "object_home", false);
		// Item_Event and HomeScript sit on the same panel object, and HomeScript holds the
		// Item_Event.
		Item_Event items = home.AddComponent<Item_Event>();
		HomeScript h = home.AddComponent<HomeScript>();
		h.titleView = title;
		h.item_event = items;
		h.object_background = Build.Add<UI2DSprite>(home, "object_background");
		h.bgSprites = Build.Sprites("bg_image1_2", "bg_image1_3", "bg_image1_4", "bg_image1_5");
		h.black_shodow = Build.Node(home, "black_shdow", false);
		h.character_men = Men(home, "character_men");
		h.object_ment_box = Build.Node(home, "sp_ment_box", false);
		Build.Label(h.object_ment_box, "Label_ment");
		Build.Button(h.object_ment_box, "btn_tutorial_next", h, "clickedButton_Right");
		h.object_arrow = Build.Node(home, "object_arrow", false);
		// Shown from the start: the tutorial's end waits for the charm box's move (HomeScript.tutorialEnd).
		h.object_charm_box = Build.Node(home, "sp_charm_box");
		// The field keeps the slider's object, not the UISlider component.
		h.object_prograssBar = Build.Add<UISlider>(h.object_charm_box, "object_prograssBar").gameObject;
		h.label_charm_persent = Build.Label(h.object_charm_box, "label_charm_persent", "0");
		h.object_tip_box = Build.Node(home, "object_tip_box", false);
		h.object_tip_txt = Build.Label(h.object_tip_box, "object_tip_txt");
		// Both fields name one object, the item list.
		h.object_item = h.sp_bottom_item_list = Build.Node(home, "sp_bottom_item_list");
		// One row per item type (outfit, hair, special) and index; the row's box children are found by name.
		items.items = new itemScript[15];
		for (int i = 0; i < 15; i++) {
			// Integer division picks the type and the remainder picks the index: i = 7 gives
			// "item_1_2", and i = 14 gives "item_2_4".
			itemScript row = items.items[i] = Build.Add<itemScript>(h.sp_bottom_item_list, "item_" + i / 5 + "_" + i % 5);
			row.object_item = row.gameObject;
			row.titleView = title;
			// The row's lock is a UISprite created active.
			row.btn_lock = Build.Add<UISprite>(row.gameObject, "btn_lock");
		}
		h.sp_bottom_tirp_box = Build.Node(home, "sp_bottom_tirp_box", false);
		Build.Button(h.sp_bottom_tirp_box, "btn_trip_go", h, "clicked_button_trip");
		// The trip group and both of its buttons start hidden; btn_trip_go, btn_home and btn_trip
		// all call clicked_button_trip.
		h.object_trip_btn = Build.Add<UIGrid>(home, "object_trip_btn", false).gameObject;
		Build.Button(h.object_trip_btn, "btn_home", h, "clicked_button_trip", false);
		Build.Button(h.object_trip_btn, "btn_trip", h, "clicked_button_trip", false);
		// The right-hand buttons slide in one by one (HomeScript.startAnimation), so they start hidden.
		h.object_right_btn = Build.Node(home, "object_right_btn", false);
		GameObject grid = Build.Add<UIGrid>(h.object_right_btn, "Grid_right_btn").gameObject;
		foreach (string name in new string[] { "btn_katalk", "btn_play", "btn_transfer", "btn_shop", "btn_bikini" }) {
			GameObject button = Build.Button(grid, name, h, "clickedButton_Right", false);
			// The lock "<name>_lock" starts hidden, and Click redirects a touch to it only while
			// it is active.
			Build.Add<UISprite>(button, name + "_lock", false);
		}
		h.mParticle_clothes_puchase = Build.Add<ParticleSystem>(home, "particle_clothes_puchase");
		h.mParticle_clothes_change = Build.Add<ParticleSystem>(home, "particle_clothes_change");
		h.mParticle_hair_puchase = Build.Add<ParticleSystem>(home, "particle_hair_puchase");
		h.mParticle_hair_change = Build.Add<ParticleSystem>(home, "particle_hair_change");

		// The transfer panel is a sibling of the home panel under Camera, and it is hidden too.
		GameObject panel = manager.transfer = Build.Node(cam, "transfer", false);
		TransferScript transfer = panel.AddComponent<TransferScript>();
		transfer.titleView = title;
		transfer.homeSceneManager = manager;
		transfer.sp_transfer_bg = Build.Add<UI2DSprite>(panel, "sp_transfer_bg");
		transfer.sp_transfer_box = Build.Node(panel, "sp_transfer_box");
		for (int i = 1; i <= 5; i++) {
			// All five buttons call onClicked_button, with the button object passed as the
			// argument when the method takes one.
			Build.Button(transfer.sp_transfer_box, "btn_transfer_" + i, transfer, "onClicked_button");
		}
	}

	static void MakeLoadAsset()
	{
		GameObject root = Build.Scene("scene_load_asset");
		Load_Asset load = root.AddComponent<Load_Asset>();
		// Sprite names are fixed from the language at the moment the scene is made; a later
		// language change leaves them as they are.
		string language = Localization.language;
		load.bagkgrounds = Build.Sprites("resource_download1_" + language, "resource_download2_" + language, "resource_download3_" + language);
		load.mObj1Img = Build.Sprites("bg_loading1_" + language);
		load.mObj2Img = Build.Sprites("bg_loading2_" + language);
		load.imgBg = Build.Add<UI2DSprite>(root, "imgBg", false).gameObject;
		load.progressBarObj = Build.Add<UISlider>(root, "progressBar").gameObject;
		load.title = Build.Label(root, "title");
		load.blackBg = Build.Node(root, "blackBg", false);
		load.blackBgObj = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// Three hidden panels, named blackBgObj1 to blackBgObj3 while indexed 0 to 2.
			load.blackBgObj[i] = Build.Add<UI2DSprite>(load.blackBg, "blackBgObj" + (i + 1), false).gameObject;
		}
		// The third panel gets a hidden child named after the current language.
		Build.Node(load.blackBgObj[2], language, false);
	}

	/// <summary>
	/// The male lead drawn from face, hair and clothes sprites.
	/// </summary>
	static GameObject Men(GameObject parent, string name, bool active = true)
	{
		// The home and story scenes both use this figure; its face, hair and clothes are separate
		// child sprites.
		characterMenScript men = Build.Add<characterMenScript>(parent, name, active);
		men.face = Build.Add<UISprite>(men.gameObject, "face");
		men.hair = Build.Add<UISprite>(men.gameObject, "hair");
		men.clothes = Build.Add<UISprite>(men.gameObject, "clothes");
		return men.gameObject;
	}
}
