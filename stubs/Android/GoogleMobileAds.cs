// Stand-in for the Google Mobile Ads SDK (an ad service, not served here): loading an ad makes it
// loaded (on the UI thread, as the SDK calls back); showing one prints it on the phone and then
// closes it, a rewarded video after it was opened, started, completed and rewarded.
using Android.Content;
using Android.Gms.Ads.Reward;
using StandIn;

namespace Android.Gms.Ads
{
    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdClosed()
        {
        }
    }

    public class AdRequest : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public Builder AddTestDevice(string deviceId) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public AdListener AdListener { get; set; }
        public string AdUnitId { get; set; }
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// The request is ignored and loading always succeeds on a later UI turn, where the SDK
        /// fetches an ad over the network and can fail to load.
        /// </summary>
        public void LoadAd(AdRequest request) => Phone.Current.Post(() => IsLoaded = true);

        public void Show()
        {
            Phone.Current.Print($"ad: interstitial {AdUnitId}");
            IsLoaded = false;
            Phone.Current.Post(() => AdListener?.OnAdClosed());
        }
    }

    public static class MobileAds
    {
        public static void Initialize(Context context)
        {
        }

        public static IRewardedVideoAd GetRewardedVideoAdInstance(Context context) => new RewardedVideoAd();
    }
}

namespace Android.Gms.Ads.Reward
{
    public interface IRewardItem
    {
        string Type { get; }
        int Amount { get; }
    }

    public interface IRewardedVideoAdListener
    {
        void OnRewarded(IRewardItem reward);
        void OnRewardedVideoAdClosed();
        void OnRewardedVideoAdFailedToLoad(int errorCode);
        void OnRewardedVideoAdLeftApplication();
        void OnRewardedVideoAdLoaded();
        void OnRewardedVideoAdOpened();
        void OnRewardedVideoStarted();
        void OnRewardedVideoCompleted();
    }

    public interface IRewardedVideoAd
    {
        IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
        bool IsLoaded { get; }
        void LoadAd(string adUnitId, AdRequest request);
        void Show();
    }

    class RewardedVideoAd : IRewardedVideoAd
    {
        string adUnitId;

        public IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
        public bool IsLoaded { get; private set; }

        public void LoadAd(string adUnitId, AdRequest request)
        {
            this.adUnitId = adUnitId;
            Phone.Current.Post(() =>
            {
                IsLoaded = true;
                RewardedVideoAdListener?.OnRewardedVideoAdLoaded();
            });
        }

        public void Show()
        {
            Phone.Current.Print($"ad: rewarded {adUnitId}");
            IsLoaded = false;
            // The whole sequence, from opened to closed, runs in one UI turn with no video shown
            // and no failure path, where the SDK plays the video and can fail or be closed early.
            Phone.Current.Post(() =>
            {
                var listener = RewardedVideoAdListener;
                listener?.OnRewardedVideoAdOpened();
                listener?.OnRewardedVideoStarted();
                listener?.OnRewardedVideoCompleted();
                // The reward is always of type "reward" with amount 1, where the SDK gives the
                // values set for the ad unit.
                listener?.OnRewarded(new RewardItem());
                listener?.OnRewardedVideoAdClosed();
            });
        }

        class RewardItem : IRewardItem
        {
            public string Type => "reward";
            public int Amount => 1;
        }
    }
}
