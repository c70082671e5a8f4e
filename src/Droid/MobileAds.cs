/*
 * Wraps Google Mobile Ads interstitial and rewarded video ads behind IMobileAds. Callers set the
 * ad unit ids, may add test devices, call Init, then use the Cache methods to load ads and the
 * Show methods to display them. Each Show returns a task that is false at once when no ad is
 * loaded, and true when the ad is closed. The close callbacks complete that task and start loading
 * the next ad. Both ad kinds share one pending task field.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;

namespace DalsaRio.Droid
{
    public class MobileAds : AdListener, IMobileAds, IRewardedVideoAdListener
	{
		InterstitialAd interstitialAd;
		IRewardedVideoAd rewardedVideoAd;
		/// <summary>
		/// Shared by both ad kinds: each Show call replaces it, and the close callbacks complete
		/// and clear it, so only the latest Show's task is ever completed.
		/// </summary>
		TaskCompletionSource<bool> taskCompletionSource;
		Action<RewardItem> rewardAction;

		Android.Content.Context Context => MainActivity.Instance;

		public string InterstitialAdUnitId { get; set; }
		public string RewardedVideoAdUnitId { get; set; }

		public List<string> TestDevices { get; } = new List<string>();
		public event Action<string> OnLogInfo;
		public event Action<string> OnLogWarning;

		public bool HasCachedInterstitial => interstitialAd != null && interstitialAd.IsLoaded;
		public bool HasCachedRewardedVideo => rewardedVideoAd != null && rewardedVideoAd.IsLoaded;

		public void Init()
		{
			Android.Gms.Ads.MobileAds.Initialize(Context);
		}

		/// <summary>
		/// Built anew on each access, so test devices added later apply to the next load.
		/// </summary>
		AdRequest Request
		{
			get
			{
				var builder = new AdRequest.Builder();
				foreach (string device in TestDevices)
				{
					builder.AddTestDevice(device);
				}

				return builder.Build();
			}
		}

		public void CacheInterstitial()
		{
			if (string.IsNullOrWhiteSpace(InterstitialAdUnitId))
			{
				OnLogWarning?.Invoke("must set AdUnitId first");
				return;
			}

			OnLogInfo?.Invoke($"CacheInterstitial: {InterstitialAdUnitId}");

			if (interstitialAd == null)
			{
				// Created once and reused; later calls only reload, so changing
				// InterstitialAdUnitId after the first call does not reach this ad object.
				interstitialAd = new InterstitialAd(Context) { AdListener = this, AdUnitId = InterstitialAdUnitId };
			}

			interstitialAd.LoadAd(Request);
		}

		public void CacheRewardedVideo()
		{
			if (string.IsNullOrWhiteSpace(RewardedVideoAdUnitId))
			{
				OnLogWarning?.Invoke("must set AdUnitId first");
				return;
			}

			OnLogInfo?.Invoke($"CacheRewardedVideo: {RewardedVideoAdUnitId}");

			if (rewardedVideoAd == null)
			{
				rewardedVideoAd = Android.Gms.Ads.MobileAds.GetRewardedVideoAdInstance(Context);
				rewardedVideoAd.RewardedVideoAdListener = this;
			}

			// Unlike the interstitial, the unit id is passed on every load.
			rewardedVideoAd.LoadAd(RewardedVideoAdUnitId, Request);
		}

		public Task<bool> ShowInterstitialAsync()
		{
			taskCompletionSource = new TaskCompletionSource<bool>();
			if (HasCachedInterstitial)
			{
				interstitialAd.Show();
			}
			else
			{
				taskCompletionSource.SetResult(false);
			}

			return taskCompletionSource.Task;
		}

		public Task<bool> ShowRewardedVideoAsync(Action<RewardItem> rewarded = null)
		{
			taskCompletionSource = new TaskCompletionSource<bool>();
			if (HasCachedRewardedVideo)
			{
				rewardAction = rewarded;
				rewardedVideoAd.Show();
			}
			else
			{
				taskCompletionSource.SetResult(false);
			}

			return taskCompletionSource.Task;
		}

		public void OnRewarded(IRewardItem reward)
		{
			OnLogInfo?.Invoke($"OnRewarded: {reward.Type} {reward.Amount}");
			// The callback stored by ShowRewardedVideoAsync receives a RewardItem copy of the
			// platform reward.
			rewardAction?.Invoke(new RewardItem(reward.Type, reward.Amount));
		}

		public void OnRewardedVideoAdClosed()
		{
			OnLogInfo?.Invoke("OnRewardedVideoAdClosed");
			taskCompletionSource?.SetResult(true);
			taskCompletionSource = null;
			// Reloads so the next Show finds a cached ad.
			rewardedVideoAd?.LoadAd(RewardedVideoAdUnitId, Request);
		}

		public void OnRewardedVideoAdFailedToLoad(int errorCode)
		{
			OnLogWarning?.Invoke($"OnRewardedVideoAdFailedToLoad: {errorCode}");
		}

		public void OnRewardedVideoAdLeftApplication()
		{
			OnLogInfo?.Invoke("OnRewardedVideoAdLeftApplication");
		}

		public void OnRewardedVideoAdLoaded()
		{
			OnLogInfo?.Invoke("OnRewardedVideoAdLoaded");
		}

		public void OnRewardedVideoAdOpened()
		{
			OnLogInfo?.Invoke("OnRewardedVideoAdOpened");
		}

		public void OnRewardedVideoStarted()
		{
			OnLogInfo?.Invoke("OnRewardedVideoStarted");
		}

		public void OnRewardedVideoCompleted()
		{
			OnLogInfo?.Invoke("OnRewardedVideoCompleted");
		}

		public override void OnAdClosed()
		{
			OnLogInfo?.Invoke("OnAdClosed");
			taskCompletionSource?.SetResult(true);
			taskCompletionSource = null;
			interstitialAd?.LoadAd(Request);
			base.OnAdClosed();
		}
    }
}
