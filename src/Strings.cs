using UnityEngine;
using System.Text;
using UnityEngine.UI;

/// <summary>
/// Fixed prices, day tables and charm values. Most arrays have five entries, indexed by girl or
/// item slot.
/// </summary>
public class Strings : MonoBehaviour
{
	public Strings ()
	{
	}
	/// <summary>
	/// The tutorial gold.
	/// </summary>
	public static int TUTORIAL_GOLD = 15000;
	
	/// <summary>
	/// The transfer open.
	/// </summary>
	public static int[] TRANSFER_OPEN = new int[] { 3000, 3000, 3000, 3000, 3000 };
	
	/// <summary>
	/// The girl look.
	/// </summary>
	public static int[] GIRL_LOOK = new int[] { 9000, 9000, 9000, 9000, 9000 };
	
	/// <summary>
	/// The date open.
	/// </summary>
	public static int DATE_OPEN = 1000;

	/// <summary>
	/// The girl bikini gold.
	/// </summary>
	public static int GIRL_BIKINI_GOLD = 9000;
	
	/// <summary>
	/// The men item gold.
	/// </summary>
	public static int[][] MEN_ITME_GOLD = new int[][] {
		new int[] { 15000, 15000, 15000, 15000, 15000 },
		new int[] { 0, 7000, 12000, 18000, 23000 },
		new int[] { 9000, 9000, 9000, 9000, 9000 }
	};
	
	/// <summary>
	/// The gifticon gold.
	/// </summary>
	public static int GIFTICON_GOLD = 3000;
	
	/// <summary>
	/// The men item list size.
	/// </summary>
	public static int[] MEN_ITEM_SIZE = new int[] {
		5, 5, 5
	};
	
	
	//날짜 조건 첵크
	
	/// <summary>
	/// The kakao talk day.
	/// </summary>
	public static int[] KAKAO_TALK_DAY = new int[] { 3, 10, 17, 24, 31 };
	
	
	/// <summary>
	/// The date special list.
	/// </summary>
	public static int[] DATE_SPECIAL_LIST = new int[] { 2, 1, 2, 0, 3 };
	
	
	/// <summary>
	/// The walk day list.
	/// </summary>
	public static int[] WALK_DAY_LIST = new int[] { 7, 14, 21, 28, 35 };
	
	public static int[] FRIDAY_LIST = new int[] { 5, 12, 19, 26, 33 };

	public static int[] SATURDAY_LIST = new int[] { 6, 13, 20, 27, 34 };
	
	/// <summary>
	/// The happy ending point.
	/// </summary>
	
	public static int[] HAPPY_ENDING_POINT = new int[] { 90,80, 110, 140, 160};
	
	/// <summary>
	/// This is display text, not a number used in any calculation.
	/// </summary>
	public static string CLOTHES_CHARM = "15%";
	
	/// <summary>
	/// The hari charm point.
	/// </summary>
	public static int[] HARI_CHARM_POINT = new int[] { 0, 10,10, 10,10  }; //10%
	
	public static int[] HARI_CHARM_POINT2 = new int[] { 0, 5, 10, 15,  20 };
	
	/// <summary>
	/// Returns a new builder on every call, so chained calls do not share state.
	/// </summary>
	public static StringBuilder sbBuilder ()
	{
		return new StringBuilder ();
	}
}
