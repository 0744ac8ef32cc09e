/*
 * Runs a loading scene that picks an asset bundle from the static sceneFlagNo, downloads or loads
 * it, and then opens the scene that needs it. Callers set sceneFlagNo and prevSceneFlag before
 * pushing this scene. Start builds the bundle URL and version, then either asks the user through a
 * popup (assetDownLoad) or goes straight to assetVersionCheck. DownloadAB then stores the bundle
 * on Main and starts LoadingBar. LoadingBar ends by calling goNextScene, which switches scenes
 * based on sceneFlagNo.
 */
using UnityEngine;
using System.Collections;

public class Load_Asset : MonoBehaviour 
{
	/// <summary>
	/// Set true by a caller that pushed this scene from somewhere other than home; goNextScene
	/// clears it and pops back to "scene_story" by name instead of replacing.
	/// </summary>
	public static bool prevSceneFlag;
	/// <summary>
	/// 0 selects the photo bundle and album scene, 1 the girl bundle and story scene, 2 the girl
	/// bundle and talk scene; other values leave the URL empty, the version 0, and goNextScene does
	/// nothing.
	/// </summary>
	public static int sceneFlagNo;


	public Sprite[] bagkgrounds;
	public GameObject progressBarObj;
	private UISlider progressBar;
	public UILabel title;
	public GameObject imgBg;
	public GameObject blackBg;
	/// <summary>
	/// Only indices 0 and 1 receive language sprites in Start; index 2 instead has children named
	/// by language, enabled in changeBg.
	/// </summary>
	public GameObject[] blackBgObj;
	public Sprite[] mObj1Img;
	public Sprite[] mObj2Img;

	// Use this for initialization
	void Start () 
	{	
		// Starts with background 1; setTitleText later swaps in background stepNo+1.
		imgBg.GetComponent<UI2DSprite>().sprite2D = FindBg(1);

		for(int i=0; i<blackBgObj.Length; i++)
		{
			if(i<2)
			{
				blackBgObj[i].GetComponent<UI2DSprite>().sprite2D = FindObjImg(i);
			}
		}

		Day7ADLib.Instance.HideADMainIcon();

		progressBar = progressBarObj.GetComponent<UISlider>();

		string downUrl = string.Empty;
		int version = 0;

		if(sceneFlagNo == 0)
		{
			downUrl = ClassSingleton<AssetBundleDatas>.Instance.ASSET_DOWN_URL + ClassSingleton<AssetBundleDatas>.Instance.PHOTO_ASSET_BUNDLE_DATA[0][0];
			version = int.Parse(ClassSingleton<AssetBundleDatas>.Instance.PHOTO_ASSET_BUNDLE_DATA[0][1]);
		}
		else if(sceneFlagNo == 1 || sceneFlagNo == 2)
		{
			// The girl number is a row of GIRL_ASSET_BUNDLE_DATA, whose column 0 is appended to
			// the base URL and column 1 is parsed as the cache version.
			int girlNo = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);

			//스페셜 데이트이면
			if(Story_Date_Manager.specialDateFlag)
			{
				girlNo = Story_Date_Manager.specialDateGirlNo;
			}

			downUrl = ClassSingleton<AssetBundleDatas>.Instance.ASSET_DOWN_URL + ClassSingleton<AssetBundleDatas>.Instance.GIRL_ASSET_BUNDLE_DATA[girlNo][0];
			version = int.Parse(ClassSingleton<AssetBundleDatas>.Instance.GIRL_ASSET_BUNDLE_DATA[girlNo][1]);
		}

