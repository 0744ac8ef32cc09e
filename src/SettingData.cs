using UnityEngine;
using System.Xml.Serialization;

public class SettingData : MonoBehaviour
{
	public SettingData ()
	{
	}
	
	/// <summary>
	/// Tutorial defaults: base clothes item 0_0 is not owned, slot 0 is set to -1, slot 1 is
	/// set to 0, and the tutorial gold is granted so that item 0_0 can be bought.
	/// </summary>
	public static void tutorial_DataSetting ()
	{
		Prefs.setPrefsGold (Strings.TUTORIAL_GOLD);
		string startClothes = Strings.sbBuilder().AppendFormat ("{0}_{1}_{2}", Prefs.MEN_ITEM, 0, 0).ToString ();
		Prefs.setPrefsBoolean (startClothes, false);
		
		string clothesOn = Strings.sbBuilder().AppendFormat ("{0}_{1}", Prefs.MEN_ITEM_ON, 0).ToString ();
		Prefs.setPrefsInt (clothesOn, -1);
		
		string hairOn = Strings.sbBuilder().AppendFormat ("{0}_{1}", Prefs.MEN_ITEM_ON, 1).ToString ();
		Prefs.setPrefsInt (hairOn, 0);
	}
	
	public static void start_DataSetting ()
	{
	}
	
	public static void end_DataReset ()
	{
	}
}
