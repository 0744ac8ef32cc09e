/*
 * Tables of display strings and date titles, nearly all filled from Localization.Get when they are
 * initialized. DATE_LIST_FILE_NAME has five rows, and each row holds the same five titles in a
 * different order. DATE_LIST_NAME follows that order cell by cell, using one text key per title:
 * baseball text_46, dessert text_47, cinema text_48, train text_49, petdog text_50. For example,
 * row 1 column 0 is cinema in one table and text_48 in the other, so the two tables must be
 * reordered together.
 */
using UnityEngine;

/// <summary>
/// DATE_LIST_NAME is static and is filled once, when the class is initialized. The instance tables
/// are filled when the singleton instance is constructed. Both capture the language active at that
/// moment, and their strings do not change afterwards. PREVIEW_CHARACTER_PROFILE is 3 by 5 with
/// column 0 empty in every row, and CHARACTER_PROFILE is 2 by 5.
/// </summary>
public class StringDatas : ClassSingleton<StringDatas>  
{
	public StringDatas ()
	{
	}
	
	/// <summary>
	/// The date list file name.
	/// </summary>
	public string[,] DATE_LIST_FILE_NAME = new string[,] {
		{ "baseball", "dessert", "cinema", "train", "petdog" },
		{ "cinema", "petdog", "train", "baseball", "dessert"},
		{ "train", "dessert", "baseball", "petdog", "cinema"},
		{ "train", "dessert", "baseball", "cinema", "petdog",},
		{ "baseball", "petdog", "cinema", "dessert", "train"},
	};
	
    // 데이트 리스트 넘겨주기
	public static string[,] DATE_LIST_NAME = new string[,] {
		{ Localization.Get("text_46",true), Localization.Get("text_47",true), Localization.Get("text_48",true), Localization.Get("text_49",true), Localization.Get("text_50",true) },//0 恵留
		{ Localization.Get("text_48",true),Localization.Get("text_50",true), Localization.Get("text_49",true), Localization.Get("text_46",true), Localization.Get("text_47",true)},//1 美月
		{ Localization.Get("text_49",true), Localization.Get("text_47",true),Localization.Get("text_46",true), Localization.Get("text_50",true), Localization.Get("text_48",true)},//2 水遊
		{ Localization.Get("text_49",true),Localization.Get("text_47",true), Localization.Get("text_46",true), Localization.Get("text_48",true), Localization.Get("text_50",true),},//3 愛理
		{ Localization.Get("text_46",true),Localization.Get("text_50",true), Localization.Get("text_48",true), Localization.Get("text_47",true), Localization.Get("text_49",true)}, //4 優木
	};
	
    //무려아이템 이름 정보
	public string[,] MEN_ITEM_NAME = new string[,] {
		{Localization.Get("text_04",true),Localization.Get("text_05",true),Localization.Get("text_06",true),Localization.Get("text_07",true),Localization.Get("text_08",true)},
		{Localization.Get("text_09",true),Localization.Get("text_10",true),Localization.Get("text_11",true),Localization.Get("text_12",true),Localization.Get("text_13",true)},
		{Localization.Get("text_14",true),Localization.Get("text_15",true),Localization.Get("text_16",true),Localization.Get("text_17",true),Localization.Get("text_18",true)}
	};
	
    //프리뷰 캐릭터 정보
	public string[,] PREVIEW_CHARACTER_PROFILE = new string[,] {
		{ string.Empty, Localization.Get("text_19",true), Localization.Get("text_20",true), Localization.Get("text_21",true), Localization.Get("text_22",true) },
		{ string.Empty, Localization.Get("text_23",true), Localization.Get("text_24",true), Localization.Get("text_25",true), Localization.Get("text_26",true) },
		{ string.Empty, Localization.Get("text_27",true), Localization.Get("text_28",true), Localization.Get("text_29",true), Localization.Get("text_30",true) }
	};
	
    //캐릭터 프로필 정보 정리
	public string[,] CHARACTER_PROFILE = new string[,] {
		{ Localization.Get("text_31",true), Localization.Get("text_32",true), Localization.Get("text_33",true), Localization.Get("text_34",true), Localization.Get("text_35",true) },
		{ Localization.Get("text_36",true), Localization.Get("text_37",true), Localization.Get("text_38",true), Localization.Get("text_39",true), Localization.Get("text_40",true) },
	};
	
	/// <summary>
	/// Five names, taken from text_41 to text_45 in order.
	/// </summary>
	public string[] GIRL_CHARACTER_NAME = new string[]{
		Localization.Get("text_41",true),Localization.Get("text_42",true),Localization.Get("text_43",true),Localization.Get("text_44",true),Localization.Get("text_45",true)
	};
			
	//오늘의 조각글 정보 팁 메세지
	public string[] TIP_MESSAGE = new string[]{
		Localization.Get("text_01",true),
		Localization.Get("text_02",true),
		Localization.Get("text_03",true)
	};

	
    //톡인 상태이얼때 판별문 정보정리
	public string[,] TALK_STATE_MESSAGE_POSSIBLE = new string[,] {
		{ Localization.Get("text_51",true), Localization.Get("text_52",true), Localization.Get("text_53",true) },
		{ Localization.Get("text_54",true), Localization.Get("text_55",true), Localization.Get("text_56",true) },
		{ "♡", Localization.Get("text_57",true), Localization.Get("text_58",true) },
		{ Localization.Get("text_59",true), Localization.Get("text_60",true), Localization.Get("text_61",true) },
		{ Localization.Get("text_62",true), Localization.Get("text_63",true), Localization.Get("text_64",true) }
	};
	
	/// <summary>
	/// Same 5 by 3 shape as TALK_STATE_MESSAGE_POSSIBLE, which has one literal cell, "♡". Here two
	/// cells, "." and "No problem.", are literals, so they show the same text in every language
	/// while the other cells follow the localization.
	/// </summary>
	public string[,] TALK_STATE_MESSAGE_IMPOSSIBLE = new string[,] {
		{ Localization.Get("text_65",true), Localization.Get("text_66",true), Localization.Get("text_67",true) },
		{ ".", Localization.Get("text_68",true), Localization.Get("text_69",true)},
		{ Localization.Get("text_70",true), Localization.Get("text_71",true), Localization.Get("text_72",true) },
		{ Localization.Get("text_73",true), Localization.Get("text_74",true), Localization.Get("text_75",true) },
		{ Localization.Get("text_76",true), "No problem.", Localization.Get("text_77",true) }
	};
}
