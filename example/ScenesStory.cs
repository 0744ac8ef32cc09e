// Scene makers, part two: the story (date stage and story player), the chat, the look shop and the album.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The date stage and the story player are handed the same background, labels and character
	/// objects.
	/// </summary>
	static void MakeStory()
	{
		GameObject root = Build.Scene("scene_story");
		Story_Date_Manager manager = root.AddComponent<Story_Date_Manager>();
		manager.playBg = Build.Add<UI2DSprite>(root, "object_bg");
		// One Sprite object is given to both scripts below.
		Sprite background = new Sprite("bg_basic");
		GameObject title = Build.Node(root, "title");
		UILabel titleTxt = Build.Label(title, "Label_title"), goldTxt = Build.Label(title, "Label_gold");
		GameObject spCharacter = Build.Node(root, "sp_character");
		GameObject men = Men(spCharacter, "character_men");
		// Story_Date_Manager.Start shows one of the two: the date stage or the story player.
		GameObject stage = Build.Node(root, "date_stage", false), play = Build.Node(root, "game_play", false);
		// The stage is index 0 and the play object is index 1.
		manager.objects = new GameObject[] { stage, play };

		game_play_script p = play.AddComponent<game_play_script>();
		p.object_bg = manager.playBg.gameObject;
		p.background = background;
		p.titleTxt = titleTxt;
		p.goldTxt = goldTxt;
		p.sp_character = spCharacter;
		p.character_men = men;
		p.object_character = Build.Node(play, "object_character");
		// The left slot holds all five girls hidden, while the right and centre slots start
		// hidden.
		Girls(Build.Node(p.object_character, "sp_character_left"));
		Men(Build.Node(p.object_character, "sp_character_right", false), "prefab_character_men");
		Build.Add<UISprite>(p.object_character, "sp_character_center", false);
		p.shadow_men = Build.Add<UIAtlas>(play, "shadow_men");
		p.shadow_women = Build.Add<UIAtlas>(play, "shadow_women");
		p.talkBox = Build.Node(play, "talkBox");
		p.label_name = Build.Label(p.talkBox, "label_name");
		p.label_mes = Build.Label(p.talkBox, "label_mes");
		p.btn_next = Build.Button(p.talkBox, "btn_next", p, "clicked_button").GetComponent<UIButton>();
		p.btn_skip = Build.Button(p.talkBox, "btn_skip", p, "clicked_button", false).GetComponent<UIButton>();
		// Four more buttons share the clicked_button handler with next, skip and bikini.
		foreach (string name in new string[] { "btn_back", "btn_date_skip", "btn_geeting", "btn_gold" }) {
			Build.Button(play, name, p, "clicked_button");
		}
		p.btn_bikini = Build.Button(play, "btn_bikini", p, "clicked_button");
		p.object_choice_box = Build.Node(play, "sp_choice_box", false);
		p.btn_choice_1 = Build.Button(p.object_choice_box, "btn_choice_1", p, "clicked_choice").GetComponent<UISprite>();
		p.btn_choice_2 = Build.Button(p.object_choice_box, "btn_choice_2", p, "clicked_choice").GetComponent<UISprite>();
		p.object_profile_box = Build.Node(play, "sp_profile_box", false);
		Build.Button(p.object_profile_box, "btn_x", p, "clicked_button");
		p.object_bg_black = Build.Node(play, "object_bg_black", false);
		p.heart = Build.Node(play, "heart", false);
		Build.Add<UISprite>(p.heart, "Sprite");
		p.talkBoxSmall = Build.Node(play, "talkBoxSmall", false);
		Build.Add<UISprite>(p.talkBoxSmall, "profile");
		Build.Label(p.talkBoxSmall, "Label_mes");
		// The toast's second child is its text.
		p.voiceToast = Build.Node(play, "voiceToast", false);
		// bg goes first so that Label_voice is child 1.
		Build.Node(p.voiceToast, "bg");
		Build.Label(p.voiceToast, "Label_voice");
		// One touch object per girl, in girl order; in skinship mode "skinship_ex/btn_next" goes on.
		p.skinshipObject = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// The names are one-based while the array is zero-based: girl 0 uses skinship1. Both
			// touch buttons start hidden.
			p.skinshipObject[i] = Build.Node(play, "skinship" + (i + 1), false);
			Build.Button(p.skinshipObject[i], "touch1", p, "skinshipTouch", false);
			Build.Button(p.skinshipObject[i], "touch2", p, "skinshipTouch", false);
		}
		p.skinshipEx = Build.Node(play, "skinship_ex", false);
		// Its btn_next is active but its parent starts hidden; "skinship_ex/btn_next" tells it
		// apart from the talk box's btn_next.
		Build.Button(p.skinshipEx, "btn_next", p, "skinshipClicked_button");

		// The page carries its own UI2DSprite and Illust_Event; the event is given the play object
		// and the toast.
		GameObject page = p.object_illust = Build.Node(play, "sp_illust_page", false);
		page.AddComponent<UI2DSprite>();
		Illust_Event illust = page.AddComponent<Illust_Event>();
		illust.object_illust = page;
		illust.playScript = play;
		illust.voiceToast = p.voiceToast;
		// Five hidden touch groups, each holding a head button and a hand button that send touches
		// to the illust object.
		for (int i = 1; i <= 5; i++) {
			GameObject touch = Build.Node(page, "touch" + i, false);
			Build.Button(touch, "head", illust);
			Build.Button(touch, "hand", illust);
		}
		p.illustTitleBtn = Build.Node(page, "illust_title", false);
		Build.Button(p.illustTitleBtn, "illust_end", p, "clicked_button");
		Build.Button(p.illustTitleBtn, "illust_save", illust);

		// The stage is wired to the play side's objects: object_bg, the shared sprite, the labels,
		// the character and the talk box's btn_next.
		dateStageScript d = stage.AddComponent<dateStageScript>();
		d.object_bg = p.object_bg;
		d.background = background;
		d.titleTxt = titleTxt;
		d.goldTxt = goldTxt;
		d.sp_character = spCharacter;
		d.character_men = men;
		d.playScript = play;
		d.btn_next = p.btn_next.gameObject;
		d.btn_bikini = p.btn_bikini;
		d.Label_mes = Build.Label(stage, "Label_mes");
		d.sp_tip_box = Build.Node(stage, "sp_tip_box");
		d.btn_shop = Build.Button(stage, "btn_shop", d, "onClicked_shop");
		d.sp_date_box = Build.Node(stage, "sp_date_box");
		for (int i = 1; i <= 5; i++) {
			// Each date button and its hidden lock call the same onClicked_stage; once the lock is
			// active, Click sends the touch to the lock.
			GameObject date = Build.Button(d.sp_date_box, "btn_date_" + i, d, "onClicked_stage");
			Build.Button(date, "lock", d, "onClicked_stage", false);
			Build.Node(date, "special", false);
		}
		// Label has no active flag, so the hearts are made visible and hidden just after.
		d.hearts = new GameObject[] { Build.Label(stage, "heart5", "+5").gameObject, Build.Label(stage, "heart10", "+10").gameObject };
		d.hearts[0].SetActive(false);
		d.hearts[1].SetActive(false);
	}

	static void MakeTalk()
	{
		GameObject root = Build.Scene("scene_talk");
		// Talk_Event and Talk_Heart share the root and each holds the other.
		Talk_Event talk = root.AddComponent<Talk_Event>();
		Talk_Heart heart = talk.talkHeart = root.AddComponent<Talk_Heart>();
		heart.talkEvent = talk;
		talk.object_bg = Build.Add<UI2DSprite>(root, "object_bg");
		talk.goldTxt = Build.Label(root, "Label_gold");
		Build.Button(root, "btn_gold", talk);
		heart.talkBase = Build.Node(root, "talkBase");
		talk.label_name = Build.Label(heart.talkBase, "label_name");
		talk.label_mes = Build.Label(heart.talkBase, "label_mes");
		heart.talkBtnGroup = Build.Node(root, "talkBtnGroup");
		talk.btn_next = Build.Button(heart.talkBtnGroup, "btn_next", talk);
		talk.btn_select = new GameObject[3];
		talk.label_select = new UILabel[3];
		for (int i = 0; i < 3; i++) {
			// Index i holds the button select(i+1) and its Label_select; all three start hidden.
			talk.btn_select[i] = Build.Button(heart.talkBtnGroup, "select" + (i + 1), talk, false);
			talk.label_select[i] = Build.Label(talk.btn_select[i], "Label_select");
		}
		// The heart hides itself when its fade ends.
		heart.heart = Build.Node(root, "heart", false);
		// When the alpha tween finishes, it calls heartTweenEnd on Talk_Heart by name.
		EventDelegate.Add(heart.heart.AddComponent<TweenAlpha>().onFinished, new EventDelegate(heart, "heartTweenEnd"));
		heart.heart.AddComponent<TweenPosition>();
		talk.black = Build.Node(root, "black", false);
		talk.self_illust = Build.Add<UI2DSprite>(root, "self_illust", false).gameObject;
		heart.illustTitleBtn = Build.Node(root, "illust_title", false);
		Build.Button(heart.illustTitleBtn, "illust_end", talk);
	}

	static void MakeLookChange()
	{
		GameObject root = Build.Scene("scene_look_change");
		LookChange_Event look = root.AddComponent<LookChange_Event>();
		look.goldTxt = Build.Label(root, "Label_gold");
		// The shop keeps the array from Girls, with girls indexed 0 to 4.
		look.girls = Girls(Build.Node(root, "girl_view"));
		look.btn_buy = Build.Button(root, "btn_buy", look);
		look.btn_toggle = Build.Button(root, "btn_toggle", look);
		Build.Button(root, "btn_back", look);
		Build.Button(root, "btn_gold", look);
	}

	// No script of the first commit runs the album screen: only its way back.
	static void MakeAlbum()
	{
		GameObject root = Build.Scene("scene_photo_album");
		// BCSceneManager.Instance is read when the scene is made, so the manager built by Boot
		// must already be running.
		Build.Button(root, "btn_back", BCSceneManager.Instance, "SetBackKeyAction");
	}

	/// <summary>
	/// The five heroine portraits, hidden until one is set.
	/// </summary>
	static GirlCharacterScript[] Girls(GameObject parent)
	{
		// Array order fixes each girl's index, from 0 (yumi) to 4 (sujeong); all five start
		// hidden.
		GirlCharacterScript[] girls = {
			Build.Add<Yumi_script>(parent, "yumi_character", false), Build.Add<Daeun_script>(parent, "daeun_character", false),
			Build.Add<Danbi_script>(parent, "danbi_character", false), Build.Add<Huiyeon_script>(parent, "huiyeon_character", false),
			Build.Add<sujeong_script>(parent, "sujeong_character", false)
		};
		foreach (GirlCharacterScript girl in girls) {
			// body is added before face, so it becomes child 0 and face child 1.
			girl.body = Build.Add<UISprite>(girl.gameObject, "body");
			girl.face = Build.Add<UISprite>(girl.gameObject, "face");
		}
		return girls;
	}
}
