/*
 * Drives the ad library for testing. Start initializes it with a brand, portrait orientation, a
 * 720×1280 reference size and the Korean language. The Escape key shows the end ad, and each
 * public method, meant for a UI button, shows or hides one ad placement, offerwall or video ad.
 * The init-complete handler is attached while the component is enabled and logs the app version
 * whatever the success flag is.
 */
using UnityEngine;
using Day7SDK;

public class Day7ADSample : MonoBehaviour {

  void Start () {
    Debug.LogError (Application.temporaryCachePath);
    // Unity runs OnEnable before Start on the same object, so initAdComplete is already subscribed
    // when Init is called.
    Day7ADLib.Instance.Init (Day7ADLib.Brand._ALSAVIO, Day7ADLib.Orientation.Portrait, new Vector2(720f, 1280f), SystemLanguage.Korean);
  }

  void Update () {
    if (Input.GetKeyDown (KeyCode.Escape)) {
      Day7ADLib.Instance.ShowADEnd ();
    }
  }
  void OnEnable () {
    Day7ADLib.InitAdComplete += initAdComplete;
  }

  void OnDisable () {
    Day7ADLib.InitAdComplete -= initAdComplete;
  }

  void initAdComplete (bool success) {
    // Logged regardless of the success argument, so a failed init also prints this line and the
    // version.
    Debug.LogError ("init 성공!!");
    Debug.LogError (Day7ADLib.Instance.getAppVersion ());
  }

  void OnPurchaseSucceed (Day7InappManager.Product product) {
  }

  public void Front () {
    Day7ADLib.Instance.ShowADFront (Day7ADLib.AniType.scale);
  }

  public void Mid () {
    Day7ADLib.Instance.ShowADMid (Day7ADLib.AniType.none);
  }

  public void Icon () {
    Day7ADLib.Instance.ShowADMainIcon ();
  }

  public void IconHide () {
    Day7ADLib.Instance.HideADMainIcon ();
  }

  public void EndPort () {
    Day7ADLib.Instance.ShowADEnd ();
  }

  public void OpenTnk () {
    Day7OfferwallAds.Instance.ShowOfferwall1 ();
  }

  public void OpenTapjoy () {
    Day7OfferwallAds.Instance.ShowOfferwall2 ();
  }

  public void OpenAdpopcorn () {
    Day7OfferwallAds.Instance.ShowOfferwall3 ();
  }

  public void OpenNas () {
    Day7OfferwallAds.Instance.ShowOfferwall4 ();
  }

  public void ShowVideoAd () {
    Day7VideoAdManager.Instance.ShowVideoAd ();
  }
}
