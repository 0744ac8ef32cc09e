using UnityEngine;
using System.Collections;

/// <summary>
/// Sends form requests for the coupon service.
/// </summary>
public class myDataBase {

	public static myDataBase instance = new myDataBase();

	/// <summary>
	/// "POST" sends postData ("k=v&amp;k2=v2") as form fields; any other method is a GET of
	/// url?postData. Calls back with the finished request, failed or not. Every caller passes
	/// unusedFlag false; it has no effect.
	/// </summary>
	public IEnumerator Save_WWWFunc(string url, string method, string postData, bool unusedFlag, System.Action<WWW> callback)
	{
		WWW www;
		if (method == "POST") {
			WWWForm form = new WWWForm();
			foreach (string pair in postData.Split('&')) {
				int eq = pair.IndexOf('=');
				if (eq > 0) {
					form.AddField(pair.Substring(0, eq), pair.Substring(eq + 1));
				}
			}
			www = new WWW(url, form);
		} else {
			www = new WWW(url + "?" + postData);
		}
		yield return www;

		callback(www);
	}
}