		//캐쉬된 버전에 없으면
		if(!Caching.IsVersionCached(downUrl,version))
		{
			// When the bundle is not cached, the URL and version go into a Hashtable that the
			// popup hands back to assetDownLoad.
			imgBg.SetActive(true);
			Hashtable caller = new Hashtable ();
			caller.Add("url",downUrl);
			caller.Add("version",version);

			string message = Localization.Get("text_84");
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice",message,assetDownLoad,caller);
		}
		else
		{
			assetVersionCheck(downUrl,version,true);
		}
	}

	void Awake()
	{
	}

	void versionCheck(string url, int version)
	{
	}

	void assetDownLoad(bool bOK, object caller)
	{
		// The keys must match those set in Start; "version" was stored as a boxed int, so it
		// unboxes with a direct cast.
		Hashtable table = caller as Hashtable;
		string url = (string)table["url"];
		int version = (int)table["version"];
		
		assetVersionCheck(url, version, false);
	}

	void assetVersionCheck(string url, int version, bool isCached)
	{
		// Runs before the download so a cached load shows the black screen without the bar, while
		// a real download shows the image and the bar.
		changeBg(isCached);

		// Must come before DownloadAB so the manager reports progress into this slider.
		AssetBundleManager.initManager(progressBar);
		StartCoroutine(DownloadAB(url, version));
	}

	
	void setTitleText(int stepNo)
	{
		imgBg.GetComponent<UI2DSprite>().sprite2D = FindBg(stepNo + 1);

		switch(stepNo)
		{
		case 0:
			title.text = Localization.Get("text_85");
			break;
			
		case 1:
			title.text = Localization.Get("text_86");
			break;
			
		case 2:
			title.text = Localization.Get("text_87");
			break;
		}
	}

	Sprite FindBg(int bgNo)
	{
		for(int i=0; i<bagkgrounds.Length; i++)
		{
			// With bgNo 2, for example, the name is "resource_download2_" followed by the current
			// language; the first sprite with that exact name is returned, otherwise null.
			string bgName = string.Format("resource_download{0}_{1}",bgNo.ToString(),Localization.language);

			if(bgName.Equals(bagkgrounds[i].name))
			{
				return bagkgrounds[i];
			}
		}

		return null;
	}

	Sprite FindObjImg(int objNo)
	{
		switch(objNo)
		{
		case 0:
			for(int i=0; i<mObj1Img.Length; i++)
			{
				string imgName = string.Format("bg_loading1_{0}",Localization.language);
				
				if(imgName.Equals(mObj1Img[i].name))
				{
					return mObj1Img[i];
				}
			}
			break;
		case 1:
			for(int i=0; i<mObj2Img.Length; i++)
			{
				string imgName = string.Format("bg_loading2_{0}",Localization.language);
				
				if(imgName.Equals(mObj2Img[i].name))
				{
					return mObj2Img[i];
				}
			}
			break;
		}

		return null;
	}
	
	IEnumerator DownloadAB(string url, int version)
	{
		// Next(0,3) yields 0, 1 or 2, picking one of three titles and backgrounds.
		int stepNo = Main.random.Next(0,3);
		setTitleText(stepNo);
		
		while(!Caching.ready)
		{
			yield return null;
		}

		// Waits for the download coroutine to finish, then fetches the bundle with the same URL
		// and version.
		yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(url, version));
		
		AssetBundle bundle = AssetBundleManager.getAssetBundle(url, version);
		
		// Main keeps the bundle and its asset names for the scene opened next.
		MonoSingleton<Main>.Instance.mBundle = bundle;	
		MonoSingleton<Main>.Instance.mBundleNames = bundle.GetAllAssetNames();
		
		StartCoroutine(LoadingBar());
	}

	void changeBg(bool isCached)
	{
		if(isCached)
		{
			imgBg.SetActive(false);
			blackBg.SetActive(true);
			progressBarObj.SetActive(false);

			// Picks one of three black-screen objects; only index 2 also needs its language child
			// turned on.
			int objNo = Main.random.Next(0,3);
			blackBgObj[objNo].SetActive(true);

			if(objNo == 2)
			{
				blackBgObj[objNo].transform.Find(Localization.language).gameObject.SetActive(true);
			}
		}
		else
		{
			imgBg.SetActive(true);
			blackBg.SetActive(false);
			progressBarObj.SetActive(true);
		}
	}
	
	IEnumerator LoadingBar()
	{
		title.text = Localization.Get("text_88");
		// At 0.6 per second, the bar goes from 0 to 1 in about 1.67 seconds, whatever the wait
		// interval.
		float speed = 0.6f;
		progressBar.value = 0f;

		float val;

		while(true)
		{
			val = progressBar.value;
			val += speed*Time.deltaTime;

			// The scene change happens once, when the value reaches 1; the bar is not set to 1
			// first.
			if(val >= 1f)
			{
				//로드 사전 작업
				goNextScene();
				break;
			}
			else
			{
				progressBar.value = val;
				yield return new WaitForSeconds(0.01f);
			}
		}
	}

	void goNextScene()
	{
		switch(sceneFlagNo)
		{
		case 0:
			//포토 앨범 다운 후
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE,"scene_photo_album",null,0.5f);
			break;
		case 1:
			//스토리 장면 후
			if(prevSceneFlag)
			{
				prevSceneFlag = false;
				// Returns to the story scene already on the stack; clearing the flag first makes
				// the next load replace instead.
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POPFORNAME,"scene_story",null,0.5f);
			}
			else
			{
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE,"scene_story",null,0.5f);
			}
			break;
		case 2:
			//토크 진행시
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE,"scene_talk",null,0.5f);
			break;
		}


	}
}
