/*
 * Loads game data from XML and keeps the per-girl and photo save progress. Tables and story
 * scripts come from paths of the form DataXML/<Localization.language>/..., which are read with
 * XmlParser's first flag false. Each result is either returned to the caller or handed to the
 * DataInfo singleton. Every dialog loader that stores its result replaces the same DataInfo dialog
 * list, so only the most recently loaded script is held. The save files GirlData.xml and
 * PhotoData.xml live under Application.persistentDataPath and are read with that flag true. Each
 * save file follows the order create, get, set: create seeds the file, get loads it into DataInfo,
 * and set edits that loaded list and writes it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataPaser : ClassSingleton<DataPaser>
{
	public DataPaser ()
	{
	}

	/// <summary>
	/// Joins path and dirName with a slash and creates that directory if it is missing. For path
	/// "base" and dirName "cache" it ensures "base/cache" exists and returns only "cache", so a
	/// caller that needs the full location must rebuild it.
	/// </summary>
	public string makeDirectory (string path, string dirName)
	{
		string myFolders = string.Format ("{0}/{1}", path, dirName);
		
		System.IO.DirectoryInfo myFolderInfo = new System.IO.DirectoryInfo (myFolders);
		if (myFolderInfo.Exists == false) {
			myFolderInfo.Create ();
		}
		
		return dirName;
	}

	/// <summary>
	/// Returns the parsed list instead of storing it in DataInfo, unlike the other dialog loaders.
	/// fileName is placed directly under the language folder.
	/// </summary>
	public List<DialogTable> loadStory (string fileName)
	{
		string path = string.Format ("DataXML/{0}/{1}",Localization.language,fileName);
		List<DialogTable> list = XmlParser.Read<DialogTable> (path, false, false, false);
		return list;
	}

	/// <summary>
	/// Localization.language is read at call time, so calling again after a language change loads
	/// the other language's table and replaces DataInfo's list.
	/// </summary>
	public void getDatePointData ()
	{
		List<DatePointData> dataList = XmlParser.Read<DatePointData> (string.Format ("DataXML/{0}/DatePointData/DatePointData",Localization.language), false, false, false);
		ClassSingleton<DataInfo>.Instance.setDatePointDataList (dataList);
	}

	public void getDayData ()
	{
		List<DayData> dataList = XmlParser.Read<DayData> (string.Format ("DataXML/{0}/Day/DayData",Localization.language), false, false, false);
		ClassSingleton<DataInfo>.Instance.setDayDataList (dataList);
	}

	public void getSkinshipBtnData ()
	{
		List<SkinshipBtnData> dataList = XmlParser.Read<SkinshipBtnData> (string.Format ("DataXML/{0}/Skinship/SkinshipBtnData",Localization.language), false, false, false);
		ClassSingleton<DataInfo>.Instance.setSkinshipBtnDataList (dataList);
	}

	public void getBikiniSkinshipBtnData ()
	{
		List<SkinshipBtnData> dataList = XmlParser.Read<SkinshipBtnData> (string.Format ("DataXML/{0}/Skinship/BikiniSkinshipBtnData",Localization.language), false, false, false);
		ClassSingleton<DataInfo>.Instance.setBikiniSkinshipBtnDataList (dataList);
	}



	public void getPrologueStory ()
	{
		string path = string.Format ("DataXML/{0}/prologue",Localization.language);
		List<DialogTable> list = XmlParser.Read<DialogTable> (path, false, false, false);
		ClassSingleton<DataInfo>.Instance.setDialogTableList (list);
	}

	/// <summary>
	/// Numbers are inserted as given, with no range check. For example, girlNo 2 and dayNo 3 give
	/// DataXML/&lt;language&gt;/School/girl2_school3.
	/// </summary>
	public void getSchoolStory (int girlNo, int dayNo)
	{
		string path = string.Format ("DataXML/{0}/School/girl{1}_school{2}",Localization.language, girlNo, dayNo);
		List<DialogTable> list = XmlParser.Read<DialogTable> (path, false, false, false);
		ClassSingleton<DataInfo>.Instance.setDialogTableList (list);
	}

	public void getDateStory (int girlNo, string dateTitle)
	{
		string path = string.Format ("DataXML/{0}/Date/girl{1}_date_{2}",Localization.language, girlNo, dateTitle);
		List<DialogTable> list = XmlParser.Read<DialogTable> (path, false, false, false);
		ClassSingleton<DataInfo>.Instance.setDialogTableList (list);
	}

	public void getWalkStory (int girlNo, int type, bool lastDay)
	{
		string path = string.Empty;
		
		// On the last day, girlNo and type are ignored and the single shared walk_noevent script
		// is loaded for every girl.
		if (lastDay == true) {
			path = string.Format ("DataXML/{0}/Walk/walk_noevent",Localization.language);
		} else {
			path = string.Format ("DataXML/{0}/Walk/girl{1}_walk_{2}",Localization.language, girlNo, type);
		}
		
		List<DialogTable> list = XmlParser.Read<DialogTable> (path, false, false, false);
		ClassSingleton<DataInfo>.Instance.setDialogTableList (list);
		
	}

	public void getGoodbyeStory (int girlNo)
	{
		string path = string.Format ("DataXML/{0}/Goodbye/girl{1}_goodbye",Localization.language, girlNo);
		List<DialogTable> list = XmlParser.Read<DialogTable> (path, false, false, false);
		ClassSingleton<DataInfo>.Instance.setDialogTableList (list);
	}

	public void getEventStory (int girlNo)
	{
		string path = string.Format ("DataXML/{0}/Event/girl{1}_event",Localization.language, girlNo);
		List<DialogTable> list = XmlParser.Read<DialogTable> (path, false, false, false);		
		ClassSingleton<DataInfo>.Instance.setDialogTableList (list);
	}

	public void getEndingStory (int girlNo)
	{
		string path = string.Empty;
		
		// The static Story_Date_Manager.endingFlag alone chooses the happy or the normal ending
		// script, so it must be settled before this call.
		if (Story_Date_Manager.endingFlag == true) {
			path = string.Format ("DataXML/{0}/Ending/girl{1}_ending_happy",Localization.language, girlNo);
		} else {
			path = string.Format ("DataXML/{0}/Ending/girl{1}_ending_normal",Localization.language, girlNo);
		}
		List<DialogTable> list = XmlParser.Read<DialogTable> (path, false, false, false);	
		ClassSingleton<DataInfo>.Instance.setDialogTableList (list);
	}

	/// <summary>
	/// Seeds GirlData.xml only when the file does not exist yet. The seed holds six records with
	/// girlNo 1 to 6 and buyLook and lookChange at 0. An existing file is left untouched, whatever
	/// it contains.
	/// </summary>
	public void createGirlData ()
	{
		string path = Application.persistentDataPath + "/" + "GirlData" + ".xml";
		
		if (System.IO.File.Exists (path) == false) {
			List<GirlData> gd = new List<GirlData> ();
			
			for (int i = 1; i <= 6; ++i) {

				GirlData g = new GirlData ();
				g.girlNo = i;
				g.buyLook = 0;
				g.lookChange = 0;
				
				gd.Add (g);
			}
			
			XmlParser.Write<GirlData> (gd, path, true, true, true, false);
		}

	}

	/// <summary>
	/// Relies on createGirlData having produced the file. The loaded list replaces DataInfo's girl
	/// list, which setGirlData later edits.
	/// </summary>
	public void getGirlData ()
	{
		string path = Application.persistentDataPath + "/" + "GirlData" + ".xml";
		List<GirlData> gd = XmlParser.Read<GirlData> (path, true, false, false);
		
		
		ClassSingleton<DataInfo>.Instance.setGirlDataList (gd);
	}

	/// <summary>
	/// Works on the list last stored in DataInfo, so getGirlData must have run first. Every entry
	/// whose girlNo equals gd.girlNo has gd's buyLook and lookChange copied into it in place. If no
	/// entry matches, the data stays the same but the file is still rewritten.
	/// </summary>
	public void setGirlData (GirlData gd)
	{
		string path = Application.persistentDataPath + "/" + "GirlData" + ".xml";
		List<GirlData> list = ClassSingleton<DataInfo>.Instance.getGirlDataList ();
		
		List<GirlData> data = new List<GirlData> ();
		
		foreach (GirlData g in list) {
			if (g.girlNo == gd.girlNo) {
			
				g.girlNo = gd.girlNo;
				g.buyLook = gd.buyLook;
				g.lookChange = gd.lookChange;
			}
			data.Add (g);
		}
		
		// The whole list is written to disk before DataInfo receives the rebuilt list, so the file
		// and memory end up holding the same entries.
		XmlParser.Write<GirlData> (data, path, true, true, true, false);
		
		ClassSingleton<DataInfo>.Instance.setGirlDataList (data);
	}

	/// <summary>
	/// Returns the talk list without storing it. With eventFlag set, the day slot becomes "gift":
	/// girlNo 1 gives kakaotalk_girl1_gift whatever dayNo is. Without it, girlNo 1 and dayNo 3 give
	/// kakaotalk_girl1_3.
	/// </summary>
	public List<TalkData> getTalkData (int girlNo, int dayNo, bool eventFlag)
	{
	
		string path = string.Empty;
		if (eventFlag == true) {
			path = string.Format ("DataXML/{0}/Talk/kakaotalk_girl{1}_{2}",Localization.language, girlNo, "gift");

		} else {
			path = string.Format ("DataXML/{0}/Talk/kakaotalk_girl{1}_{2}",Localization.language, girlNo, dayNo);
		}
		
		
		return XmlParser.Read<TalkData> (path, false, false, false);
	}

	/// <summary>
	/// Makes sure PhotoData.xml exists and includes group 4. A new file gets 4 groups times 5
	/// girls, which is 20 entries ordered group by group, with girlNo 1 to 5 and have 0.
	/// </summary>
	public void createPhotoData ()
	{
		string path = Application.persistentDataPath + "/" + "PhotoData" + ".xml";
		
		if (System.IO.File.Exists (path) == false) {
			List<PhotoData> photoList = new List<PhotoData> ();

			for (int j = 1; j <= 4; ++j) {
				for (int i = 1; i <= 5; ++i) {
					PhotoData p = new PhotoData ();
					p.groupNo = j;
					p.girlNo = i;
					p.have = 0;
					photoList.Add (p);
				}
			}
			
			XmlParser.Write<PhotoData> (photoList, path, true, true, true, false);

		} else {
			// For an existing file, a single entry with groupNo 4 is enough to skip the addition,
			// and the scan stops at the first match.
			bool hasGroup4 = false;
			List<PhotoData> photoList = XmlParser.Read<PhotoData> (path, true, false, false);
			for (int i = 0; i < photoList.Count; ++i) {
				if (photoList[i].groupNo == 4) {
					hasGroup4 = true;
					break;
				}
			}

			if (hasGroup4 == false) {
				List<PhotoData> group4Photos = new List<PhotoData> ();
				for (int i = 1; i <= 5; ++i) {
					PhotoData p = new PhotoData ();
					p.groupNo = 4;
					p.girlNo = i;
					p.have = 0;
					group4Photos.Add (p);
				}

				// Unlike the other writes, this call passes false as the first flag and hands over
				// only the five new group 4 entries. What that flag does to the existing file is
				// decided inside XmlParser.
				XmlParser.Write<PhotoData> (group4Photos, path, false, true, true, false);
			}
		}
	}
	
	public void getPhotoData ()
	{
		string path = Application.persistentDataPath + "/" + "PhotoData" + ".xml";
		List<PhotoData> photoList = XmlParser.Read<PhotoData> (path, true, false, false);
		
		
		ClassSingleton<DataInfo>.Instance.setPhotoDataList (photoList);
	}
	
	/// <summary>
	/// Does the same in-place update and full rewrite as setGirlData, but an entry matches only
	/// when both groupNo and girlNo equal pd's. getPhotoData must have filled DataInfo first.
	/// </summary>
	public void setPhotoData (PhotoData pd)
	{
		string path = Application.persistentDataPath + "/" + "PhotoData" + ".xml";
		List<PhotoData> list = ClassSingleton<DataInfo>.Instance.getPhotoDataList ();
		
		List<PhotoData> data = new List<PhotoData> ();
		
		foreach (PhotoData g in list) {
			if (g.groupNo == pd.groupNo && g.girlNo == pd.girlNo) {
			
				g.groupNo = pd.groupNo;
				g.girlNo = pd.girlNo;
				g.have = pd.have;
			}
			data.Add (g);
		}
		
		XmlParser.Write<PhotoData> (data, path, true, true, true, false);
		
		ClassSingleton<DataInfo>.Instance.setPhotoDataList (data);
	}
	
	/// <summary>
	/// Replaces the shared dialog list, so any script loaded earlier is no longer held by DataInfo.
	/// </summary>
	public void getSummerDateStory (int girlNo)
	{
		string path = string.Format ("DataXML/{0}/Summer/girl{1}_summer",Localization.language, girlNo);
		List<DialogTable> list = XmlParser.Read<DialogTable> (path, false, false, false);	
		ClassSingleton<DataInfo>.Instance.setDialogTableList (list);
		
	}
	
	
}
