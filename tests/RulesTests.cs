// The rules the jobs rest on, through the game's own classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static TestGame;

public class RulesTests : IDisposable
{
	readonly TestGame game = new TestGame();

	public void Dispose()
	{
		game.Dispose();
	}

	[Fact]
	public void DataResetRebuildsLookScoreAndMovesToNextGirl()
	{
		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		Prefs.setPrefsInt(Prefs.MEN_ITEM_ON + "_0", 2);
		foreach (string item in new string[] { "_1_0", "_1_1", "_1_3", "_0_4" }) {
			Prefs.setPrefsBoolean(Prefs.MEN_ITEM + item, true);
		}
		Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, 90);
		Prefs.setPrefsInt(Prefs.CHARM_SCORE, 40);
		Prefs.setPrefsBoolean(Prefs.DATE_CLEAR + 4, true);
		Prefs.setPrefsBoolean(Prefs.DATE_STEP + 2, true);
		Prefs.setPrefsBoolean(Prefs.ONCE_PLAY + 0, true);

		// Base 30 for wearing this girl's outfit after the prologue, 10 for each owned hair but the first.
		Prefs.dataReset(2);
		Assert.Equal(50, Int(Prefs.LOOK_CHARM_SCORE));
		Assert.False(PlayerPrefs.HasKey(Prefs.CHARM_SCORE));
		Assert.False(Prefs.getPrefsBoolean(Prefs.DATE_CLEAR + 4) || Prefs.getPrefsBoolean(Prefs.DATE_STEP + 2) || Prefs.getPrefsBoolean(Prefs.ONCE_PLAY + 0));
		Assert.All(Enumerable.Range(0, 5), i => Assert.True(Prefs.getPrefsBoolean(Prefs.TRANSFER_OPEN + i)));
		Assert.Equal(new int[] { 3, 2, 1, 1 }, new int[] { Int(Prefs.NEXT_WEEK_GIRL_NO), Int(Prefs.PLAY_CHARACTER_NUMBER), Int(Prefs.PLAY_DAY), Int(Prefs.PLAY_STEP) });

		// Another girl's outfit gives no base; after the last girl comes the first.
		Prefs.dataReset(4);
		Assert.Equal(20, Int(Prefs.LOOK_CHARM_SCORE));
		Assert.Equal(0, Int(Prefs.NEXT_WEEK_GIRL_NO));

