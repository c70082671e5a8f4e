// Stand-in for Xamarin.Forms.Platform.Android (the Android platform of Xamarin.Forms, which needs
// the Android SDK): the activity that hosts a Forms application, and Forms.Init, which gives Forms
// the stand-in phone's platform services.
using Android.OS;
using StandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        /// <summary>
        /// The application that LoadApplication was given; the phone lays out its main page.
        /// </summary>
        internal Application FormsApplication { get; private set; }

        protected void LoadApplication(Application application)
        {
            FormsApplication = application;
        }
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(global::Android.Content.Context activity, Bundle bundle)
        {
            Device.PlatformServices = new PhonePlatformServices(Phone.Current);
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
        }
    }
}
