// The jobs of the story, the home and the shops, driven as a user types them, and the back key refused in
// the tutorial, the loader and the chat.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// xUnit makes a new instance for every test, so each test gets its own TestGame through the field
/// below, and Dispose is called after each test.
/// </summary>
public class StoryJobTests : IDisposable
{
	readonly TestGame game = new TestGame();

	public void Dispose()
	{
		game.Dispose();
	}

	/// <summary>
	/// A saved game after the prologue and the home tutorial: girl at day, step 1, with gold and the
	/// day's attendance taken. Set before game.Start(), as the device's save holds it.
	/// </summary>
	static void SavedGame(int day, int girl = 0, int gold = 0)
	{
		// dataReset comes first because it sets the day, step and girl fields itself, as
		// RulesTests shows with day 1 and step 1. Values set before it would be overwritten.
		Prefs.dataReset(girl);
		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		Prefs.setPrefsBoolean(Prefs.TUTORIAL_HOME, true);
		Prefs.setPrefsInt(Prefs.PLAY_DAY, day);
		Prefs.setPrefsGold(gold);
		// With attendance already taken, the attendance popup does not appear. Home can then click
		// Continue straight away on the main menu.
		Prefs.setPrefsString(Prefs.ATTEND_KEY, "2999-01-01 00:00:00");
	}

	// Boots and goes through logo, permission and intro to the main menu.
	void Menu()
	{
		game.Start();
		// These are the same timings as MenuJobTests.ToMenu: 6 seconds to the permission screen
		// and 6.5 seconds after the agreement to the main menu.
		game.Run("wait 6", "click btn_ok", "click yes", "wait 6.5");
	}

	// The main menu's Continue: the saved day's home, its buttons in place.
	void Home()
	{
		Menu();
		// The 3-second wait lets the home scene come up from the saved day.
		game.Run("click btn_recall", "wait 3");
	}

	// The home's play button through the loader (the bundle download asked once per girl) to the story.
	void Play()
	{
		game.Run("click btn_play", "wait 1");
		// The download question appears only on a girl's first story.
		// DayStoryLoadsItsBundleScoresTheChoiceAndMovesTheDay expects no notice on the second
		// play.
		if (Notice() == "Download the data for this story?") {
			game.Run("click yes");
		}
		// The 4-second wait covers the loader's download and the switch to the story scene.
		game.Run("wait 4");
	}

	string Notice()
	{
		// Several tests compare this with null when no notice is showing.
		return game.Text("notice/boxGroup/comment");
	}

	static bool Bool(string key)
	{
		return Prefs.getPrefsBoolean(key);
	}

	// What PhotoData.xml holds for that picture.
	static int Photo(int group, int girl)
	{
		// The list is reloaded from PhotoData.xml before each lookup, so the value reflects what
		// was saved. First throws if the file has no entry for that group and girl.
		ClassSingleton<DataPaser>.Instance.getPhotoData();
		return ClassSingleton<DataInfo>.Instance.getPhotoDataList().First(p => p.groupNo == group && p.girlNo == girl).have;
	}

	[Fact]
	public void NewGamePlaysThePrologueAndReachesHomeAtDayOne()
	{
		Menu();
		// The "yes" closes the attendance popup of a fresh save before Start is clicked.
		game.Run("click yes", "click btn_start", "wait 2");
		Assert.Equal("scene_story scene_intro_main", Stack());
		Assert.Equal("Prologue", game.Text("title/Label_title"));
		Assert.Equal("First day at a new school.", game.Text("label_mes"));
		// The back key does not leave the prologue.
		game.Run("back", "wait 1");
		Assert.Equal("scene_story scene_intro_main", Stack());

		// Three "next" clicks end the prologue. The test then expects girl 0 on day 1, step 1,
		// with girl 1 as next week's girl.
		game.Run("click btn_next", "click btn_next", "click btn_next", "wait 2");
		Assert.True(Bool(Prefs.PROLOGUE));
		Assert.Equal(new int[] { 0, 1, 1, 1 }, new int[] { Int(Prefs.PLAY_CHARACTER_NUMBER), Int(Prefs.PLAY_DAY), Int(Prefs.PLAY_STEP), Int(Prefs.NEXT_WEEK_GIRL_NO) });
		Assert.Equal("scene_home scene_intro_main", Stack());
		Assert.Equal("Day 1(Mon)", game.Text("title/Label_title"));
	}

