// The game's data: every story and talk the loaders build for the TW language and girls 1 to 5.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DataTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test and calls Dispose after it, so each test gets its
	/// own TestGame.
	/// </summary>
	readonly TestGame game = new TestGame();

	public void Dispose()
	{
		game.Dispose();
	}

	[Fact]
	public void EveryStoryTheLoadersBuildLoadsAndEnds()
	{
		Localization.language = "TW";
		DataPaser data = ClassSingleton<DataPaser>.Instance;
		// Each readable key doubles as the assertion message, so a failure names its load.
		Dictionary<string, Action> loads = new Dictionary<string, Action>();
		loads["prologue"] = data.getPrologueStory;
		loads["walk_noevent"] = () => data.getWalkStory(1, 1, true);
		for (int girl = 1; girl <= 5; girl++) {
			// Copies of the loop variables keep each lambda on its own girl and day; capturing
			// girl or day directly would run every lambda with the final values 6 and 36.
			int g = girl;
			for (int day = 1; day <= 35; day++) {
				int d = day;
				if (Array.IndexOf(Strings.WALK_DAY_LIST, d) < 0 && Array.IndexOf(Strings.SATURDAY_LIST, d) < 0) {
					loads["school " + g + " " + d] = () => data.getSchoolStory(g, d);
				}
			}
			for (int i = 0; i < 5; i++) {
				string title = ClassSingleton<StringDatas>.Instance.DATE_LIST_FILE_NAME[g - 1, i];
				loads["date " + g + " " + title] = () => data.getDateStory(g, title);
			}
			loads["walk 1 " + g] = () => data.getWalkStory(g, 1, false);
			loads["walk 2 " + g] = () => data.getWalkStory(g, 2, false);
			loads["goodbye " + g] = () => data.getGoodbyeStory(g);
			loads["event " + g] = () => data.getEventStory(g);
			loads["summer " + g] = () => data.getSummerDateStory(g);
			loads["happy ending " + g] = () => { Story_Date_Manager.endingFlag = true; data.getEndingStory(g); };
			loads["normal ending " + g] = () => { Story_Date_Manager.endingFlag = false; data.getEndingStory(g); };
		}
		foreach (KeyValuePair<string, Action> load in loads) {
			load.Value();
			// The loaders' return values are not checked; the story is read from the DataInfo
			// singleton right after each load.
			List<DialogTable> story = ClassSingleton<DataInfo>.Instance.getDialogTableList();
			// A story passes when it has more than one entry and its last DialogTable has end
			// equal to 10.
			Assert.True(story.Count > 1 && story[story.Count - 1].end == 10, load.Key);
		}
		for (int girl = 1; girl <= 5; girl++) {
			foreach (int day in Strings.KAKAO_TALK_DAY) {
				Assert.True(data.getTalkData(girl, day, false).Count > 1, "talk " + girl + " " + day);
			}
		}
	}
}
