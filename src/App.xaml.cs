/*
 * Xamarin.Forms application class: the constructor loads the XAML and sets the root page, OnStart
 * starts App Center analytics and crash reporting, and the class receives Branch session
 * callbacks.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalsaRio {
    public partial class App: Application, BranchXamarinSDK.IBranchSessionInterface, BranchXamarinSDK.IBranchBUOSessionInterface {
        public App() {
            // Loads the markup from App.xaml before the root page is created.
            InitializeComponent();

            MainPage = new DalsaRioPage();
        }

        protected override void OnStart() {
            // The key string has one semicolon-separated segment per platform, and App Center uses
            // the segment for the OS it runs on.
            AppCenter.Start("android=<APPCENTER_ANDROID_SECRET>;" +
                    "ios=<APPCENTER_IOS_SECRET>;", typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Crashes));
        }

        protected override void OnSleep() {
        }

        protected override void OnResume() {
        }


        public void InitSessionComplete(Dictionary<string, object> data) {
        }

        public void CloseSessionComplete() {
        }

        public void SessionRequestError(BranchXamarinSDK.BranchError error) {
        }

        /// <summary>
        /// This overload serves the universal-object interface, while the dictionary overload
        /// serves the plain session interface.
        /// </summary>
        public void InitSessionComplete(BranchXamarinSDK.BranchUniversalObject buo, BranchXamarinSDK.BranchLinkProperties blp) {
        }
    }
}
