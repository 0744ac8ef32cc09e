/*
 * Shows a splash image picked by the current localization language. On the very first launch it
 * stores the first-start flag and sets both volume settings to 1.0. After three seconds it
 * replaces the scene with "scene_intro_main", using a 0.5 s transition.
 */
using System.Collections;
using UnityEngine;

public class Intro_Notice : MonoBehaviour {
	public Sprite[] mIntroImgs;
	public UI2DSprite mIntroBg;

	void Start () {
		// The result may be null when no sprite matches.
		mIntroBg.sprite2D = FindIntroBg();

		if(Prefs.getPrefsBoolean(Prefs.FIRST_START_KEY) == false)
		{
            Prefs.setPrefsBoolean(Prefs.FIRST_START_KEY, true);
            Prefs.setPrefsFloat(Prefs.BGM_VOLUME_KEY, 1.0f);
            Prefs.setPrefsFloat(Prefs.EFFECT_VOLUME_KEY, 1.0f);
        }

        StartCoroutine(DelayGoHome());
	}

	IEnumerator DelayGoHome()
    {		
		yield return new WaitForSeconds(3.0f);
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "scene_intro_main", null, 0.5f);
	}

	Sprite FindIntroBg()
	{
		for (int i = 0; i < mIntroImgs.Length; ++i)
		{
			string name = string.Format("intro_{0}", Localization.language);
			if (name.Equals(mIntroImgs[i].name))
			{
				return mIntroImgs[i];
			}
		}
		return null;
	}
}
