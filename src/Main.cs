/*
 * Acts as the app-wide singleton that sets the language, frame rate, server time and scene fades
 * at startup, then handles rewards and shared services for the scenes. Awake picks the
 * localization, requests server time if no request is running and builds game data; Start then
 * starts the ad library and Facebook and pushes the logo scene. Offerwall, video ad, purchase,
 * timed event and Twitter events add gold and then refresh the gold label on whichever screens are
 * loaded. Audio clips and sprites are loaded from mBundle by partial name, and a clip is added to
 * its audio category the first time it is played. After the server replies, the static serverTime
 * string advances by one second each second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Tapjoy;

public class Main : MonoSingleton<Main> {
	public Popup popup = null;
	public GameObject gObjBlack;
	public AssetBundle mBundle;
	public string[] mBundleNames;	
	public Sprite[] twitterShareImgs;
	public GoldEvent_Event goldEventScript;

	public string mBgmName = string.Empty;
	public string mEffectName = string.Empty;

	/// <summary>
	/// Set in Awake, so it is ready when Start passes it to the ad library.
	/// </summary>
	private SystemLanguage mLanguage = SystemLanguage.ChineseTraditional;

	public	static	System.Random random = new System.Random();
	/// <summary>
	/// Server clock as "yyyy-MM-dd HH:mm:ss" text, written by bindServerTime and serverTimeClock.
	/// It stays empty until the first successful reply.
	/// </summary>
	public static string serverTime = string.Empty;
	/// <summary>
	/// Static guard that allows only one server time request at a time. It is cleared on pause so
	/// that resuming asks again.
	/// </summary>
	public static bool serverTimeFlag = false;
	
	void Awake () { 
		Localization.language = "TW";
		mLanguage = SystemLanguage.ChineseTraditional;

		// Korean, Traditional Chinese and Chinese select "TW", and Japanese selects "JP". Any
		// other system language keeps the "TW" default set above.
		if (Application.systemLanguage.Equals(SystemLanguage.Korean)) {
			Localization.language = "TW";
			mLanguage = SystemLanguage.ChineseTraditional;
		}else if (Application.systemLanguage.Equals(SystemLanguage.Japanese)) {
			Localization.language = "JP";
			mLanguage = SystemLanguage.Japanese;
		}else if(Application.systemLanguage.Equals(SystemLanguage.ChineseTraditional) || Application.systemLanguage.Equals(SystemLanguage.Chinese)){
			Localization.language = "TW";
			mLanguage = SystemLanguage.ChineseTraditional;
		}
		if(!Main.serverTimeFlag){
			Main.serverTimeFlag = true;
			StartCoroutine(ClassSingleton<WWWNetwork>.Instance.getServerTime(bindServerTime));
		}
		ClassSingleton<DataPaser>.Instance.createGirlData();
		ClassSingleton<DataPaser>.Instance.createPhotoData();
		ClassSingleton<DataPaser>.Instance.getDayData();

		// -1 is Unity's SleepTimeout.NeverSleep. vSync is turned off because Unity ignores
		// targetFrameRate while vSyncCount is above zero.
		Screen.sleepTimeout = -1;
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 40;

		sceneManagerInit();
	}

	/// <summary>
	/// Each subscription here is removed in OnDisable, so re-enabling the object never attaches a
	/// handler twice.
	/// </summary>
	void OnEnable(){
		Day7OfferwallAds.Event_OfferwallSuccess += OfferwallSuccess;
		Day7VideoAdManager.Instance.Day7VideoAdFinished += Event_VideoAdFinished;
		TimeEventManager.Instance.OnHasEvent += TimeEventReward;
		Day7InappManager.PurchaseSucceedEvent += PurchaseSucceed;
		TwitterManager.Instance.OnTwitterPostSuccess += OnTwitterPost;
	}
	
	void OnDisable()
	{
		Day7OfferwallAds.Event_OfferwallSuccess -= OfferwallSuccess;
		Day7VideoAdManager.Instance.Day7VideoAdFinished -= Event_VideoAdFinished;
		TimeEventManager.Instance.OnHasEvent -= TimeEventReward;
		Day7InappManager.PurchaseSucceedEvent -= PurchaseSucceed;
		TwitterManager.Instance.OnTwitterPostSuccess -= OnTwitterPost;
	}

	void Start() {
		// The reference resolution here is 720 by 1280 in portrait.
		Day7ADLib.Instance.Init(Day7ADLib.Brand._ALSAVIO, Day7ADLib.Orientation.Portrait, new Vector2(720f, 1280f), mLanguage);
		Facebook.Unity.FB.Init(OnInitComplete, OnHideUnity);

		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "scene_logo");
	}

	void OnApplicationPause(bool pause){
		if(pause){
			// Pausing stops the local clock. On resume a fresh request runs, and bindServerTime
			// restarts the clock with the server's value.
			Main.serverTimeFlag = false;
			CancelInvoke("serverTimeClock");
		}else{
			if(!Main.serverTimeFlag){
				Main.serverTimeFlag = true;
				StartCoroutine (ClassSingleton<WWWNetwork>.Instance.getServerTime(bindServerTime));
			}
		}
	}

//===========================================================================================
// 트위터 공유
//===========================================================================================
	public void TwitterTextSend(string message){
		// Looks for a sprite named after the current language, such as "twitter_JP". If there is
		// no match, the post is sent with a null image.
		String textureName = string.Format("twitter_{0}", Localization.language);
		Texture2D twitterImg = null;
		for(int n =0; n<twitterShareImgs.Length; n++){
			if(textureName.Equals(twitterShareImgs[n].name)){
				twitterImg = twitterShareImgs[n].texture;
				break;
			}
		}
		TwitterManager.Instance.TwitterPostSend(message ,twitterImg);
	}

	private void OnInitComplete(){
		Debug.Log("Facebook OnInitComplete :)");
	}
	
	private void OnHideUnity(bool isGameShown){
		Debug.Log("Facebook OnHideUnity :)");
	}

	private void sceneManagerInit(){
		BCSceneManager.Instance.onFadeIn = fadeIn;
		BCSceneManager.Instance.onFadeOut = fadeOut;
		BCSceneManager.Instance.Exit += exit;
		BCSceneManager.Instance.SceneChageStart += sceneChangedStart;
		BCSceneManager.Instance.SceneChageEnd += sceneChangedEnd;
	}

	/// <summary>
	/// The caller waits for the tween by yielding this coroutine. A null obj falls back to the
	/// shared black overlay.
	/// </summary>
	public IEnumerator fadeIn(GameObject obj = null, float duration = .5f){
		GameObject gObj = null;

		if(obj != null){
			gObj = obj;
		}else{
			gObj = gObjBlack;
		}
		
		gObj.SetActive(true);
		TweenAlpha.Begin(gObj, duration, 1.0f, 0.0f);
		yield return new WaitForSeconds(duration);
	}
	
	public IEnumerator fadeOut(GameObject obj = null, float duration = .5f){
		GameObject gObj = null;
		
		if(obj != null){
			gObj = obj;
		}else{
			gObj = gObjBlack;
		}
		
		// The object is deactivated only after the tween has had its full duration.
		TweenAlpha.Begin(gObj, duration, 0.0f, 0.0f);
		yield return new WaitForSeconds(duration);
		
		gObj.SetActive(false);
	}
	
	/// <summary>
	/// Hooked to the scene manager's Exit event in sceneManagerInit.
	/// </summary>
	public void exit(){
		Day7ADLib.Instance.ShowADEnd ();
	}

	private void sceneChangedStart(string newSceneName){

	}
	
	private void sceneChangedEnd(string newSceneName){

	}

	private void TimeEventReward(DataServerEvent eventData){
		DataServerEvent.Reward[] eventList = eventData.compList;
		// Only rewards with compIdx 1 give gold and show a toast. Every other index is skipped.
		for(int n=0; n<eventList.Length; n++){
			int type = eventList[n].compIdx;
			switch (type) {
			case 1:
				Prefs.setPrefsGold (eventList[n].compCnt);
				Main.Instance.ShowToast (String.Format (Localization.Get("text_89", true), eventList [n].compCnt));
				break;
			default :;
				break;
			}	
		}
	}

	void PurchaseSucceed(Day7InappManager.Product product){

		// The bonus is added only when it is positive, so 100 cash with a 20 bonus gives 120, and
		// a bonus of 0 gives 100.
		int point = 0;

		if(product.product_bonus>0){
			point = product.product_give_cash +product.product_bonus;
		}else{
			point = product.product_give_cash;
		}
		Day7OfferwallAds.Instance.SendBuy(null, product.product_id, product.product_id, product.product_cost);
		Prefs.setPrefsGold (point);

		if (HomeScript.Instance != null) {
			HomeScript.Instance.titleView.viewGoldUI ();
		}

		// Each screen that shows gold is refreshed only if an instance of it exists in the loaded
		// scenes.
		if(FindObjectOfType<Talk_Event>()){
			FindObjectOfType<Talk_Event>().viewGoldUI();
		}
		if(FindObjectOfType<game_play_script>()){
			FindObjectOfType<game_play_script>().viewGoldUI();
		}
		if(FindObjectOfType<dateStageScript>()){
			FindObjectOfType<dateStageScript>().viewGoldUI();
		}
		if(FindObjectOfType<LookChange_Event>()){
			FindObjectOfType<LookChange_Event>().viewGoldUI();
		}

		// Any successful purchase switches the ad library to ad-free.
		Day7ADLib.Instance.SetAdFree ();
	}

	void OnTwitterPost( bool isSuccess){
		Debug.Log("OnTwitterPost : "+isSuccess);
		// The share flag is cleared whether the post succeeded or failed.
		GoldEvent_Event.twitterShareFlag = false;
		if(isSuccess){
			Debug.LogError("[B21Plugin] 트위터 보상");
			Prefs.setPrefsGold (1000);
			// This stores the event as done and grants 1000 gold. goldEventScript must be assigned
			// in the Inspector for the button refresh.
			Prefs.setPrefsBoolean(Prefs.GOLD_EVENT+3, true);
			goldEventScript.checkBtn();
		}
	}

	void OfferwallSuccess(int point){
		Prefs.setPrefsGold(point);
		Main.Instance.ShowToast (String.Format (Localization.Get("text_90"), point));
		if (HomeScript.Instance != null) {
			HomeScript.Instance.titleView.viewGoldUI();
		}
		// Unlike PurchaseSucceed, this also refreshes the title view of a TransferScript.
		if(FindObjectOfType<TransferScript>()){
			FindObjectOfType<TransferScript>().titleView.viewGoldUI();
		}
		if(FindObjectOfType<Talk_Event>()){
			FindObjectOfType<Talk_Event>().viewGoldUI();
		}
		if(FindObjectOfType<game_play_script>()){
			FindObjectOfType<game_play_script>().viewGoldUI();
		}
		if(FindObjectOfType<dateStageScript>()){
			FindObjectOfType<dateStageScript>().viewGoldUI();
		}
		if(FindObjectOfType<LookChange_Event>()){
			FindObjectOfType<LookChange_Event>().viewGoldUI();
		}
	}

	public void Event_VideoAdFinished() {
		Debug.Log("[B21Plugin] 유니티 애드 동영상광고 보고 나옴");
		// Each finished video grants 500 gold, and the count in UNITY_AD_COUNT goes up by one.
		Prefs.setPrefsGold (500);
		Main.Instance.ShowToast (Localization.Get("text_91"));

		int unityAdCount = Prefs.getPrefsInt(Prefs.UNITY_AD_COUNT);
		unityAdCount = unityAdCount+1;
		Prefs.setPrefsInt(Prefs.UNITY_AD_COUNT, unityAdCount);
		// At 10 or more views, the next allowed time becomes midnight of the next server day:
		// 15:30 on day D gives D+1 00:00:00. Without a parseable serverTime from bindServerTime
		// nothing is stored. The count is not reset here.
		DateTime serverDate;
		if(unityAdCount>=10 && DateTime.TryParse(Main.serverTime, out serverDate)){
			DateTime adTimeDate = serverDate.AddDays(1);
			DateTime nextAdTime = DateTime.Parse(adTimeDate.ToString("yyyy-MM-dd"));
			Prefs.setPrefsString(Prefs.UNITY_AD_TIME, nextAdTime.ToString("yyyy-MM-dd HH:mm:ss"));
		}

		if (HomeScript.Instance != null) {
			HomeScript.Instance.titleView.viewGoldUI();
		}
		if(FindObjectOfType<TransferScript>()){
			FindObjectOfType<TransferScript>().titleView.viewGoldUI();
		}
		if(FindObjectOfType<Talk_Event>()){
			FindObjectOfType<Talk_Event>().viewGoldUI();
		}
		if(FindObjectOfType<game_play_script>()){
			FindObjectOfType<game_play_script>().viewGoldUI();
		}
		if(FindObjectOfType<dateStageScript>()){
			FindObjectOfType<dateStageScript>().viewGoldUI();
		}
		if(FindObjectOfType<LookChange_Event>()){
			FindObjectOfType<LookChange_Event>().viewGoldUI();
		}
	}

	/// <summary>
	/// Takes the popup callback shape (confirm flag, caller), and quits only when the user
	/// confirms.
	/// </summary>
	public void gameEnd(bool bOK,object caller) {
		if ( bOK ) {
			Application.Quit();
		}
	}

	public void bindServerTime(string packet){
		
		JSONObject jsonObj = new JSONObject(packet, -2, false, false);
		if (jsonObj == null) {
			Debug.LogError("Failed Result:" + packet);
			return;
		}
		
		// The first "Item" element is read before msgcode is checked. Its "servertime" field is
		// used only when msgcode is 10000.
		JSONObject jsonObjData = jsonObj["Item"][0];
		
		ClassSingleton<WWWNetwork>.Instance.MsgCode = int.Parse(ClassSingleton<WWWNetwork>.Instance.GetJsonField(jsonObj, "msgcode")); 
		ClassSingleton<WWWNetwork>.Instance.Msg = ClassSingleton<WWWNetwork>.Instance.GetJsonField(jsonObj, "msg");
		
		// On any other code the clock is not started, and serverTimeFlag stays set until the next
		// pause.
		if (ClassSingleton<WWWNetwork>.Instance.MsgCode != 10000) {
			return;
		}
		
		string time = jsonObjData["servertime"].str;
		Main.serverTime = time;
		// Ticks serverTimeClock right away and then once per second.
		InvokeRepeating("serverTimeClock", 0f ,1);
	}

    // Server Clock
    public void serverTimeClock()
    {
		// Parses the current text and writes it back one second later, so "12:59:59" becomes
		// "13:00:00".
		DateTime returnDate = DateTime.Parse(Main.serverTime).AddSeconds(1);
		Main.serverTime = returnDate.ToString("yyyy-MM-dd HH:mm:ss");
    }

	public void playBgm(string bgmName){
		// Asking for the track that is already playing does nothing, so it does not restart.
		if(!mBgmName.Equals(bgmName)){
			mBgmName = bgmName;
			AudioController.StopMusic();
			setAudioClip ("Bgm",  bgmName);
			AudioController.PlayMusic (bgmName);
		}
	}

	public void playEffect(string effectName, bool dateFlag=false, float startTime = 0f, float endTime = 0f){
		// Only one effect plays through this path: the previous one is stopped before the new one
		// starts.
		if(!string.Empty.Equals(mEffectName)){
			AudioController.Stop(mEffectName);
		}
		mEffectName = effectName;
		setAudioClip ("Effect",  effectName);
		// For date scenes, the clip's first sub item is trimmed to play from startTime to endTime.
		if(dateFlag){
			AudioController.GetAudioItem(effectName).subItems[0].ClipStartTime = startTime;
			AudioController.GetAudioItem(effectName).subItems[0].ClipStopTime = endTime;
		}
		AudioController.Play(effectName);
	}

	public void setAudioClip(string categoryName , string audioClipName){
		// Nothing is registered until the bundle is loaded. A null AudioItems array means the
		// category is empty.
		if(mBundle != null){
			AudioClip audioClip = getAudioClip(audioClipName);
			AudioCategory category = AudioController.GetCategory(categoryName);
			if(category.AudioItems == null){
				addAudioClip(audioClip, category);
			}else{
				// The clip is added only if no item with that name exists, so replaying a sound
				// does not add duplicates.
				if(!findSoundName(category, audioClipName)){
					addAudioClip(audioClip, category);
				}
			}
		}
	}

	private bool findSoundName(AudioCategory category , string audioClipName){
		for(int n=0; n<category.AudioItems.Length; n++){
			if(category.AudioItems[n].Name.Equals(audioClipName)){
				return true;
			}
		}
		return false;
	}

	private void addAudioClip(AudioClip audioClip, AudioCategory category){
		AudioItem temp = new AudioItem();
		temp.Name = audioClip.name;
		// Only the "Bgm" category loops its sub item.
		if("Bgm".Equals(category.Name)){
			temp.Loop = AudioItem.LoopMode.LoopSubitem;
		}
		temp.subItems = new AudioSubItem[1];
		AudioSubItem subItem = new AudioSubItem();
		subItem.Clip = audioClip;
		// Clips whose names contain "_date" get a very short fade out.
		if(audioClip.name.Contains("_date")){
			subItem.FadeOut = 0.01f;
		}
		temp.subItems[0] = subItem;
		AudioController.AddToCategory(category, temp);
	}
	
	public void endPlayEffect(){
		AudioController.StopAll ();
	}

	//광고미지원국가  게임내 재화 부족시 처리방안
	public void goldFailOpenOfferwall(bool bOK,object caller) {
		// The popup opens only when isUseDay7Ad returns true. Otherwise the call does nothing.
		if(Day7ADLib.Instance.isUseDay7Ad()){
			
			string message = Localization.Get ("text_201", true);
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, GoOpenOfferwall, null, true);	
		}
	}
	
	/// <summary>
	/// Popup callback: the offerwall opens only when the user confirms.
	/// </summary>
	private void GoOpenOfferwall(bool bOK,object caller) {
		if ( bOK ) {
			Day7OfferwallAds.Instance.ShowOfferwall2();
		}
	}

	public void checkEndStoryAdbrix(int girlNo, int dayNo, bool endingFlag){
		string firstExperience = string.Empty;
		bool adbrixFlag = false;
		// An ending always sends text_92 with the girl number.
		if(endingFlag){
			adbrixFlag = true;
			firstExperience = Strings.sbBuilder().
				AppendFormat(Localization.Get("text_92"), girlNo).ToString();
		}else{
			int clearCount = 0;
			// Only days 7, 14, 21 and 28 are sent, as clear counts 1 to 4, so day 14 gives 2. For
			// other days the string is built but not sent.
			switch (dayNo){
			case 7: adbrixFlag = true; clearCount = 1; break;
			case 14: adbrixFlag = true; clearCount = 2; break;
			case 21: adbrixFlag = true; clearCount = 3; break;
			case 28: adbrixFlag = true; clearCount = 4; break;
			}
			firstExperience = Strings.sbBuilder().
							AppendFormat(Localization.Get("text_93"), girlNo, clearCount).ToString();
		}
		if(adbrixFlag){ 
			Day7OfferwallAds.Instance.SendFirstTimeExperience(firstExperience);
		}
	}

	//AssetBundleName Find
	private string findAssetBundleName(string objName, string findKey){
		for(int n =0; n<mBundleNames.Length; n++){
			if(mBundleNames[n].Contains(findKey) && mBundleNames[n].Contains(objName)){
				return mBundleNames[n];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns null when no bundle name matches. The lookup runs again before loading.
	/// </summary>
	public Sprite getBackgroundSprite(string spriteName){
		Sprite target = null;
		if(findAssetBundleName(spriteName, "bg_")!=null){
			target = mBundle.LoadAsset(findAssetBundleName(spriteName, "bg_"), typeof(Sprite)) as Sprite;
		}
		return target;
	}

	public Sprite getPhotoSprite(string spriteName){
		Sprite target = null;
		if(findAssetBundleName(spriteName, "illust_")!=null){
			target = mBundle.LoadAsset (findAssetBundleName(spriteName, "illust_"), typeof(Sprite)) as Sprite;
		}
		return target;
	}

	/// <summary>
	/// Matches entries containing "mp3" and the given name, then loads them as an AudioClip.
	/// </summary>
	public AudioClip getAudioClip(string audioName){
		AudioClip target = null;
		if(findAssetBundleName(audioName, "mp3")!=null){
			target = mBundle.LoadAsset (findAssetBundleName(audioName, "mp3"), typeof(AudioClip)) as AudioClip;
		}
		return target;
	}

	public void ShowToast(string message)
	{
		AndroidToast.ShowToastNotification(message, 1);
	}
}
