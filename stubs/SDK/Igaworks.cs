// Stand-in for the Igaworks Adpopcorn plugin (IgaworksUnityAOS): no offerwall exists; every call prints and returns.
using System;
using UnityEngine;

namespace IgaworksUnityAOS {
    /// <summary>
    /// Fakes the Adpopcorn plugin's static entry points by logging each call's name, with some of
    /// its arguments, through Log. No offerwall opens, and no reward is fetched or reported.
    /// </summary>
    public static class IgaworksUnityPluginAOS {
        // Assigned by the caller; the stand-in never raises them.
        public static Action OnClosedOfferwallPage;
        public static Action<string, string, string, string, string> OnGetRewardInfo;

        static void Log(string call) { Engine.Print("igaworks: " + call); }

        public static void InitPlugin() { Log("InitPlugin"); }

        public static class Common {
            public static void startApplication() { Log("startApplication"); }
            public static void startSession() { Log("startSession"); }
            public static void endSession() { Log("endSession"); }
            public static void setUserId(string userId) { Log("setUserId(" + userId + ")"); }
        }

        public static class Adpopcorn {
            public static void setSensorLandscapeEnable(bool enable) { Log("setSensorLandscapeEnable(" + enable + ")"); }
            public static void setClientRewardEventListener() { Log("setClientRewardEventListener"); }
            public static void setAdpopcornOfferwallEventListener() { Log("setAdpopcornOfferwallEventListener"); }
            public static void openOfferwall() { Log("openOfferwall"); }
            public static void getClientPendingRewardItems() { Log("getClientPendingRewardItems"); }
            public static void didGiveRewardItem(string cv, string rewardKey) { Log("didGiveRewardItem(" + cv + ", " + rewardKey + ")"); }
        }

        public static class LiveOps {
            public static void initialize() { Log("LiveOps.initialize"); }
            public static void requestPopupResource() { Log("LiveOps.requestPopupResource"); }
            public static void setNotificationIconStyle(string small, string large, string color) { Log("LiveOps.setNotificationIconStyle"); }
            public static void showPopUp(string key) { Log("LiveOps.showPopUp(" + key + ")"); }
            public static void resume() { Log("LiveOps.resume"); }
        }
    }
}
