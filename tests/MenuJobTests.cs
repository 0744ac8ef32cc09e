// The jobs of the menus, the shop and the SDKs, driven as a user types them.
using System;
using UnityEngine;
using IgaworksUnityAOS;
using Xunit;
using static TestGame;

public class MenuJobTests : IDisposable
{
	readonly TestGame game = new TestGame();

	public void Dispose()
	{
		game.Dispose();
	}

	// The path of a start to the main menu, as example/walkthrough.txt types it.
	void ToMenu()
	{
		// The waits follow StartGoesFromLogoThroughAgreementToMainMenu. Waits of 2 and 4 seconds
		// reach the permission scene, and waits of 1.5 and 5 seconds after the agreement reach
		// scene_intro_main. A shorter total would send the clicks to a scene that is not yet
		// shown.
		game.Run("wait 6", "click btn_ok", "click yes", "wait 6.5");
	}

	// After the prologue: the main menu's transfer button leads home, whose gold button opens the shop.
	void ToGoldShop()
	{
		// The prologue flag has to be in the save before Start. Without it, the transfer button
		// only shows the "Play the prologue first." notice instead of going home, as
		// ContinueAndTransferWaitForThePrologueThenReachHome shows.
		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		game.Start();
		ToMenu();
		// The first "yes" closes the popup that ToMenu leaves in front of the main menu, which on
		// a fresh save is the attendance popup. The 2-second wait lets the home scene come up
		// before its gold button is clicked.
		game.Run("click yes", "click btn_trasfer", "wait 2", "click btn_gold");
		Assert.True(Open("buyGold"));
	}

	static bool Open(string popup)
	{
		// Open is true only when Commands.Find returns an object for the path under Popup. Tests
		// such as BackKeyClosesPopupsPopsScenesAndExitsOnTheLast expect a closed popup not to be
		// found this way.
		return Commands.Find("Popup/" + popup) != null;
	}

	static int Gold()
	{
		return Prefs.getPrefsGold();
	}

	[Fact]
	public void StartGoesFromLogoThroughAgreementToMainMenu()
	{
		game.Start();
		game.Run("wait 2");
		// After 2 seconds the logo scene is still on the stack, and a further 4 seconds reach the
		// permission screen.
		Assert.Equal("scene_logo", Stack());
		Assert.Equal("Studio logo", game.Text("logo/txt"));
		game.Run("wait 4");
		Assert.Equal("scene_permission", Stack());
		// The privacy link opens the agreement popup. The test checks the printed "open url" line,
		// because no browser is involved.
		game.Run("click btn_ok", "click privacy");
		Assert.True(Open("agreement"));
		Assert.True(Printed("open url: http://admin.adpartner.example/provision/provision.php?lang=en"));
		// FIRST_START_KEY is expected to be set by the time the intro shows, which is 1.5 seconds
		// after the agreement's yes.
		game.Run("click yes", "wait 1.5");
		Assert.Equal("scene_intro", Stack());
		Assert.Equal("intro_TW", Commands.Find("scene_intro/bg").GetComponent<UI2DSprite>().sprite2D.name);
		Assert.True(Prefs.getPrefsBoolean(Prefs.FIRST_START_KEY));
		game.Run("wait 5");
		Assert.Equal("scene_intro_main", Stack());
		Assert.Equal("intro_TW", Commands.Find("scene_intro_main/bg").GetComponent<UI2DSprite>().sprite2D.name);
		Assert.NotNull(Commands.Find("btn_start"));
	}

	[Fact]
	public void AttendancePaysOnceADay()
	{
		game.Start();
		ToMenu();
		Assert.True(Open("attend"));
		// Gold is read while the attendance popup is open. The 1000 is therefore measured on top
		// of whatever the start has already paid, such as the running time event's 500.
		int gold = Gold();
		game.Run("click yes");
		Assert.Equal(gold + 1000, Gold());
		// ATTEND_KEY is expected to hold midnight of the next server day. For example, a server
		// time at 09:00 becomes the following day at 00:00:00 in the yyyy-MM-dd HH:mm:ss form.
		string tomorrow = DateTime.Parse(Main.serverTime).Date.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
		Assert.Equal(tomorrow, Prefs.getPrefsString(Prefs.ATTEND_KEY));

		// Restart keeps the save, since the gold survives it. The second start falls on the same
		// day, so no attendance popup is in front of the main menu and nothing more is paid.
		game.Restart();
		ToMenu();
		Assert.Equal("scene_intro_main", Stack());
		Assert.False(Open("attend"));
		Assert.Equal(gold + 1000, Gold());
	}