	[Fact]
	public void ContinueAndTransferWaitForThePrologueThenReachHome()
	{
		Menu();
		// Transfer answers with a one-button notice, while Continue asks a two-button question,
		// and only Continue's "yes" starts the prologue.
		game.Run("click yes", "click btn_trasfer");
		Assert.Equal("Play the prologue first.", Notice());
		game.Run("click one/yes", "click btn_recall");
		Assert.Equal("Play the prologue first?", Notice());
		Assert.Equal("scene_intro_main", Stack());
		// Yes plays it.
		game.Run("click two/yes", "wait 2");
		Assert.Equal("Prologue", game.Text("title/Label_title"));

		// The flags are written while the game runs, and Restart keeps them.
		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		Prefs.setPrefsBoolean(Prefs.TUTORIAL_HOME, true);
		Prefs.setPrefsInt(Prefs.PLAY_DAY, 4);
		game.Restart();
		// The menu path is spelled out here instead of calling Menu, because Menu would call Start
		// again after Restart.
		game.Run("wait 6", "click btn_ok", "click yes", "wait 6.5", "click btn_recall", "wait 3");
		Assert.Equal("scene_home scene_intro_main", Stack());
		// Day 1 is Monday, so day 4 reads Thursday.
		Assert.Equal("Day 4(Thu)", game.Text("title/Label_title"));
		Assert.NotNull(Commands.Find("object_home"));
		// Through the menu's transfer button, the home scene opens without object_home but with
		// the transfer buttons up to btn_transfer_5.
		game.Run("click btn_back", "wait 2", "click btn_trasfer", "wait 2");
		Assert.Equal("scene_home scene_intro_main", Stack());
		Assert.Null(Commands.Find("object_home"));
		Assert.NotNull(Commands.Find("btn_transfer_5"));
	}

	[Fact]
	public void HomeTutorialEndsWhenTheFirstOutfitIsWorn()
	{
		// As the prologue's end leaves it.
		Prefs.dataReset(0);
		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		Menu();
		// No attendance is set in this save, so "yes" first closes its popup.
		game.Run("click yes", "click btn_recall", "wait 3");
		Assert.Equal("Welcome home.", game.Text("Label_ment"));
		// The tutorial gives the outfit's price; the back key waits for its end.
		int gold = Prefs.getPrefsGold();
		// The tutorial is expected to have given at least the outfit's price of 15000.
		Assert.True(gold >= 15000);
		// "back" is ignored during the tutorial. After two "next" clicks the tutorial flag is
		// still false, because the tutorial ends only when the outfit is worn.
		game.Run("back", "wait 1", "click btn_tutorial_next", "click btn_tutorial_next");
		Assert.Equal("scene_home scene_intro_main", Stack());
		Assert.False(Bool(Prefs.TUTORIAL_HOME));

		// Buying the first outfit costs 15000 and adds 30 look charm. The progress bar near 0.15
		// matches the "15" label that 30 look charm gives in HomeItemsAreBoughtWornOrRefused.
		game.Run("click 0", "click yes", "wait 2");
		Assert.Equal(gold - 15000, Prefs.getPrefsGold());
		Assert.True(Bool(Prefs.MEN_ITEM + "_0_0"));
		Assert.Equal(30, Int(Prefs.LOOK_CHARM_SCORE));
		Assert.InRange(Commands.Find("object_prograssBar").GetComponent<UISlider>().value, 0.15f, 0.16f);
		Assert.Equal("Looking good!", game.Text("Label_ment"));
		// The last "next" sets TUTORIAL_HOME and shows the play button. From then on "back" leaves
		// home for the main menu.
		game.Run("click btn_tutorial_next", "wait 3");
		Assert.True(Bool(Prefs.TUTORIAL_HOME));
		Assert.NotNull(Commands.Find("btn_play"));
		game.Run("back", "wait 2");
		Assert.Equal("scene_intro_main", Stack());
	}

