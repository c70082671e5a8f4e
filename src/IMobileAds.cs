/*
 * Declares the cross-platform contract for caching and showing interstitial and rewarded video
 * ads, with ad unit ids, test device ids, and info and warning log events. The Android
 * implementation resolves each Show task to false when nothing is cached, and to true once the ad
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalsaRio
{
    /// <summary>
    /// https://developers.google.com/admob/android/quick-start
    /// https://developers.google.com/admob/android/test-ads
    /// 
    /// https://developers.google.com/admob/android/rewarded-video
    /// https://developers.google.com/admob/android/interstitial
    /// 
    /// https://developers.google.com/admob/ios/quick-start
    /// https://developers.google.com/admob/ios/test-ads
    /// 
    /// https://developers.google.com/admob/ios/interstitial
    /// </summary>
    public interface IMobileAds
    {
        string InterstitialAdUnitId { get; set; }
        string RewardedVideoAdUnitId { get; set; }

        List<string> TestDevices { get; }
        event Action<string> OnLogInfo;
        event Action<string> OnLogWarning;

        bool HasCachedInterstitial { get; }
        bool HasCachedRewardedVideo { get; }

        void Init();
        void CacheInterstitial();
        void CacheRewardedVideo();
        Task<bool> ShowInterstitialAsync();
        /// <summary>
        /// The optional callback receives the granted reward.
        /// </summary>
        Task<bool> ShowRewardedVideoAsync(Action<RewardItem> rewarded = null);
    }
}
