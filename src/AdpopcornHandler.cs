/*
 * Connects the game to an Android offerwall plugin and turns its reward callbacks into points for
 * the user. InitOfferwall must run first: it starts the plugin and session, sets the user id, and
 * registers the close and reward callbacks, with LiveOps set up only when Day7SDKSettings enables
 * it. When the offerwall page closes, pending rewards are requested, and each reported reward is
 * granted through Day7OfferwallAds. oldRewardKey is shared across reward callbacks so the last
 * granted key is not paid twice. Pausing ends the plugin session and resuming starts it again.
 */
using System;
using UnityEngine;
using IgaworksUnityAOS;

public class AdpopcornHandler : MonoBehaviour {
	private string oldRewardKey;

	public void InitOfferwall(string userId)
    {
    	IgaworksUnityPluginAOS.InitPlugin();

        IgaworksUnityPluginAOS.Common.startApplication();
        IgaworksUnityPluginAOS.Common.startSession();

        IgaworksUnityPluginAOS.Common.setUserId(userId);
		
        IgaworksUnityPluginAOS.Adpopcorn.setSensorLandscapeEnable(false);

		IgaworksUnityPluginAOS.OnClosedOfferwallPage = this.mOnClosedOfferwallPage;
		IgaworksUnityPluginAOS.Adpopcorn.setClientRewardEventListener();
		IgaworksUnityPluginAOS.Adpopcorn.setAdpopcornOfferwallEventListener();

		IgaworksUnityPluginAOS.OnGetRewardInfo = this.mOnGetRewardInfo;

        // LiveOps
        if (Day7SDKSettings.Instance.OfferwallAdpopcornLiveOps)
        {
            IgaworksUnityPluginAOS.LiveOps.initialize();
            IgaworksUnityPluginAOS.LiveOps.requestPopupResource();
            IgaworksUnityPluginAOS.LiveOps.setNotificationIconStyle("push_icon_small", "push_icon_large", "ffffffff");
        }
	}

	public void ShowPopup(string popupKey)
	{
		IgaworksUnityPluginAOS.LiveOps.showPopUp(popupKey);
	}

	public void ShowOfferwall()
	{
		IgaworksUnityPluginAOS.Adpopcorn.openOfferwall();
	}

	public virtual void OnApplicationQuit()
	{
		IgaworksUnityPluginAOS.Common.endSession();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) 
		{
			IgaworksUnityPluginAOS.Common.endSession ();
		}
		else 
		{
			IgaworksUnityPluginAOS.Common.startSession ();

            if (Day7SDKSettings.Instance.OfferwallAdpopcornLiveOps)
            {
                IgaworksUnityPluginAOS.LiveOps.resume();
            }
		}
	}
				
	/// <summary>
	/// Asking for pending rewards when the page closes is what leads the plugin to report them
	/// through mOnGetRewardInfo, registered in InitOfferwall.
	/// </summary>
	void mOnClosedOfferwallPage ()
	{
		IgaworksUnityPluginAOS.Adpopcorn.getClientPendingRewardItems();
	}


	void mOnGetRewardInfo (string campaignkey, string campaignname, string quantity, string cv, string rewardkey) 
	{
		// int.Parse throws if quantity is not an integer string, so no reward is processed in that
		// case.
		int point = int.Parse(quantity);


        // Only the most recently granted key is kept, so a repeat of that key is skipped but an
        // older key would pass again. On the first call oldRewardKey is null and Equals returns
        // false.
        if(rewardkey.Equals(oldRewardKey))
        {
            return;
        }

		if(point > 0)
		{
			if(Day7OfferwallAds.Instance.GivePointForUser(point))
			{
				// Only a granted reward is remembered, so a failed one can be delivered again.
				oldRewardKey = rewardkey;
				Day7OfferwallAds.Instance.SendRetention("Adpopcorn");
                // The plugin is told the reward was given only after GivePointForUser reported
                // success.
                IgaworksUnityPluginAOS.Adpopcorn.didGiveRewardItem(cv, rewardkey);
			}
		}
	}
}