	[Fact]
	public void HomeItemsAreBoughtWornOrRefused()
	{
		// Outfits 0 and 2 are owned and 30 look charm is set, which the label shows as 15.
		SavedGame(2, 0, 18000);
		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_0_0", true);
		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_0_2", true);
		Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, 30);
		Home();
		int gold = Prefs.getPrefsGold();
		Assert.Equal("15", game.Text("label_charm_persent"));

		// Hair 2 (7000) adds its 10 charm and is worn.
		game.Run("click item_1_1/sp_item_box/1");
		Assert.Equal("Buy this item?", Notice());
		// Hair 2 costs 7000. It is worn at once and adds 10, so look charm goes from 30 to 40.
		game.Run("click two/yes", "wait 1");
		Assert.Equal(gold - 7000, Prefs.getPrefsGold());
		Assert.True(Bool(Prefs.MEN_ITEM + "_1_1"));
		Assert.Equal(1, Int(Prefs.MEN_ITEM_ON + "_1"));
		Assert.Equal(40, Int(Prefs.LOOK_CHARM_SCORE));
		Assert.Equal((gold - 7000).ToString(), game.Text("title/Label_gold"));
		// Once an item is bought, its row loses the price label.
		Assert.Null(Commands.Find("item_1_1/sp_item_box/1/Label_item_gold"));

		// A gift (9000) shows no price once bought; hair 3 then costs more than is left.
		game.Run("click item_2_0/sp_item_box/0", "click two/yes", "wait 1");
		Assert.Null(Commands.Find("item_2_0/sp_item_box/0/Label_item_gold"));
		// After 7000 and 9000, 18000 leaves 2000, so hair 3 is refused with a notice and its flag
		// stays unset.
		game.Run("click item_1_2/sp_item_box/2");
		game.Run("click two/yes");
		Assert.Equal("Not enough gold.", Notice());
		Assert.False(Bool(Prefs.MEN_ITEM + "_1_2"));
		Assert.Equal(gold - 16000, Prefs.getPrefsGold());
		// Closing the notice leads to the offerwall question, and "close" turns that down.
		game.Run("click one/yes");
		Assert.Equal("Get free gold from the offerwall?", Notice());
		game.Run("click two/close");

		// Wearing the owned outfit 3 takes off her outfit and its 30, redresses him and marks the rows.
		game.Run("click item_0_2/sp_item_box/2");
		// MEN_ITEM_ON_0 holds the worn outfit's index, here 2. Look charm drops by her outfit's
		// 30, from 40 to 10.
		Assert.Equal(2, Int(Prefs.MEN_ITEM_ON + "_0"));
		Assert.Equal(10, Int(Prefs.LOOK_CHARM_SCORE));
		Assert.Equal(ImgDatas.CHARACTER_MEN_CLOTHES[2], Commands.Find("character_men/clothes").GetComponent<UISprite>().spriteName);
		// The button of the worn row is disabled.
		Assert.False(Commands.Find("item_0_2/sp_item_box/2").GetComponent<UIButton>().enabled);

