/*
 * Shows named popup panels over one another and closes them newest first, reporting the choice
 * through an optional callback. OpenPopUP looks up the panel by name and fills in text for the
 * notice, date and preview panels. It then replays their open tweens, pushes a record of panel,
 * callback and caller onto a stack, and activates the panel. A click on a button named yes or
 * close pops the newest record, hides its panel and calls its callback with true or false.
 * checkGameobject holds the panel opened last, and BCLayer reads it to learn whether a popup is
 * showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup : EventManagerSingleTone<Popup> {

	public GameObject attend;
	public GameObject buyItem;
	public GameObject talk;
	public GameObject answer;
	public GameObject date;
	public GameObject preview;
	public GameObject review;
	public GameObject buyGold;
	public GameObject goldEvent;
	public GameObject notice;
	public GameObject sound;
	public GameObject transfer;
	public GameObject interimCheck;
	public GameObject bikini;
	public GameObject kakaoYellow;
	public GameObject agreement;
	public GameObject coupon;
	public GameObject reservesionReward;

	/// <summary>
	/// OpenPopUP sets this to the panel it shows, or to null for an unknown name. Every ClosPopUP
	/// call resets it to null, even while other panels remain on the stack.
	/// </summary>
	public GameObject checkGameobject;
	
	/// <summary>
	/// Each entry holds the keys gameObject, callback and caller for one open panel, with the
	/// newest on top.
	/// </summary>
	private Stack<Hashtable> stack = new Stack<Hashtable>();
	
	// Use this for initialization
	void Start () {
	}

	public override void OnClick(GameObject gui)
	{
		// Only the button's name is matched, so any other name does nothing.
		if(gui.name.Equals("yes"))
		{
			ClosPopUP(true);
		}
		if(gui.name.Equals("close"))
		{
			ClosPopUP(false);
		}
	}
	public void ClosPopUP(bool bOK)
	{
		// With an empty stack nothing is hidden or called back, but checkGameobject is still
		// cleared below.
		if(stack.Count>0)
		{
			Hashtable hashTable = stack.Pop();
			
			GameObject goTemp = hashTable["gameObject"] as GameObject;
			
			goTemp.SetActive(false);
			
			CALLBACK callBack = hashTable["callback"] as CALLBACK;

			// The callback is null when the opener passed none. The caller is handed back
			// unchanged, so one callback can tell its openers apart.
			if(callBack != null)
			{
				object caller = hashTable["caller"];
				callBack(bOK,caller);
			}
		}
		checkGameobject = null;
	}
	//팝업 열기
	public void OpenPopUP(string objName,string text = null,CALLBACK callback = null,object caller = null,bool twoBtn = false)
	{
		// An unknown name returns here before anything is pushed, so no close is owed for it.
		checkGameobject = checkGameObject(objName);

		if(checkGameobject == null)
		{
			return;
		}
		
		if(checkGameobject.name.Equals("notice"))
		{
			// Null text keeps whatever comment the notice panel showed last.
			if(text != null)
			{
				checkGameobject.transform.Find("boxGroup").Find("comment").GetComponent<UILabel>().text = text;
			}
			
			// After this branch exactly one of the one-button and two-button groups is active.
			if (twoBtn) 
			{
				checkGameobject.transform.Find("boxGroup").Find("btnGroup").Find("one").gameObject.SetActive(false);
				checkGameobject.transform.Find("boxGroup").Find("btnGroup").Find("two").gameObject.SetActive(true);
			}
			else
			{
				checkGameobject.transform.Find("boxGroup").Find("btnGroup").Find("one").gameObject.SetActive(true);
				checkGameobject.transform.Find("boxGroup").Find("btnGroup").Find("two").gameObject.SetActive(false);
			}
		}
		else if(checkGameobject.name.Equals("date"))
		{
			// For the date panel, caller must be a string. It fills the icon label and the first
			// placeholder of the text_166 format, and is also stored as the caller.
			string str = (string)caller;
			checkGameobject.transform.Find("boxGroup").Find("date_icon").Find("txt").GetComponent<UILabel>().text = str;
			string comment = string.Format(Localization.Get("text_166"),str);
			checkGameobject.transform.Find("boxGroup").Find("comment").GetComponent<UILabel>().text = comment;
		}
		else if(checkGameobject.name.Equals("preview"))
		{
			// For preview, caller must be a Hashtable holding these four string keys.
			Hashtable ht = caller as Hashtable;
			string girlSpriteName = (string)ht["girlSpriteName"];
			string balloonTxt = (string)ht["balloonTxt"];
			string age = (string)ht["age"];
			string comment = (string)ht["comment"];
			
			
			checkGameobject.transform.Find("boxGroup").Find("girl").Find("Sprite1").GetComponent<UISprite>().spriteName = girlSpriteName;
			checkGameobject.transform.Find("boxGroup").Find("comment").Find("balloon").Find("txt").GetComponent<UILabel>().text = balloonTxt;
			checkGameobject.transform.Find("boxGroup").Find("comment").Find("state").Find("age").GetComponent<UILabel>().text = age;
			checkGameobject.transform.Find("boxGroup").Find("comment").Find("state").Find("comment").GetComponent<UILabel>().text = comment;
		}
		
		//연출
		TweenColor tweenColor = checkGameobject.transform.Find("bg").GetComponent<TweenColor>();
		// Resetting before playing restarts the background fade and box scale from their first
		// frame, even when the panel was shown before.
		tweenColor.ResetToBeginning();
		tweenColor.PlayForward();
		
		TweenScale tweenScale = checkGameobject.transform.Find("boxGroup").GetComponent<TweenScale>();
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		
		Hashtable popUpTable = new Hashtable();
		popUpTable.Add("gameObject",checkGameobject);
		popUpTable.Add("callback",callback);
		popUpTable.Add("caller",caller);
		
		// Each call pushes a new entry, even for a panel already open, and each close pops exactly
		// one.
		stack.Push(popUpTable);
		
		checkGameobject.SetActive(true);
		
	}
	/// <summary>
	/// Maps a name to its panel field by exact, case-sensitive match. An unmatched name returns
	/// null, as does a matched field left unassigned.
	/// </summary>
	private GameObject checkGameObject(string objName)
	{
		if(objName.Equals("attend"))
		{
			return attend;
		}else if(objName.Equals("buyItem"))
		{
			return buyItem;
		}else if(objName.Equals("talk"))
		{
			return talk;
		}else if(objName.Equals("answer"))
		{
			return answer;
		}else if(objName.Equals("date"))
		{
			return date;
		}else if(objName.Equals("preview"))
		{
			return preview;
		}else if(objName.Equals("review"))
		{
			return review;
		}else if(objName.Equals("buyGold"))
		{
			return buyGold;
		}else if(objName.Equals("goldEvent"))
		{
			return goldEvent;
		}else if(objName.Equals("notice"))
		{
			return notice;
		}else if(objName.Equals("sound"))
		{
			return sound;
		}else if(objName.Equals("transfer"))
		{
			return transfer;
		}else if(objName.Equals("interimCheck"))
		{
			return interimCheck;
		}else if(objName.Equals("bikini"))
		{
			return bikini;
		}
		else if(objName.Equals ("kakaoYellow"))
		{
			return kakaoYellow;
		}
		else if(objName.Equals ("agreement"))
		{
			return agreement;
		}
		else if(objName.Equals ("coupon"))
		{
			return coupon;
		}
		else if(objName.Equals ("reservesionReward"))
		{
			return reservesionReward;
		}
		
		return null;
	}
	
	//버튼시
	public delegate void CALLBACK(bool bOK,object caller);
}
