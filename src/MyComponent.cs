/*
 * At start, appends MyName and JustSomething to the text of the "GUI Text" object.
 */
using UnityEngine;

public class MyComponent : MonoBehaviour {
public	int JustSomething;
public	string MyName;

	void	Start(){
		GUIText gt = GameObject.Find("GUI Text").GetComponent<GUIText>();
		string str = gt.text;
		gt.text = str + "\nComponent started! " + MyName + " [" + JustSomething + "]";
	}
}
