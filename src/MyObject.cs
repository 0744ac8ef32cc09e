/*
 * Holds gold and cash as decimal strings exposed as ints, plus a puzzle list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyObject  {
	List<int> mPuzzles; 
	string mGold = "0";
	string mCash = "0";
	public int gold{
		get{
			// A non-numeric string makes int.Parse throw; the default "0" reads as 0.
			return  int.Parse(mGold);
		}
		set{
			mGold=value.ToString();
		}
	}
	public int cash{
		get{
			return  int.Parse(mCash);
		}
		set{
			mCash=value.ToString();
		}
	}
	public List<int> puzzles {
		get{
			return mPuzzles;
		}
		set{
			// Copies the values into a new list, logging each one.
			mPuzzles = new List<int>();
			for(int i = 0 ;i<value.Count;i++){
				Debug.Log(value[i].ToString());
				mPuzzles.Add(value[i]);
			}
		}
	}
}
