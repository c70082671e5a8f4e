/*
 * Boots the Android side of the app. On creation it records itself as Instance, starts
 * Xamarin.Essentials and Forms, registers the platform services with the Forms DependencyService,
 * configures and preloads the ads, and only then loads the shared App. Later it hands activity
 * results to PicturePicker and the answer to its storage permission request to PictureShare.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms;

namespace DalsaRio.Droid
{
    [Activity(Label = "DalsaRio", MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        /// <summary>
        /// The running activity; the platform services start their intents and requests on it.
        /// </summary>
        public static MainActivity Instance { get; private set; }

        /// <summary>
        /// A request code of its own, apart from PicturePicker's 4201 and 4202.
        /// </summary>
        public const int REQUEST_STORAGE_PERMISSION = 4203;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Instance = this;
            base.OnCreate(savedInstanceState);

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            // Registered before LoadApplication, so that DependencyService.Get, as
            // CrossFacebook.Current uses it, finds an implementation once the shared code runs.
            DependencyService.Register<IPicturePicker, PicturePicker>();
            DependencyService.Register<IPictureShare, PictureShare>();
            DependencyService.Register<IFacebook, Facebook>();

            var mobileAds = new MobileAds
            {
                InterstitialAdUnitId = "<ADMOB_INTERSTITIAL_AD_UNIT_ID>",
                RewardedVideoAdUnitId = "<ADMOB_REWARDED_VIDEO_AD_UNIT_ID>"
            };
            // The handlers are attached before Init and the caching calls, so any messages those
            // calls log reach Analytics.
            mobileAds.OnLogInfo += Analytics.LogInfo;
            mobileAds.OnLogWarning += Analytics.LogWarning;
            // Registered as this very instance, so every Get returns the object with its ad unit
            // ids and handlers already set.
            DependencyService.RegisterSingleton<IMobileAds>(mobileAds);
            mobileAds.Init();
            mobileAds.CacheInterstitial();
            mobileAds.CacheRewardedVideo();

            LoadApplication(new App());
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            PicturePicker.HandleActivityResult(this, requestCode, resultCode, data);
        }

        /// <summary>
        /// An empty result means the request was interrupted, which grants nothing.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (requestCode == REQUEST_STORAGE_PERMISSION)
            {
                // True only when at least one result came back and each one is Granted; read
                // granted with write denied gives false.
                PictureShare.OnPermissionsGranted(grantResults.Length > 0 && grantResults.All(result => result == Permission.Granted));
            }
        }
    }
}