	[Fact]
	public void CouponPaysOnceAndRefusesAnEmptyCode()
	{
		game.Start();
		ToMenu();
		// coupon_yes with nothing typed is refused with the wrong-number toast. The coupon popup
		// stays open and no notice is put in front of it.
		game.Run("click yes", "click btn_coupon", "click coupon_yes", "wait 1");
		Assert.True(Printed("toast: Wrong coupon number."));
		Assert.True(Open("coupon"));
		Assert.False(Open("notice"));

		int gold = Gold();
		game.Run("type gold1000", "click coupon_yes", "wait 1");
		Assert.Equal(gold + 1000, Gold());
		Assert.False(Open("coupon"));
		Assert.Equal("Reward received (Coupon).", game.Text("boxGroup/comment"));

		game.Run("click yes", "click btn_coupon", "type GOLD-1000", "click coupon_yes", "wait 1");
		Assert.False(Open("coupon"));
		Assert.Equal("This coupon was already used.", game.Text("boxGroup/comment"));
		Assert.Equal(gold + 1000, Gold());
	}

	[Fact]
	public void TimeEventPaysItsGoldOnce()
	{
		game.Start();
		ToMenu();
		// The running event of events.json (500); the ended one pays nothing.
		Assert.Equal(500, Gold());
		Assert.True(Printed("toast: Reward received (500)."));
		// This "yes" takes the attendance reward of 1000. That is why the second start expects
		// 1500 (500 from the event plus 1000), which shows the event did not pay again.
		game.Run("click yes");

		game.Restart();
		ToMenu();
		Assert.Equal("scene_intro_main", Stack());
		Assert.Equal(1500, Gold());
		Assert.False(Printed("toast: Reward received (500)."));
	}

	[Fact]
	public void SoundSettingsAreSavedAndApplied()
	{
		game.Start();
		ToMenu();
		game.Run("click yes", "click btn_sound", "slide bgm 0.4", "slide effect 0.7");
		// Moving the sliders saves nothing yet. The BGM volume keeps its default of 1 until "yes"
		// closes the popup.
		Assert.Equal(1f, Prefs.getPrefsFloat(Prefs.BGM_VOLUME_KEY));
		game.Run("click yes");
		Assert.False(Open("sound"));
		Assert.Equal(0.4f, Prefs.getPrefsFloat(Prefs.BGM_VOLUME_KEY));
		Assert.Equal(0.7f, Prefs.getPrefsFloat(Prefs.EFFECT_VOLUME_KEY));

		// The next start's main menu applies them; the sliders show them.
		game.Restart();
		ToMenu();
		// The next start's main menu reads the saved values into the AudioController categories.
		// It also sets the slider to the saved value when the popup is reopened.
		Assert.Equal(0.4f, AudioController.GetCategory("Bgm").Volume);
		Assert.Equal(0.7f, AudioController.GetCategory("Effect").Volume);
		game.Run("click yes", "click btn_sound");
		Assert.Equal(0.4f, Commands.Find("bgm").GetComponent<UISlider>().value);
	}

	[Fact]
	public void FreeGoldPaysForEachLinkOnReturnAndForTheShare()
	{
		game.Start();
		ToMenu();
		// item2's button only asks a question first. Its "yes" opens the link and leaves gold
		// unchanged, because the reward comes on returning to the app.
		game.Run("click yes", "click btn_gold_free", "click item2/give_btn");
		Assert.Equal("Follow us for a reward?", game.Text("boxGroup/comment"));
		int gold = Gold();
		game.Run("click two/yes");
		Assert.Equal(gold, Gold());
		// Two pause and resume cycles, each followed by a wait, stand for leaving for the link and
		// coming back. Only after them does the test expect the 1000.
		game.Run("pause", "resume", "wait 1", "pause", "resume", "wait 1");
		Assert.Equal(gold + 1000, Gold());
		Assert.True(Printed("toast: Reward received."));
		Assert.Null(Commands.Find("item2/give_btn"));

		// item4 pays on the click itself, with no return needed. It then shows a lock, and the
		// second click adds nothing, which keeps the total at gold + 2000.
		game.Run("click item4/give_btn");
		Assert.Equal(gold + 2000, Gold());
		Assert.NotNull(Commands.Find("give_btn/lock"));
		game.Run("click item4/give_btn");
		Assert.Equal(gold + 2000, Gold());

		// The Instagram row runs its own reward; the terms button opens the terms page.
		game.Run("click item7/give_btn");
		Assert.Equal("Follow our page for a reward?", game.Text("boxGroup/comment"));
		game.Run("click two/yes", "pause", "resume", "wait 1");
		Assert.Equal(gold + 3000, Gold());
		// The item7 row stores its flag as GOLD_EVENT + 6.
		Assert.True(Prefs.getPrefsBoolean(Prefs.GOLD_EVENT + 6));
		game.Run("click provision");
		Assert.True(Printed("open url: http://admin.terms-portal.example/provision/provision.php?lang=en"));
	}

