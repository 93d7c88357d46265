// Stand-in for the Yomob ad SDK (Together.TGSDK): there is no ad network here. Initialize and
// PreloadAd answer through the callbacks in the SDK's order; ShowAd plays an ad that is watched
// to its end and then closed. No picture ad exists, so GetCPImagePath gives null.
using System;
using System.Collections.Generic;

namespace Together
{
    public enum TGPayingUser
    {
        TGNonPayingUser,
        TGSmallPaymentUser,
        TGMediumPaymentUser,
        TGBigPaymentUser
    }

    public static class TGSDK
    {
        public static Action<string> SDKInitFinishedCallback;
        public static Action<string> PreloadAdSuccessCallback;
        public static Action<string> PreloadAdFailedCallback;
        public static Action<string> CPAdLoadedCallback;
        public static Action<string> VideoAdLoadedCallback;
        public static Action<string> AdShowSuccessCallback;
        public static Action<string> AdShowFailedCallback;
        public static Action<string> AdClickCallback;
        public static Action<string> AdCompleteCallback;
        public static Action<string> AdCloseCallback;
        public static Action<string> AdRewardSuccessCallback;
        public static Action<string> AdRewardFailedCallback;

        static bool initialized;
        static bool preloaded;
        static readonly List<string> shown = new List<string>();

        /// <summary>The scenes whose ads were shown, in order (what a player would have seen).</summary>
        public static IList<string> ShownAds { get { return shown; } }

        public static void Initialize(string appId)
        {
            initialized = true;
            Call(SDKInitFinishedCallback, appId);
        }

        public static void TagPayingUser(TGPayingUser user, string currency, float currentAmount, float totalAmount)
        {
        }

        public static void PreloadAd()
        {
            if (!initialized)
            {
                Call(PreloadAdFailedCallback, "not initialized");
                return;
            }
            preloaded = true;
            Call(PreloadAdSuccessCallback, "");
            Call(CPAdLoadedCallback, "");
            Call(VideoAdLoadedCallback, "");
        }

        public static bool CouldShowAd(string sceneId)
        {
            return preloaded;
        }

        public static string GetCPImagePath(string sceneId)
        {
            return null;
        }

        public static void ShowCPView(string sceneId)
        {
            shown.Add(sceneId);
        }

        public static void ReportCPClose(string sceneId)
        {
        }

        public static void ShowTestView(string sceneId)
        {
            Console.WriteLine("[TGSDK] test view " + sceneId);
        }

        public static void ShowAd(string sceneId)
        {
            if (!preloaded)
            {
                Call(AdShowFailedCallback, sceneId);
                return;
            }
            shown.Add(sceneId);
            Console.WriteLine("[TGSDK] ad shown: " + sceneId);
            Call(AdShowSuccessCallback, sceneId);
            Call(AdCompleteCallback, sceneId);
            Call(AdRewardSuccessCallback, sceneId);
            Call(AdCloseCallback, sceneId);
        }

        /// <summary>Back to a fresh SDK (host side, for tests).</summary>
        public static void Reset()
        {
            initialized = preloaded = false;
            shown.Clear();
        }

        static void Call(Action<string> callback, string msg)
        {
            if (callback != null) callback(msg);
        }
    }
}
