// The menu scenes: logo, permission, intro and the main menu.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The logo object starts hidden under the root.
	/// </summary>
	static void Logo()
	{
		GameObject root = Build.Scene("scene_logo");
		LogoScript logo = root.AddComponent<LogoScript>();
		logo.logoObj = Build.Node(root, "logo", false);
		Build.Label(logo.logoObj, "txt", "Studio logo");
	}

	static void Permission()
	{
		GameObject root = Build.Scene("scene_permission");
		PremissionScript ps = root.AddComponent<PremissionScript>();
		Build.Label(root, "comment", "The game needs storage access to save pictures.");
		// The button calls OpenPopup on PremissionScript through EventDelegate.
		Build.Button(root, "btn_ok", ps, "OpenPopup");
	}

	static void Intro()
	{
		GameObject root = Build.Scene("scene_intro");
		Intro_Notice intro = root.AddComponent<Intro_Notice>();
		intro.mIntroImgs = Build.Sprites("intro_TW", "intro_JP");
		intro.mIntroBg = Build.Add<UI2DSprite>(root, "bg");
	}

	static void IntroMain()
	{
		GameObject root = Build.Scene("scene_intro_main");
		MainScript menu = root.AddComponent<MainScript>();
		menu.mBgImgs = Build.Sprites("intro_TW", "intro_JP");
		menu.mBg = Build.Add<UI2DSprite>(root, "bg");
		string[] buttons = { "btn_start", "Start", "btn_recall", "Continue", "btn_trasfer", "Transfer", "btn_album", "Album", "btn_sound", "Sound",
			"btn_gold_free", "Free gold", "btn_coupon", "Coupon", "btn_kakaoYellow", "KakaoTalk channel" };
		// The array holds pairs of name then caption, so i steps by two: i = 0 makes btn_start
		// with "Start", and i = 14 makes the last button.
		for (int i = 0; i < buttons.Length; i += 2) {
			Build.Button(root, buttons[i], menu).AddComponent<UILabel>().text = buttons[i + 1];
		}
		// transform.Find looks only at direct children, so the lookup works only after the loop
		// has made btn_coupon.
		menu.couponBtn = root.transform.Find("btn_coupon").gameObject;
	}
}