	[Fact]
	public void ChannelLinkPaysOnReturnAndBlocksTheButton()
	{
		game.Start();
		ToMenu();
		// The channel button asks in the notice box, and its "yes" prints the channel link instead
		// of opening a browser.
		game.Run("click yes", "click btn_kakaoYellow", "click boxGroup/yes");
		Assert.True(Printed("open url: http://plus.kakao.com/home/@studio_channel"));
		int gold = Gold();
		// The same two pause and resume cycles as for free gold stand for the return that pays.
		// Afterwards the flag is set and the yes button shows its lock.
		game.Run("pause", "resume", "wait 1", "pause", "resume", "wait 1");
		Assert.Equal(gold + 1000, Gold());
		Assert.True(Prefs.getPrefsBoolean(Prefs.KAKAO_YELLOW_KEY));
		Assert.NotNull(Commands.Find("yes/lock"));
	}

	[Fact]
	public void PaidPurchaseAddsGoldAndBonusUnpaidNothing()
	{
		ToGoldShop();
		int gold = Gold();
		// gold_10000 is not marked paid, so the purchase brings no gold, even after 2 seconds.
		game.Run("click gold_10000", "wait 2");
		Assert.Equal(gold, Gold());

		// MarkPaid has to come before the click so that the billing reports the purchase as paid.
		// The 33000 is give_cash 30000 plus bonus 3000, and the product is consumed afterwards.
		AndroidInAppPurchaseManager.MarkPaid("gold_30000");
		game.Run("click gold_30000", "wait 2");
		// products.json: give_cash 30000, bonus 3000.
		Assert.Equal(gold + 33000, Gold());
		Assert.True(Printed("billing: Consume(gold_30000)"));
	}

	[Fact]
	public void VideoAdAndOfferwallPay()
	{
		ToGoldShop();
		int gold = Gold();
		// One video click pays 500 at once and counts one ad view.
		game.Run("click video");
		Assert.Equal(gold + 500, Gold());
		Assert.Equal(1, Prefs.getPrefsInt(Prefs.UNITY_AD_COUNT));
		Assert.True(Printed("toast: 500 gold received."));

		// The offerwall's handler as the SDK sets it up; the plugin reports a reward twice.
		Build.Add<AdpopcornHandler>(null, "AdpopcornHandler").InitOfferwall(Day7SDK.CouponID.Instance.UserID);
		IgaworksUnityPluginAOS.OnGetRewardInfo("campaign", "install", "300", "cv1", "reward1");
		IgaworksUnityPluginAOS.OnGetRewardInfo("campaign", "install", "300", "cv1", "reward1");
		// The same reward is reported twice but paid once, so the total is 500 + 300 = 800. The
		// title's gold label shows the new total.
		Assert.Equal(gold + 800, Gold());
		Assert.True(Printed("toast: 300 gold received."));
		Assert.Equal((gold + 800).ToString(), game.Text("title/Label_gold"));
	}

	[Fact]
	public void CloudSaveLoadsWhatWasSaved()
	{
		game.Start();
		CloudSaveManager cloud = Build.Add<CloudSaveManager>(null, "CloudSaveManager");
		bool login = false, empty = false;
		string loaded = null;
		// The listeners go on static events and are attached before any call, so the results of
		// Login and Load are caught.
		CloudSaveManager.ActionLogin += ok => login = ok;
		CloudSaveManager.ActionGameLoadEmpty += () => empty = true;
		CloudSaveManager.ActionGameLoadSuccess += (data, description, ticks) => loaded = data;

		// This save comes before Login. The first Load after login still reports empty, so the
		// save was not kept.
		cloud.Save("before login");
		cloud.Login();
		Assert.True(login && cloud.IsLogin());
		cloud.Load();
		Assert.True(empty);
		cloud.Save("gold=4500;day=3");
		// The short wait comes before reading the saved data back.
		game.Run("wait 0.1");
		cloud.Load();
		Assert.Equal("gold=4500;day=3", loaded);
	}

