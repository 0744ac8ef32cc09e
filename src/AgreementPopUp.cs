/*
 * Opens an external web page, appending a code for the system language.
 */
using UnityEngine;

public class AgreementPopUp : MonoBehaviour
{
	public void GoPrivacy(){
		Application.OpenURL("http://admin.adpartner.example/provision/provision.php?lang=" + Day7ADLib.Instance.GetLanguageCode(Application.systemLanguage));
	}
}
