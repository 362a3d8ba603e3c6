// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), rewarded ads only: an ad loads once the SDK is
// initialized and can be shown once; shown, it plays to its end at once, grants its reward, then closes.
using System;

namespace GoogleMobileAds.Api
{
    public class InitializationStatus { }

    public static class MobileAds
    {
        internal static bool initialized;
        public static void Initialize(Action<InitializationStatus> initCompleteAction) { initialized = true; initCompleteAction?.Invoke(new InitializationStatus()); }
    }

    public class AdRequest { }

    public class LoadAdError
    {
        readonly string message;
        internal LoadAdError(string message) { this.message = message; }
        public string GetMessage() { return message; }
    }

    public class Reward
    {
        public string Type { get; internal set; }
        public double Amount { get; internal set; }
    }

    public class RewardedAd
    {
        bool shown;
        public event Action OnAdFullScreenContentClosed;

        public static void Load(string adUnitId, AdRequest request, Action<RewardedAd, LoadAdError> adLoadCallback)
        {
            if (!MobileAds.initialized) adLoadCallback(null, new LoadAdError("the Mobile Ads SDK is not initialized"));
            else if (string.IsNullOrEmpty(adUnitId) || request == null) adLoadCallback(null, new LoadAdError("invalid ad request"));
            else adLoadCallback(new RewardedAd(), null);
        }

        public bool CanShowAd() { return !shown; }

        public void Show(Action<Reward> userRewardEarnedCallback)
        {
            if (shown) return;
            shown = true;
            UnityEngine.Debug.Log("[ad] a rewarded ad was shown to its end");
            userRewardEarnedCallback?.Invoke(new Reward { Type = "reward", Amount = 1 });
            OnAdFullScreenContentClosed?.Invoke();
        }
    }
}
