/*
 * Static tables of image names; the class adds nothing beyond an empty constructor. MEN_ITEM_LIST
 * has three rows of five names each.
 */
using UnityEngine;

public class ImgDatas : ClassSingleton<ImgDatas>
{
	public ImgDatas ()
	{
	}
	
	/// <summary>
	/// The men item string arry.
	/// </summary>
	public static string[][] MEN_ITEM_LIST = new string[][] {

		new string[] {"iteam_p4_boy_a0", "iteam_p4_boy_a1", "iteam_p4_boy_a2", "iteam_p4_boy_a3", "iteam_p4_boy_a4" },
		new string[] {"iteam_p4_boy_b0", "iteam_p4_boy_b1", "iteam_p4_boy_b2", "iteam_p4_boy_b3", "iteam_p4_boy_b4" },
		new string[] { "item_p4_1", "item_p4_2", "item_p4_3", "item_p4_4", "item_p4_5" },
	};
	
	/// <summary>
	/// Holds six entries, while the hair and clothes tables below hold five each. An index that is
	/// valid for faces can therefore be out of range for those two tables.
	/// </summary>
	public static string[] CHARACTER_MEN_FACE = new string[] {
		"b_a_1","b_a_2","b_a_3","b_a_4","b_a_5","b_a_6"
	};
	
	public static string[] CHARACTER_MEN_HAIR = new string[] {
		"b_b_1","b_b_2","b_b_3","b_b_4","b_b_5"
	};
	
	public static string[] CHARACTER_MEN_CLOTHES = new string[] {
		"b_c_1","b_c_2","b_c_3","b_c_4","b_c_5"
	};
	
	/// <summary>
	/// The transfer icon.
	/// </summary>
	public static string[] TRANSFER_ICON = new string[] {
		"profile_all_1", "profile_all_2", "profile_all_3", "profile_all_4", "profile_all_5"
	};
	
	/// <summary>
	/// The skinship profile icon.
	/// </summary>
	public static string[] SKINSHIP_PROFILE_ICON = new string[] {
		 "profile_all_0", "profile_all_1", "profile_all_2", "profile_all_3", "profile_all_4", "profile_all_5",
	};
}