	[Fact]
	public void BackKeyClosesPopupsPopsScenesAndExitsOnTheLast()
	{
		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		game.Start();
		ToMenu();
		// "back" closes only the topmost popup, the sound popup, and leaves the scene stack as it
		// was.
		game.Run("click yes", "click btn_sound", "back");
		Assert.False(Open("sound"));
		Assert.Equal("scene_intro_main", Stack());

		game.Run("click btn_trasfer", "wait 2");
		// Stack lists the scenes from the top, so the home scene sits above the main menu, and
		// "back" pops it.
		Assert.Equal("scene_home scene_intro_main", Stack());
		game.Run("back", "wait 2");
		Assert.Equal("scene_intro_main", Stack());
		Assert.NotNull(Commands.Find("btn_start"));

		Assert.False(Printed("ads: ShowADEnd"));
		// With no popup open and only the main menu left, "back" prints the end-ad call and the
		// main menu stays on the stack.
		game.Run("back", "wait 1");
		Assert.True(Printed("ads: ShowADEnd"));
		Assert.Equal("scene_intro_main", Stack());

		// The loader refuses it, even for its download question.
		game.Run("click btn_album", "wait 1.5");
		// The album goes through the loader, which shows its download notice. The "back" after it
		// neither closes the notice nor pops the loader.
		Assert.True(Open("notice"));
		game.Run("back", "wait 1");
		Assert.True(Open("notice"));
		Assert.Equal("scene_load_asset scene_intro_main", Stack());
	}

	[Fact]
	public void CouponAndEventSamplesGetTheirRewards()
	{
		game.Start();
		game.Run("wait 1");
		// The coupon is checked straight through the sample component, and a one-second wait is
		// given for its reply and the event check.
		Build.Add<RewardSample>(null, "RewardSample").checkCoupon("GOLD-1000");
		Build.Add<TimeEventRewardSample>(null, "TimeEventRewardSample");
		TimeEventManager.Instance.CheckEvent();
		game.Run("wait 1");
		// This is the sample's log line for the 1000 gold paid by the coupon.
		Assert.True(Printed("골드 지급 : 1000"));
		// The sample pays gold for compIdx 0 only; the running event's reward (compIdx 1) is an item it does not know.
		Assert.True(Printed("Error: TimeEventReward itemID error. itemID :  rewardIdx : 1"));
	}

	[Fact]
	public void CameraShakeMovesAndPutsTheCameraBack()
	{
		CameraShake shake = Build.Add<CameraShake>(null, "Camera");
		Vector3 start = new Vector3(1f, 2f, -10f);
		shake.transform.localPosition = start;
		// One frame runs with the start position already set, before the shake begins.
		Engine.Frame();
		shake.PlayCameraShake();
		// After 1 second the camera is expected away from its start. After 2.2 seconds in all, it
		// is expected back exactly at the start.
		Engine.Run(1f);
		Assert.NotEqual(start, shake.transform.localPosition);
		Engine.Run(1.2f);
		Assert.Equal(start, shake.transform.localPosition);
	}

	[Fact]
	public void ResetToBeginningComponentsReplaysTweensWhenEnabled()
	{
		// The panel starts inactive, so both tweens exist before the panel is enabled.
		GameObject panel = Build.Node(null, "panel", false);
		panel.AddComponent<ResetToBeginningComponents>();
		TweenAlpha fade = panel.AddComponent<TweenAlpha>();
		fade.from = 0f;
		fade.to = 1f;
		TweenScale grow = panel.AddComponent<TweenScale>();
		grow.from = Vector3.zero;
		// Enabling resets the tweens to their beginning: alpha 0 and scale zero. grow.to is left
		// at its default, which the test expects to be Vector3.one.
		panel.SetActive(true);
		Assert.Equal(0f, fade.value);
		Assert.Equal(Vector3.zero, panel.transform.localScale);
		// 1.1 seconds is past the tweens' duration, which is NGUI's default of 1 second, so both
		// have reached their end values.
		Engine.Run(1.1f);
		Assert.Equal(1f, fade.value);
		Assert.Equal(Vector3.one, panel.transform.localScale);

		panel.SetActive(false);
		// Switching the panel off and on replays the tweens from the start. Half a second later
		// both are expected near 0.5, within the range 0.3 to 0.7.
		panel.SetActive(true);
		Assert.Equal(0f, fade.value);
		Engine.Run(0.5f);
		Assert.InRange(fade.value, 0.3f, 0.7f);
		Assert.InRange(panel.transform.localScale.x, 0.3f, 0.7f);
	}
}