		// Her outfit, worn again, brings its 30 back.
		game.Run("wait 1", "click item_0_0/sp_item_box/0", "wait 1");
		// 10 + 30 = 40. The worn outfit's button is disabled in turn, while outfit 3's row is
		// enabled again.
		Assert.Equal(40, Int(Prefs.LOOK_CHARM_SCORE));
		Assert.Equal(ImgDatas.CHARACTER_MEN_CLOTHES[0], Commands.Find("character_men/clothes").GetComponent<UISprite>().spriteName);
		Assert.True(Commands.Find("item_0_2/sp_item_box/2").GetComponent<UIButton>().enabled);
		Assert.Equal("btn_p4_3", Commands.Find("item_0_0/sp_item_box/0").GetComponent<UIButton>().normalSprite);
	}

	[Fact]
	public void DayStoryLoadsItsBundleScoresTheChoiceAndMovesTheDay()
	{
		SavedGame(1);
		Home();
		game.Run("click btn_play", "wait 1");
		// The loader sits above home on the stack and asks about the download first.
		Assert.Equal("scene_load_asset scene_home scene_intro_main", Stack());
		Assert.Equal("Download the data for this story?", Notice());
		game.Run("click yes", "wait 4");
		Assert.Equal("scene_story scene_home scene_intro_main", Stack());
		Assert.Equal("Good morning.", game.Text("label_mes"));
		// The story's assets come from the girl1 bundle, and the main music starts.
		Assert.Contains("assets/girl1/bg_school.png", MonoSingleton<Main>.Instance.mBundleNames);
		Assert.True(Printed("music: bgm_main"));
		// There is no skip button on a story that has not been played yet.
		Assert.Null(Commands.Find("btn_skip"));

		game.Run("click btn_x", "wait 1", "click btn_next", "click btn_next", "click btn_next", "click btn_next", "wait 3");
		Assert.Equal("Of course.", game.Text("Label_choice_1"));
		// Choice 1 gives 3 charm. Ending the story moves from day 1 to day 2 at step 1.
		game.Run("click btn_choice_1", "wait 1");
		Assert.Equal("Thanks!", game.Text("label_mes"));
		game.Run("click btn_next", "wait 3");
		Assert.Equal("scene_home scene_intro_main", Stack());
		Assert.Equal(new int[] { 2, 1, 3 }, new int[] { Int(Prefs.PLAY_DAY), Int(Prefs.PLAY_STEP), Int(Prefs.CHARM_SCORE) });

		// Day 2 was played once with her: no download, and skip ends it.
		game.Run("click btn_play", "wait 1");
		// The bundle is already loaded for her, so no download question is asked. The now-visible
		// skip button ends the story and moves on to day 3.
		Assert.Null(Notice());
		game.Run("wait 4", "click btn_skip", "wait 3");
		Assert.Equal("scene_home scene_intro_main", Stack());
		Assert.Equal("Day 3(Wed)", game.Text("title/Label_title"));
	}

	[Fact]
	public void FridayTouchPlaysItsVoiceAndAddsPoints()
	{
		SavedGame(5);
		// Enough charm this week for the second touch's better answer.
		Prefs.setPrefsInt(Prefs.INIT_CHARM_SCORE, 9);
		Home();
		Play();
		game.Run("click btn_next", "click btn_next");
		Assert.Equal("Touch her to react.", Notice());
		// The touch hint notice is closed before touch2 is clicked.
		game.Run("click yes", "wait 1", "click touch2");
		Assert.True(Printed("sound: girl1_school5_sound_2_2"));
		Assert.Equal("Hehe.", game.Text("talkBoxSmall/Label_mes"));
		game.Run("wait 3", "click skinship_ex/btn_next", "wait 3");
		Assert.Equal("scene_home scene_intro_main", Stack());
		// The touch's 2 points go to both totals: CHARM_SCORE goes from 0 to 2 and
		// INIT_CHARM_SCORE from 9 to 11. The day then moves to 6.
		Assert.Equal(2, Int(Prefs.CHARM_SCORE));
		Assert.Equal(11, Int(Prefs.INIT_CHARM_SCORE));
		Assert.Equal(6, Int(Prefs.PLAY_DAY));
	}

	[Fact]
	public void DateIsBoughtPlayedAndClearedOnSaturday()
	{
		// Day 6, Saturday, opens the date stage. With 1500 gold, only one 1000 date can be paid
		// for.
		SavedGame(6, 0, 1500);
		Home();
		Play();
		Assert.Equal("Where shall we go?", game.Text("date_stage/Label_mes"));
		int gold = Prefs.getPrefsGold();
		game.Run("click btn_date_1");
		Assert.Equal("Go on the Baseball date?", game.Text("date/boxGroup/comment"));
		game.Run("click yes");
		Assert.Equal(gold - 1000, Prefs.getPrefsGold());
		// Buying the date sets its open flag and its step flag, which marks the date as started.
		Assert.True(Bool(Prefs.DATE_OPEN + "_0_0") && Bool(Prefs.DATE_STEP + 0));
		// Her date of the day: the +10 heart.
		Assert.NotNull(Commands.Find("heart10"));
		game.Run("wait 2");
		Assert.Equal("I was looking forward to this.", game.Text("label_mes"));
		// Left with the phone's back key and started again: the heart counts once.
		game.Run("back", "wait 3");
		// "back" leaves the date and returns home. The date's open flag lets a second click start
		// it again.
		Assert.Equal("scene_home scene_intro_main", Stack());
		Play();
		game.Run("click btn_date_1");
		Assert.Equal("I was looking forward to this.", game.Text("label_mes"));
		game.Run("click btn_next", "click btn_next", "click btn_next", "click yes", "wait 2", "click illust_end", "wait 3");
		Assert.Equal("scene_home scene_intro_main", Stack());
		// Clearing the date sets DATE_CLEAR, removes DATE_STEP and moves to day 7. Charm 10 shows
		// the +10 heart was counted only once.
		Assert.True(Bool(Prefs.DATE_CLEAR + 0));
		Assert.False(Bool(Prefs.DATE_STEP + 0));
		Assert.Equal(new int[] { 7, 10 }, new int[] { Int(Prefs.PLAY_DAY), Int(Prefs.CHARM_SCORE) });
	}

	[Fact]
	public void TalkDayOpensTheChatAfterTheStoryAndMovesToTheNextDay()
	{
		SavedGame(3);
		Home();
		// Step 1: the chat is locked until the day's story is played.
		game.Run("click btn_katalk");
		// On step 1 the chat button opens no talk popup.
		Assert.Null(Commands.Find("Popup/talk"));
		Play();
		// Playing the story moves the day to step 2, which unlocks the chat.
		game.Run("click btn_next", "click btn_next", "wait 3");
		Assert.Equal(new int[] { 3, 2 }, new int[] { Int(Prefs.PLAY_DAY), Int(Prefs.PLAY_STEP) });

		game.Run("click btn_katalk");
		Assert.Equal("Yumi", game.Text("talk_0/name"));
		// The back key waits while the chat loads and while it runs.
		game.Run("click talk_0/item", "wait 1.5", "back", "wait 0.5");
		Assert.Equal("scene_load_asset scene_home scene_intro_main", Stack());
		game.Run("wait 3", "back", "wait 1");
		Assert.Equal("scene_talk scene_home scene_intro_main", Stack());
		game.Run("click btn_next");
		Assert.Equal("Free this weekend?", game.Text("label_mes"));
		// select1 adds 5 charm.
		game.Run("click select1");
		Assert.Equal("Great!", game.Text("label_mes"));
		Assert.Equal(5, Int(Prefs.CHARM_SCORE));
		// Her points reached: her own picture, saved when closed.
		game.Run("click btn_next", "click btn_next", "wait 2", "click illust_end", "wait 4");
		Assert.Equal(1, Photo(1, 1));
		Assert.Equal("scene_home scene_intro_main", Stack());
		Assert.Equal(new int[] { 4, 1 }, new int[] { Int(Prefs.PLAY_DAY), Int(Prefs.PLAY_STEP) });
	}

	[Fact]
	public void TransferOnDayFifteenSaysGoodbyeAndStartsTheNewGirl()
	{
		SavedGame(15);
		Home();
		Assert.Equal("Today you can transfer.", Notice());
		// transfer_2 picks the girl who becomes PLAY_CHARACTER_NUMBER 2. PLAY_TRANSFER is set
		// before the goodbye story runs.
		game.Run("click one/yes", "click btn_transfer", "click transfer_2", "wait 1");
		Assert.Equal("Transfer to a new school?", Notice());
		game.Run("click two/yes");
		Assert.True(Bool(Prefs.PLAY_TRANSFER));
		game.Run("wait 1", "click yes", "wait 4");
		Assert.Equal("So you are really leaving?", game.Text("label_mes"));
		// The week flag is stored for girl 0, the girl who was left.
		Assert.True(Bool(Prefs.TRANSFER_WEEK_KEY + 0));
		game.Run("click btn_next", "click btn_next", "wait 3");
		Assert.Equal("scene_home scene_intro_main", Stack());
		Assert.Equal("You transferred.", Notice());
		// The new girl starts at day 1, step 1, and next week's girl becomes 3.
		Assert.Equal(new int[] { 2, 1, 1, 3 }, new int[] { Int(Prefs.PLAY_CHARACTER_NUMBER), Int(Prefs.PLAY_DAY), Int(Prefs.PLAY_STEP), Int(Prefs.NEXT_WEEK_GIRL_NO) });
		Assert.Equal("Day 1(Mon)", game.Text("title/Label_title"));

		// She is picked again on the transfer screen; on her day 15 the popup offers to continue with her alone.
		game.Run("click one/yes", "click btn_back", "wait 2", "click btn_trasfer", "wait 2", "click btn_transfer_3");
		// Her day is forced to 15, so the transfer popup offers to continue with her. Only girl_2
		// gets a continue button, while the other transfer choices remain.
		Prefs.setPrefsInt(Prefs.PLAY_DAY, 15);
		game.Run("click btn_back", "wait 2", "click btn_recall", "wait 3", "click one/yes", "click btn_transfer");
		Assert.NotNull(Commands.Find("girl_2/continue"));
		Assert.Null(Commands.Find("girl_0/continue"));
		Assert.NotNull(Commands.Find("transfer_0"));
	}

	[Fact]
	public void SwimsuitIsBoughtWornAndOpensHerSummerDate()
	{
		SavedGame(2, 0, 9200);
		Home();
		int gold = Prefs.getPrefsGold();
		game.Run("click btn_bikini", "click buy_0");
		// 9200 minus the 9000 swimsuit. The purchase also records group 4's photo for girlNo 1,
		// because PhotoData counts girls from 1 while the save uses 0.
		Assert.Equal(gold - 9000, Prefs.getPrefsGold());
		Assert.True(Bool(Prefs.GIRL_BIKINI + "_0"));
		Assert.Equal(1, Photo(4, 1));
		Assert.Null(Commands.Find("buy_0"));
		// equip and release turn the worn flag on and off, and releasing brings the equip button
		// back.
		game.Run("click equip_0");
		Assert.True(Bool(Prefs.GIRL_BIKINI_ON + "_0"));
		game.Run("click release_0");
		Assert.False(Bool(Prefs.GIRL_BIKINI_ON + "_0"));
		Assert.NotNull(Commands.Find("equip_0"));

		// Her summer date, played from the popup, leaves the day as it was.
		game.Run("click btn_story_0", "wait 1", "click yes", "wait 4");
		// The summer date plays as a story above home.
		Assert.Equal("scene_story scene_home scene_intro_main", Stack());
		Assert.Equal("How do I look?", game.Text("label_mes"));
		// Points her touches would give are not kept for a later story.
		game_play_script.heartScore = 3;
		// After the summer date the day and step stay at 2 and 1, and heartScore is reset to 0.
		game.Run("click btn_next", "click btn_next", "wait 3");
		Assert.Equal("scene_home scene_intro_main", Stack());
		Assert.Equal(new int[] { 2, 1, 0 }, new int[] { Int(Prefs.PLAY_DAY), Int(Prefs.PLAY_STEP), game_play_script.heartScore });
	}

	[Fact]
	public void InterimCheckSellsHairAndOutfitOnSaturday()
	{
		SavedGame(6, 1, 30000);
		Home();
		// The Saturday interim check popup opens with home. Only the first item shows the type_1
		// marker.
		Assert.NotNull(Commands.Find("Popup/interimCheck"));
		Assert.NotNull(Commands.Find("item_1/type_1"));
		Assert.Null(Commands.Find("item_2/type_1"));
		int gold = Prefs.getPrefsGold(), look = Int(Prefs.LOOK_CHARM_SCORE);
		game.Run("click buy_item_1");
		// The hair costs 7000, and the outfit costs 15000 more, for 22000 in all.
		Assert.Equal(gold - 7000, Prefs.getPrefsGold());
		Assert.True(Bool(Prefs.MEN_ITEM + "_1_1"));
		game.Run("click buy_item_2");
		Assert.Equal(gold - 22000, Prefs.getPrefsGold());
		Assert.True(Bool(Prefs.MEN_ITEM + "_0_1"));
		// Both purchases are worn at once. They add 40 look charm, which matches 30 for girl 1's
		// outfit index 1 in RulesTests plus 10 for the hair.
		Assert.Equal(new int[] { 1, 1, look + 40 }, new int[] { Int(Prefs.MEN_ITEM_ON + "_0"), Int(Prefs.MEN_ITEM_ON + "_1"), Int(Prefs.LOOK_CHARM_SCORE) });
		Assert.Null(Commands.Find("buy_item_2"));
		// The outfit's buy button is gone. The hair row then shows a price of 12000.
		Assert.Equal("12000", game.Text("buy_item_1/price"));
	}

	[Fact]
	public void LookShopSavesTheLookAndOpensTheSpecialDate()
	{
		SavedGame(6, 0, 9500);
		Home();
		Play();
		// Her special date (the third) is locked until her look is bought.
		game.Run("click btn_date_3");
		// Her special date is the third, and without the look it only shows a notice. Its "yes"
		// opens the look change scene.
		Assert.Equal("Buy a new look to open this date.", Notice());
		game.Run("click two/yes", "wait 2");
		Assert.Equal("scene_look_change scene_home scene_intro_main", Stack());
		int gold = Prefs.getPrefsGold();
		game.Run("click btn_buy");
		// The look costs 9000. It is saved in the girl data under girlNo 1 for girl 0, with
		// buyLook and lookChange both 1.
		Assert.Equal(gold - 9000, Prefs.getPrefsGold());
		ClassSingleton<DataPaser>.Instance.getGirlData();
		GirlData saved = ClassSingleton<DataInfo>.Instance.getGirlDataList().First(g => g.girlNo == 1);
		Assert.Equal(new int[] { 1, 1 }, new int[] { saved.buyLook, saved.lookChange });
		Assert.NotNull(Commands.Find("btn_toggle"));

		// Back to the date stage: the special date is open and starts without a price.
		game.Run("click btn_back", "wait 4");
		// btn_back returns to the story scene with the date stage.
		Assert.Equal("scene_story scene_home scene_intro_main", Stack());
		Assert.NotNull(Commands.Find("btn_date_3/special"));
		game.Run("click btn_date_3");
		// The special date starts with no notice and no extra cost. DATE_STEP + 2 is set because
		// date indexes count from 0.
		Assert.Null(Notice());
		Assert.True(Bool(Prefs.DATE_STEP + 2));
		Assert.Equal(gold - 9000, Prefs.getPrefsGold());
	}

	[Fact]
	public void AlbumDownloadsThePhotosAndBackReturnsToTheMenu()
	{
		Menu();
		// The "yes" closes the attendance popup, and the album then asks about its download.
		game.Run("click yes", "click btn_album", "wait 1");
		Assert.Equal("Download the data for this story?", Notice());
		game.Run("click yes", "wait 4");
		Assert.Equal("scene_photo_album scene_intro_main", Stack());
		// The album loads the photo bundle. "back" pops the album and returns to the main menu.
		Assert.Contains("assets/photo/illust_date_1.png", MonoSingleton<Main>.Instance.mBundleNames);
		game.Run("back", "wait 2");
		Assert.Equal("scene_intro_main", Stack());
		Assert.NotNull(Commands.Find("btn_album"));
	}

	[Fact]
	public void DateIllustrationIsSavedAndItsTouchesSpeak()
	{
		// A date bought and started before the game was left.
		SavedGame(6);
		// With the date already open and started, it plays without being paid for again.
		Prefs.setPrefsBoolean(Prefs.DATE_OPEN + "_0_0", true);
		Prefs.setPrefsBoolean(Prefs.DATE_STEP + 0, true);
		Home();
		Play();
		game.Run("click btn_date_1", "click btn_next", "click btn_next", "click btn_next");
		Assert.Equal("A new picture! Take a look?", Notice());
		game.Run("click yes", "wait 2", "click touch1/head");
		// The head voice is one of three, so the test takes the last sound line printed. It then
		// checks that the voice toast shows that voice's localized text.
		string voice = Engine.Output.Last(l => l.StartsWith("sound: "));
		Assert.Matches("^sound: girl1_date_head_sound_[123]$", voice);
		Assert.Equal(Localization.Get(voice.Substring(7)), game.Text("voiceToast/Label_voice"));
		// Saving only shows a toast. The photo record changes to 1 when the illustration is
		// closed.
		game.Run("click illust_save");
		Assert.True(Printed("toast: Picture saved."));
		Assert.Equal(0, Photo(2, 1));
		game.Run("click illust_end");
		Assert.Equal(1, Photo(2, 1));
		game.Run("wait 3");
		Assert.Equal("scene_home scene_intro_main", Stack());
	}

	[Fact]
	public void WalkDayMeetsNextWeeksGirlAndMovesHerOn()
	{
		SavedGame(7);
		// The walk day uses up INIT_CHARM_SCORE, which goes from 12 to 0. It also moves next
		// week's girl from 1 to 2 and the day from 7 to 8.
		Prefs.setPrefsInt(Prefs.INIT_CHARM_SCORE, 12);
		Home();
		Play();
		Assert.Equal("Oh, hello.", game.Text("label_mes"));
		game.Run("click btn_next", "click btn_next", "wait 3");
		Assert.Equal("scene_home scene_intro_main", Stack());
		Assert.Equal(new int[] { 8, 2, 0 }, new int[] { Int(Prefs.PLAY_DAY), Int(Prefs.NEXT_WEEK_GIRL_NO), Int(Prefs.INIT_CHARM_SCORE) });
	}

	[Fact]
	public void TripOnDayTwentyTwoSetsTheTripEvent()
	{
		SavedGame(22);
		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_0_0", true);
		Home();
		// The trip needs two clicks and a question before its story starts.
		game.Run("click btn_trip_go", "wait 1", "click btn_trip");
		Assert.Equal("Go on the trip?", Notice());
		game.Run("click two/yes", "wait 1", "click yes", "wait 4");
		Assert.Equal("The sea is so blue!", game.Text("label_mes"));
		game.Run("click btn_next", "click btn_next", "wait 3");
		// The trip sets TRIP_EVENT for girl 0 and leaves the day at 22.
		Assert.True(Bool(Prefs.TRIP_EVENT + 0));
		Assert.Equal("The trip is over.", Notice());
		Assert.Equal(22, Int(Prefs.PLAY_DAY));
	}

	[Fact]
	public void EndingOnDayThirtySixIsNoticedOnTheMainMenu()
	{
		SavedGame(36);
		// Her happy ending needs 90 charm.
		Prefs.setPrefsInt(Prefs.CHARM_SCORE, 60);
		Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, 30);
		Home();
		// On day 36 home opens the ending question, and its "yes" starts the ending story.
		game.Run("click yes", "wait 4");
		Assert.Equal("I'm glad I met you.", game.Text("label_mes"));
		game.Run("click btn_next", "click btn_next", "wait 2", "click illust_end", "wait 3");
		// The ending records group 3's photo for girlNo 1 and returns straight to the main menu.
		// It sets ENDING and PLAY_CHARACTER_NUMBER to -1.
		Assert.Equal(1, Photo(3, 1));
		Assert.Equal("scene_intro_main", Stack());
		Assert.True(Bool(Prefs.ENDING));
		Assert.Equal(-1, Int(Prefs.PLAY_CHARACTER_NUMBER));
		Assert.Equal("Happy ending reached!", Notice());
		// Start now leads to the transfer screen.
		game.Run("click one/yes", "click btn_start", "wait 2");
		Assert.NotNull(Commands.Find("btn_transfer_1"));
	}
}
