/*
 * Record types that XmlSerializer fills from the DataXML tables: date points per girl and day, day
 * entries, and dialog lines. Each XML attribute maps to a public property that keeps its value in
 * a private string. Numeric properties convert with ToString when written and int.Parse when read.
 * A field's initial value therefore decides what a row without that attribute yields. DialogTable
 * defaults every text to empty, its choice scores to 0 and end to -1. DatePointData and DayData
 * start unset, so their numeric getters throw when the attribute was absent.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// One row per girl and day; all three properties are ints parsed from their string fields on every
/// read.
/// </summary>
public class DatePointData
{
	private string mGirlNo;
	private string mDay;
	private string mDatePoint;
	
	public DatePointData ()
	{
	}
	
	[XmlAttribute ("girlNo")]
	public int girlNo {
		set {
			mGirlNo = value.ToString ();
		}
		get {
			return int.Parse (mGirlNo);
		}
	}
	
	[XmlAttribute ("day")]
	public int day {
		set {
			mDay = value.ToString ();
		}
		get {
			return int.Parse (mDay);
		}
	}

	[XmlAttribute ("datePoint")]
	public int datePoint {
		set {
			mDatePoint = value.ToString ();
		}
		get {
			return int.Parse (mDatePoint);
		}
	}
}

/// <summary>
/// day is the only text property here and is returned as stored, while day_no and event_no are
/// parsed on every read.
/// </summary>
public class DayData
{
	private string mDay_no;
	private string mDay;
	private string mEvent_no;
	
	public DayData ()
	{
	}
	
	[XmlAttribute ("day_no")]
	public int day_no {
		set {
			mDay_no = value.ToString ();
		}
		get {
			return int.Parse (mDay_no);
		}
	}
	
	[XmlAttribute ("day")]
	public string day {
		set {
			mDay = value.ToString ();
		}
		get {
			return mDay;
		}
	}
	
	[XmlAttribute ("event_no")]
	public int event_no {
		set {
			mEvent_no = value.ToString ();
		}
		get {
			return int.Parse (mEvent_no);
		}
	}
}

/// <summary>
/// One script line: speaker, text, character, face, background and audio, plus choice fields. The
/// choice fields have three face, tag and score slots but only two ment, name and character slots.
/// </summary>
public class DialogTable
{
	private string mName = string.Empty;
	private string mMent = string.Empty;
	private string mCharacter = string.Empty;
	private string mFace = string.Empty;
	private string mBackground = string.Empty;
	private string mSound_effect = string.Empty;
	private string mBgm = string.Empty;
		
	// 选择框 变量
	private string mName_1 = string.Empty;
	private string mName_2 = string.Empty;
	private string mCharacter_1 = string.Empty;
	private string mCharacter_2 = string.Empty;
	private string mChoice_face_1 = string.Empty;
	private string mChoice_face_2 = string.Empty;
	private string mChoice_face_3 = string.Empty;
	private string mChoice_ment_1 = string.Empty;
	private string mChoice_ment_2 = string.Empty;
	private string mChoice_tag_1 = string.Empty;
	private string mChoice_tag_2 = string.Empty;
	private string mChoice_tag_3 = string.Empty;
	/// <summary>
	/// Scores start as "0", so a line without choices reads as 0 instead of making int.Parse fail.
	/// </summary>
	private string mChoice_score_1 = "0";
	private string mChoice_score_2 = "0";
	private string mChoice_score_3 = "0";
	
	private string mProfile_popup = string.Empty;
	private string mIllust = string.Empty;
	private string mSkinship = string.Empty;
		
	private string mStyle_change = string.Empty;
	/// <summary>
	/// A line without the end attribute reads -1, which separates it from any end value the data
	/// supplies.
	/// </summary>
	private string mEnd = "-1";

	// 음성 시작, 끝 사인 추가
	private string mVoice_start = string.Empty;
	private string mVoice_end = string.Empty;
	
	public DialogTable ()
	{
	}
	
	[XmlAttribute ("name")]
	public string name {
		set {
			mName = value.ToString ();
		}
		get {
			return mName;
		}
	}
	
	[XmlAttribute ("ment")]
	public string ment {
		set {
			mMent = value.ToString ();
		}
		get {
			return mMent;
		}
	}
	
	[XmlAttribute ("character")]
	public string character {
		set {
			mCharacter = value.ToString ();
		}
		get {
			return mCharacter;
		}
	}
	
	[XmlAttribute ("face")]
	public string face {
		set {
			mFace = value.ToString ();
		}
		get {
			return mFace;
		}
	}
	
	/// <summary>
	/// The XML attribute is back_ground while the property is background. The attribute name, not
	/// the property name, is what has to match the data files.
	/// </summary>
	[XmlAttribute ("back_ground")]
	public string background {
		set {
			mBackground = value.ToString ();
		}
		get {
			return mBackground;
		}
	}
	
	[XmlAttribute ("sound_effect")]
	public string sound_effect {
		set {
			mSound_effect = value.ToString ();
		}
		get {
			return mSound_effect;
		}
	}
	
	[XmlAttribute ("bgm")]
	public string bgm {
		set {
			mBgm = value.ToString ();
		}
		get {
			return mBgm;
		}
	}
	
	[XmlAttribute ("name_1")]
	public string name_1 {
		set {
			mName_1 = value.ToString ();
		}
		get {
			return mName_1;
		}
	}
		
	[XmlAttribute ("name_2")]
	public string name_2 {
		set {
			mName_2 = value.ToString ();
		}
		get {
			return mName_2;
		}
	}
	
	[XmlAttribute ("character_1")]
	public string character_1 {
		set {
			mCharacter_1 = value.ToString ();
		}
		get {
			return mCharacter_1;
		}
	}
	
	[XmlAttribute ("character_2")]
	public string character_2 {
		set {
			mCharacter_2 = value.ToString ();
		}
		get {
			return mCharacter_2;
		}
	}	
	
	[XmlAttribute ("choice_face_1")]
	public string choice_face_1 {
		set {
			mChoice_face_1 = value.ToString ();
		}
		get {
			return mChoice_face_1;
		}
	}
		
	[XmlAttribute ("choice_face_2")]
	public string choice_face_2 {
		set {
			mChoice_face_2 = value.ToString ();
		}
		get {
			return mChoice_face_2;
		}
	}
	
	[XmlAttribute ("choice_face_3")]
	public string choice_face_3 {
		set {
			mChoice_face_3 = value.ToString ();
		}
		get {
			return mChoice_face_3;
		}
	}
		
	[XmlAttribute ("choice_ment_1")]
	public string choice_ment_1 {
		set {
			mChoice_ment_1 = value.ToString ();
		}
		get {
			return mChoice_ment_1;
		}
	}
		
	[XmlAttribute ("choice_ment_2")]
	public string choice_ment_2 {
		set {
			mChoice_ment_2 = value.ToString ();
		}
		get {
			return mChoice_ment_2;
		}
	}
		
	[XmlAttribute ("choice_tag_1")]
	public string choice_tag_1 {
		set {
			mChoice_tag_1 = value.ToString ();
		}
		get {
			return mChoice_tag_1;
		}
	}
		
	[XmlAttribute ("choice_tag_2")]
	public string choice_tag_2 {
		set {
			mChoice_tag_2 = value.ToString ();
		}
		get {
			return mChoice_tag_2;
		}
	}
	
	[XmlAttribute ("choice_tag_3")]
	public string choice_tag_3 {
		set {
			mChoice_tag_3 = value.ToString ();
		}
		get {
			return mChoice_tag_3;
		}
	}
	
	/// <summary>
	/// Because the property is an int, XmlSerializer already fails on non-numeric score text while
	/// reading the file, before this setter runs.
	/// </summary>
	[XmlAttribute ("choice_score_1")]
	public int choice_score_1 {
		set {
			mChoice_score_1 = value.ToString ();
		}
		get {
			return int.Parse (mChoice_score_1);
		}
	}
		
	[XmlAttribute ("choice_score_2")]
	public int choice_score_2 {
		set {
			mChoice_score_2 = value.ToString ();
		}
		get {
			return int.Parse (mChoice_score_2);
		}
	}
	
	[XmlAttribute ("choice_score_3")]
	public int choice_score_3 {
		set {
			mChoice_score_3 = value.ToString ();
		}
		get {
			return int.Parse (mChoice_score_3);
		}
	}
		
	[XmlAttribute ("profile_popup")]
	public string profile_popup {
		set {
			mProfile_popup = value.ToString ();
		}
		get {
			return mProfile_popup;
		}
	}
		
	[XmlAttribute ("illust")]
	public string illust {
		set {
			mIllust = value.ToString ();
		}
		get {
			return mIllust;
		}
	}
	
	[XmlAttribute ("skinship")]
	public string skinship {
		set {
			mSkinship = value.ToString ();
		}
		get {
			return mSkinship;
		}
	}
	
	[XmlAttribute ("style_change")]
	public string style_change {
		set {
			mStyle_change = value.ToString ();
		}
		get {
			return mStyle_change;
		}
	}
		
	/// <summary>
	/// Parsed on every read from mEnd, which starts at "-1".
	/// </summary>
	[XmlAttribute ("end")]
	public int end {
		set {
			mEnd = value.ToString ();
		}
		get {
			return int.Parse (mEnd);
		}
	}

	//음성 시작, 끝 사인 추가
	[XmlAttribute ("voice_start")]
	public string voice_start {
		set {
			mVoice_start = value.ToString ();
		}
		get {
			return mVoice_start;
		}
	}

	[XmlAttribute ("voice_end")]
	public string voice_end {
		set {
			mVoice_end = value.ToString ();
		}
		get {
			return mVoice_end;
		}
	}
}