		Prefs.setPrefsBoolean(Prefs.PROLOGUE, false);
		Prefs.dataReset(2);
		Assert.Equal(20, Int(Prefs.LOOK_CHARM_SCORE));
	}

	[Fact]
	public void LookEquipAddsAndTakesBackCharm()
	{
		// Home's charm label only: the script is left disabled so the home screen does not start.
		GameObject homeObject = Build.Node(null, "home", false);
		HomeScript home = homeObject.AddComponent<HomeScript>();
		home.enabled = false;
		home.label_charm_persent = Build.Label(homeObject, "charm");
		homeObject.SetActive(true);
		itemScript item = Build.Add<itemScript>(null, "item", false);
		// A row's type, set by setItemData from its list; the rows are not laid out here.
		FieldInfo itemType = typeof(itemScript).GetField("mItemType", BindingFlags.NonPublic | BindingFlags.Instance);
		Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, 1);
		Prefs.setPrefsInt(Prefs.CHARM_SCORE, 100);

		item.lookEquip(0, 1, true);
		Assert.Equal(30, Int(Prefs.LOOK_CHARM_SCORE));
		Assert.Equal("65", home.label_charm_persent.text);
		// Taking her outfit off takes the 30 back, not below 0; changing another outfit changes nothing.
		Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, 10);
		item.lookEquip(0, 3, false);
		Assert.Equal(0, Int(Prefs.LOOK_CHARM_SCORE));
		Assert.Equal(3, Int(Prefs.MEN_ITEM_ON + "_0"));
		Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, 40);
		item.lookEquip(0, 4, false);
		Assert.Equal(40, Int(Prefs.LOOK_CHARM_SCORE));

		itemType.SetValue(item, 1);
		item.lookEquip(1, 2, true);
		Assert.Equal(50, Int(Prefs.LOOK_CHARM_SCORE));
		item.lookEquip(1, 3, false);
		Assert.Equal(50, Int(Prefs.LOOK_CHARM_SCORE));
		Assert.Equal(3, Int(Prefs.MEN_ITEM_ON + "_1"));
		Assert.Equal(4, Int(Prefs.MEN_ITEM_ON + "_0"));
		Assert.Equal("75", home.label_charm_persent.text);
	}

	// The date choice screen as laid out, awake but not started; buttonSetting is then run once.
	static string[] DateButtons()
	{
		dateStageScript d = null;
		Engine.Boot(() => {
			d = Build.Add<dateStageScript>(null, "dates");
			d.goldTxt = Build.Label(d.gameObject, "gold");
			d.titleTxt = Build.Label(d.gameObject, "title");
			d.sp_date_box = Build.Node(d.gameObject, "sp_date_box");
			for (int i = 1; i <= 5; i++) {
				GameObject b = Build.Add<UISprite>(d.sp_date_box, "btn_date_" + i).gameObject;
				Build.Label(b, "Label_title");
				Build.Label(Build.Add<UISprite>(b, "sp_gold").gameObject, "Label_gold");
				Build.Node(b, "lock", false);
				Build.Node(b, "special", false);
			}
		});
		d.buttonSetting();
		return Enumerable.Range(1, 5).Select(i => {
			Transform b = d.sp_date_box.transform.Find("btn_date_" + i);
			GameObject gold = b.Find("sp_gold").gameObject;
			return (gold.activeSelf ? "g" + gold.transform.Find("Label_gold").GetComponent<UILabel>().text : "")
				+ (b.Find("lock").gameObject.activeSelf ? "l" : "") + (b.Find("special").gameObject.activeSelf ? "s" : "")
				+ (b.GetComponent<UISprite>().spriteName == "btn_p9_2" ? "*" : "");
		}).ToArray();
	}

	[Fact]
	public void DateButtonsShowOpenClearedAndSpecial()
	{
		ClassSingleton<DataPaser>.Instance.getDayData();
		ClassSingleton<DataPaser>.Instance.createGirlData();
		Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, 1);
		Prefs.setPrefsBoolean(Prefs.DATE_OPEN + "_1_0", true);
		Prefs.setPrefsBoolean(Prefs.DATE_OPEN + "_0_2", true);
		Prefs.setPrefsBoolean(Prefs.DATE_CLEAR + 3, true);
		Prefs.setPrefsBoolean(Prefs.DATE_STEP + 4, true);
		// Girl 1's special date is the second.
		Assert.Equal(new string[] { "", "l*", "g1000", "l", "" }, DateButtons());

		// With the look bought for this girl (girlNo 2), the special date is playable.
		ClassSingleton<DataPaser>.Instance.setGirlData(new GirlData { girlNo = 2, buyLook = 1, lookChange = 0 });
		Assert.Equal("s*", DateButtons()[1]);
	}

	[Fact]
	public void PopupsCloseLastFirstAndCallBack()
	{
		Popup p = Build.Add<Popup>(null, "Popup");
		GameObject Pop(string name) {
			GameObject go = Build.Node(p.gameObject, name, false);
			Build.Add<TweenColor>(go, "bg");
			Build.Add<TweenScale>(go, "boxGroup");
			return go;
		}
		p.notice = Pop("notice");
		GameObject box = p.notice.transform.Find("boxGroup").gameObject;
		UILabel comment = Build.Label(box, "comment");
		GameObject buttons = Build.Node(box, "btnGroup");
		GameObject one = Build.Node(buttons, "one");
		GameObject two = Build.Node(buttons, "two");
		p.sound = Pop("sound");
		List<string> calls = new List<string>();

		// Closing the notice reopens it with one button: it is hidden before its callback runs.
		p.OpenPopUP("notice", "first", (ok, caller) => {
			calls.Add("notice " + ok + " " + caller);
			p.OpenPopUP("notice", "second");
		}, 7, true);
		Assert.Equal("first", comment.text);
		Assert.False(one.activeSelf);
		Assert.True(two.activeSelf);
		p.OpenPopUP("sound", null, (ok, caller) => calls.Add("sound " + ok));
		p.OpenPopUP("Sound");
		Assert.True(p.sound.activeSelf && p.notice.activeSelf);

		p.OnClick(Build.Node(two, "yes"));
		Assert.False(p.sound.activeSelf);
		Assert.True(p.notice.activeSelf);
		p.OnClick(Build.Node(two, "close"));
		Assert.Equal(new string[] { "sound True", "notice False 7" }, calls);
		Assert.True(p.notice.activeSelf);
		Assert.Equal("second", comment.text);
		Assert.True(one.activeSelf);
		Assert.False(two.activeSelf);
		p.ClosPopUP(true);
		p.ClosPopUP(true);
		Assert.False(p.notice.activeSelf);
		Assert.Equal(2, calls.Count);
	}

	static System.Collections.IEnumerator Fade(GameObject unused, float seconds)
	{
		yield return new WaitForSeconds(seconds);
	}

	[Fact]
	public void SceneManagerKeepsItsStack()
	{
		BCSceneManager m = BCSceneManager.Instance;
		foreach (string name in new string[] { "a", "b", "c", "d" }) {
			Engine.RegisterScene(name, () => Build.Add<BCScene>(null, name));
		}
		// The stack from the top, then the scene roots that exist: only the top scene is kept loaded.
		string Do(BCSceneManager.ACTION action, string name, string under = null) {
			Assert.True(under == null ? m.Action(action, name) : m.Action(action, under, name));
			Engine.Frame();
			return State();
		}
		string State() {
			m.LogStack();
			return Engine.Output[Engine.Output.Count - 1].Trim() + " | " + string.Join(" ", Engine.Roots.Select(g => g.name).Where(n => n.Length == 1));
		}
		Assert.Equal("a | a", Do(BCSceneManager.ACTION.ACTION_PUSH, "a"));
		Assert.Equal("b a | b", Do(BCSceneManager.ACTION.ACTION_PUSH, "b"));
		// A scene already in the stack is not pushed again.
		Assert.Equal("b a | b", Do(BCSceneManager.ACTION.ACTION_PUSH, "b"));
		Assert.Equal("c a | c", Do(BCSceneManager.ACTION.ACTION_REPLACE, "c"));
		Do(BCSceneManager.ACTION.ACTION_PUSH, "b");
		Assert.Equal("d a | d", Do(BCSceneManager.ACTION.ACTION_INSERT, "d", "a"));
		Do(BCSceneManager.ACTION.ACTION_PUSH, "b");
		Assert.Equal("c b d a | c", Do(BCSceneManager.ACTION.ACTION_PUSH, "c"));
		Assert.Equal("a | a", Do(BCSceneManager.ACTION.ACTION_POPFORNAME, "a"));
		// Refresh makes the top scene again, or loads another in its place.
		GameObject a = GameObject.Find("a");
		Assert.Equal("a | a", Do(BCSceneManager.ACTION.ACTION_REFRESH, "a"));
		Assert.NotSame(a, GameObject.Find("a"));
		Assert.Equal("d | d", Do(BCSceneManager.ACTION.ACTION_REFRESH, "d"));

		// While a change runs (here a one-second fade), every new request is refused.
		m.onFadeIn = Fade;
		Assert.True(m.Action(BCSceneManager.ACTION.ACTION_PUSH, "b", null, 1f));
		Engine.Frame();
		Assert.False(m.Action(BCSceneManager.ACTION.ACTION_REPLACE, "c"));
		Assert.Equal("b d | d", State());
		Engine.Run(1.1f);
		Assert.Equal("b d | b", State());
	}

	[Fact]
	public void SaveFilesAreWrittenAppendedAndRead()
	{
		DataPaser data = ClassSingleton<DataPaser>.Instance;
		data.createGirlData();
		data.getGirlData();
		data.setGirlData(new GirlData { girlNo = 3, buyLook = 1, lookChange = 1 });
		data.createGirlData();
		data.getGirlData();
		Assert.Equal("1:0:0 2:0:0 3:1:1 4:0:0 5:0:0 6:0:0", string.Join(" ", ClassSingleton<DataInfo>.Instance.getGirlDataList().Select(g => g.girlNo + ":" + g.buyLook + ":" + g.lookChange)));

		// A save from before the fourth photo group gets that group added behind its own entries.
		File.WriteAllText(Path.Combine(game.DataPath, "PhotoData.xml"), "<Root><PhotoData groupNo=\"1\" girlNo=\"2\" have=\"1\" /></Root>");
		data.createPhotoData();
		data.createPhotoData();
		data.getPhotoData();
		Assert.Equal("1:2:1 4:1:0 4:2:0 4:3:0 4:4:0 4:5:0", string.Join(" ", ClassSingleton<DataInfo>.Instance.getPhotoDataList().Select(d => d.groupNo + ":" + d.girlNo + ":" + d.have)));
	}

	[Fact]
	public void JsonFieldOfFirstItem()
	{
		WWWNetwork net = ClassSingleton<WWWNetwork>.Instance;
		JSONObject json = new JSONObject("{\"Item\":[{\"servertime\":\"2026-12-14 09:00:00\",\"msg\":\"\"},{\"msg\":\"second\"}]}");
		Assert.Equal("2026-12-14 09:00:00", net.GetJsonField(json, "servertime"));
		Assert.Equal("0", net.GetJsonField(json, "msg"));
		Assert.Equal("0", net.GetJsonField(json, "msgcode"));
		Assert.Equal("", net.GetJsonField(new JSONObject("{\"code\":\"0000\"}"), "servertime"));
		Assert.Equal("", net.GetJsonField(null, "servertime"));
	}

	[Fact]
	public void CipherRoundTrip()
	{
		AES256Cipher aes = ClassSingleton<AES256Cipher>.Instance;
		string text = "<GirlData girlNo=\"1\" /> 김유미 1000";
		string secret = aes.AES_encrypt(text);
		Assert.DoesNotContain("GirlData", secret);
		Assert.Equal(text, aes.AES_decrypt(secret));
	}

	[Fact]
	public void BikiniFlagFromSaveAndSpecialDates()
	{
		game_play_script play = Build.Add<game_play_script>(null, "play", false);
		bool Bikini(int girl) {
			return (bool)typeof(game_play_script).GetMethod("checkBikiniFlag", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(play, new object[] { girl });
		}
		void Set(string flag) {
			typeof(game_play_script).GetField(flag, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(play, true);
		}
		Prefs.setPrefsBoolean(Prefs.GIRL_BIKINI_ON + "_2", true);
		Assert.True(Bikini(2));
		Assert.False(Bikini(1));
		// The summer date puts every girl in a swimsuit; a special date takes it off, whatever else says.
		Set("bikiniSpecialDateFlag");
		Assert.True(Bikini(1));
		Set("specialDateFlag");
		Assert.False(Bikini(1));
		Assert.False(Bikini(2));
	}

	[Fact]
	public void CouponCodeIsUpperCasedAndDashedInFours()
	{
		game.Start();
		string code = null;
		foreach (JsonNode c in JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StandInServerData", "coupons.json"))).AsArray()) {
			if ((int)c["rewards"][0]["compIdx"] == 0 && DateTime.Parse((string)c["endDate"]) > DateTime.Now) {
				code = (string)c["code"];
				break;
			}
		}
		CouponEvent coupon = Popup.Instance.coupon.GetComponent<CouponEvent>();
		List<string> seen = new List<string>();
		CouponManager.Instance.OnReward += rewards => seen.Add("reward " + rewards[0].compCnt);
		CouponManager.Instance.OnFailed += (failCode, desc) => seen.Add(failCode);
		// Typed in small letters without dashes, then with a dash out of place: the same coupon twice.
		string plain = code.Replace("-", "").ToLowerInvariant();
		foreach (string typed in new string[] { plain, plain.Insert(2, "-") }) {
			coupon.mInputText.value = typed;
			coupon.CheckCoupon();
			game.Run("wait 1");
		}
		Assert.Equal(2, seen.Count);
		Assert.StartsWith("reward ", seen[0]);
		Assert.Equal("CEA", seen[1]);
	}
}
