// Stand-in for the Day7 ad SDK (Day7ADLib, Day7OfferwallAds, Day7VideoAdManager, Day7SDKSettings): no ads are shown; it prints what it is asked and lets the code run.
using System;
using UnityEngine;

/// <summary>
/// Fakes the ad, offerwall and video SDK singletons without showing anything. Calls print what they
/// are asked, and Init marks the SDK ready and reports success. GivePointForUser and ShowVideoAd
/// raise their completion events synchronously. GetLanguageCode maps a few Unity languages to
/// codes, falling back to English, and Day7SDKSettings keeps the LiveOps offerwall switch off.
/// </summary>
public class Day7ADLib {
    public enum Brand { _ALSAVIO }
    public enum Orientation { Portrait }
    public enum AniType { none, scale }

    public static Day7ADLib Instance { get; } = new Day7ADLib();

    public static event Action<bool> InitAdComplete;

    public bool isInitSuccess { get; private set; }

    public void Init(Brand brand, Orientation orientation, Vector2 resolution, SystemLanguage language) {
        Engine.Print("ads: Init(" + brand + ", " + orientation + ", " + language + ")");
        isInitSuccess = true;
        if (InitAdComplete != null) InitAdComplete(true);
    }

    public bool isUseDay7Ad() { return isInitSuccess; }

    public string GetLanguageCode(SystemLanguage language) {
        switch (language) {
            case SystemLanguage.Korean: return "ko";
            case SystemLanguage.Japanese: return "ja";
            case SystemLanguage.ChineseTraditional: return "zh-TW";
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified: return "zh-CN";
            default: return "en";
        }
    }

    public string getAppVersion() { return "1.0"; }

    public void ShowADFront(AniType aniType) { Engine.Print("ads: ShowADFront(" + aniType + ")"); }
    public void ShowADMid(AniType aniType) { Engine.Print("ads: ShowADMid(" + aniType + ")"); }
    public void ShowADEnd() { Engine.Print("ads: ShowADEnd"); }
    public void ShowADMainIcon() { Engine.Print("ads: ShowADMainIcon"); }
    public void HideADMainIcon() { Engine.Print("ads: HideADMainIcon"); }
    public void SetAdFree() { Engine.Print("ads: SetAdFree"); }
}

public class Day7OfferwallAds {
    public static Day7OfferwallAds Instance { get; } = new Day7OfferwallAds();

    public static event Action<int> Event_OfferwallSuccess;

    public bool GivePointForUser(int point) {
        Engine.Print("offerwall: GivePointForUser(" + point + ")");
        if (Event_OfferwallSuccess != null) Event_OfferwallSuccess(point);
        return true;
    }

    public void SendRetention(string message) { Engine.Print("offerwall: SendRetention(" + message + ")"); }
    public void SendBuy(object a, string id1, string id2, int price) { Engine.Print("offerwall: SendBuy(" + id1 + ", " + price + ")"); }
    public void SendFirstTimeExperience(string message) { Engine.Print("offerwall: SendFirstTimeExperience(" + message + ")"); }
    public void ShowOfferwall1() { Engine.Print("offerwall: ShowOfferwall1"); }
    public void ShowOfferwall2() { Engine.Print("offerwall: ShowOfferwall2"); }
    public void ShowOfferwall3() { Engine.Print("offerwall: ShowOfferwall3"); }
    public void ShowOfferwall4() { Engine.Print("offerwall: ShowOfferwall4"); }
    public void ShowPopup(string key) { Engine.Print("offerwall: ShowPopup(" + key + ")"); }
}

public class Day7VideoAdManager {
    public static Day7VideoAdManager Instance { get; } = new Day7VideoAdManager();

    public event Action Day7VideoAdFinished;

    public void ShowVideoAd() {
        Engine.Print("ads: ShowVideoAd");
        if (Day7VideoAdFinished != null) Day7VideoAdFinished();
    }
}

public class Day7SDKSettings {
    public static Day7SDKSettings Instance { get; } = new Day7SDKSettings();

    public bool OfferwallAdpopcornLiveOps = false;
}
