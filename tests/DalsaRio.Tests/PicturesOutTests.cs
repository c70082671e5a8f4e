/*
 * Tests how a finished poster leaves the app: the share sheet, saving to the gallery behind the
 * storage permission, Facebook with its App Center events, and the ads shown before some of these
 * actions. Most checks read the phone's printed lines (share, toast, facebook, ad) and the
 * Pictures folder under the data folder. MobileAds and PictureShare are also called directly, to
 * test ad loading and non-image data.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DalsaRio.Droid;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;
using AppCenterAnalytics = Microsoft.AppCenter.Analytics.Analytics;

namespace DalsaRio.Tests
{
    public class PicturesOutTests : PhoneTest
    {
        /// <summary>
        /// The exact lines the phone prints when it shows each kind of ad.
        /// </summary>
        const string Interstitial = "ad: interstitial <ADMOB_INTERSTITIAL_AD_UNIT_ID>";
        const string Rewarded = "ad: rewarded <ADMOB_REWARDED_VIDEO_AD_UNIT_ID>";

        /// <summary>
        /// Pictures exists only after a first save, so a missing folder counts as an empty gallery.
        /// </summary>
        string[] Gallery => Directory.Exists(Data("Pictures")) ? Directory.GetFiles(Data("Pictures")) : new string[0];

        bool ShareButtonsShown => Element<Button>("SaveButton").IsVisible && Element<Button>("ShareButton").IsVisible;

        /// <summary>
        /// The file the share sheet was last handed.
        /// </summary>
        string Shared => Phone.Printed.Last(line => line.StartsWith("share: Teilen ")).Substring("share: Teilen ".Length);

        [Fact]
        public void ShareHandsThePosterAsJpegToTheShareSheet()
        {
            // The shared file goes to files/Pictures. Its name is logo 1 and logo 2, then
            // name(age), then six hex digits, and it holds a 1024x768 JPEG.
            StartPastOnboarding();
            Do("tap ShareButton");
            Assert.Equal(Data("files", "Pictures"), Path.GetDirectoryName(Shared));
            Assert.StartsWith($"{Page.Logo1}{Page.Logo2}_{Page.Name}({Page.Age})_", Path.GetFileName(Shared));
            Assert.Matches(@"_[0-9A-F]{6}\.jpg$", Shared);
            using (var codec = SKCodec.Create(Shared))
            {
                Assert.Equal(SKEncodedImageFormat.Jpeg, codec.EncodedFormat);
                Assert.Equal((1024, 768), (codec.Info.Width, codec.Info.Height));
            }

            // A file that can't be written is not handed on.
            File.Delete(Shared);
            // A folder at the file's path makes the write fail. The error toast must follow, with
            // no second share line.
            Directory.CreateDirectory(Shared);
            Do("tap ShareButton");
            Assert.Equal("toast: Bild konnte nicht gespeichert werden. Es ist ein unerwarteter Fehler aufgetreten.", Phone.Printed.Last());
            Assert.Single(Phone.Printed, line => line.StartsWith("share:"));
        }

        [Fact]
        public void SaveAsksForThePermissionAndStoresThePosterInTheGallery()
        {
            StartPastOnboarding();
            // The permission command sets the answer the phone gives to the next request. A denial
            // leaves the gallery empty, and the buttons stay visible.
            Do("permission deny", "tap SaveButton");
            Assert.Equal("toast: Bild konnte nicht gespeichert werden. Bitte Berechtigung auf Medienspeicher prüfen.", Phone.Printed.Last());
            Assert.Empty(Gallery);
            Assert.True(ShareButtonsShown);

            // Once granted, the poster is stored in Pictures as a JPEG.
            Do("permission grant", "tap SaveButton");
            Assert.Equal("toast: Bild wurde gespeichert.", Phone.Printed.Last());
            var saved = Assert.Single(Gallery);
            Assert.Equal(SKEncodedImageFormat.Jpeg, SKCodec.Create(saved).EncodedFormat);
            Assert.True(ShareButtonsShown);

            // Granted stays granted, also when the user would now deny.
            Do("permission deny", "tap SaveButton");
            Assert.Equal("toast: Bild wurde gespeichert.", Phone.Printed.Last());
        }

        [Fact]
        public void FacebookGetsThePosterWithTheHashtagAndAppCenterTheOutcome()
        {
            StartPastOnboarding();
            Do("tap FacebookButton");
            // The Facebook line gives the poster's size and the hashtag.
            Assert.Equal("facebook: 1024x768 #dalsariomaker", Phone.Printed.Last());
            var events = AppCenterAnalytics.ReceivedEvents.Where(e => e.Name.StartsWith("FacebookShare")).ToArray();
            // The tap and the completion are logged in that order, and both name the composer of
            // theme zero.
            Assert.Equal(new[] { "FacebookShareButtonTapped", "FacebookShareDidComplete" }, events.Select(e => e.Name));
            Assert.All(events, e => Assert.Equal("SchwiegersohnGebuchtThemeComposer", e.Properties["ThemeComposer"]));
        }

        [Fact]
        public void EverySecondShareShowsAnAdFirstAndEverySixthARewardedVideo()
        {
            StartPastOnboarding();
            // Eight actions in a row: share, save, facebook, share, save, share, share, share.
            Do("tap ShareButton", "tap SaveButton", "tap FacebookButton", "tap ShareButton", "tap SaveButton", "tap ShareButton", "tap ShareButton", "tap ShareButton");
            // Each outside line is reduced to its kind. Ad lines are kept whole.
            var outside = Phone.Printed.Select(line => line.StartsWith("share:") ? "share" : line.StartsWith("facebook:") ? "facebook" : line.StartsWith("toast:") ? "save" : line).ToArray();
            // Save and Facebook count as well as share. Every even-numbered action (2nd, 4th, 6th,
            // 8th) is preceded by an ad, and the 6th gets a rewarded video instead of an
            // interstitial.
            Assert.Equal(new[] { "share", Interstitial, "save", "facebook", Interstitial, "share", "save", Rewarded, "share", "share", Interstitial, "share" }, outside);
        }

        [Fact]
        public void AdsThatAreNotLoadedAreRequestedForLater()
        {
            StartPastOnboarding();
            // Registering a new MobileAds replaces the one in use, and the new one starts with
            // nothing loaded.
            var ads = new MobileAds { InterstitialAdUnitId = "later", RewardedVideoAdUnitId = "later too" };
            DependencyService.RegisterSingleton<IMobileAds>(ads);
            // The second share would show an ad, but none is loaded. Nothing is shown, and both
            // kinds get requested instead.
            Do("tap ShareButton", "tap ShareButton");
            Assert.DoesNotContain(Phone.Printed, line => line.StartsWith("ad:"));
            Assert.True(ads.HasCachedInterstitial && ads.HasCachedRewardedVideo);
            // On the fourth share the interstitial requested earlier is ready and is shown with
            // its own unit id.
            Do("tap ShareButton", "tap ShareButton");
            Assert.Contains("ad: interstitial later", Phone.Printed);

            // Without unit ids nothing is loaded, with a warning for each kind.
            var warnings = new System.Collections.Generic.List<string>();
            var none = new MobileAds();
            // Warnings are collected through the event, not read from printed lines.
            none.OnLogWarning += warnings.Add;
            Phone.Run(() =>
            {
                none.CacheInterstitial();
                none.CacheRewardedVideo();
            });
            Assert.Equal(2, warnings.Count);
            Assert.False(none.HasCachedInterstitial || none.HasCachedRewardedVideo);
        }

        [Fact]
        public void PictureFileNameIsCleanedAndBounded()
        {
            StartPastOnboarding();
            // Logo1 is only spaces and Logo2 only punctuation, so both clean to nothing.
            Do("type NameEntry Jürgen!? vom Bodensee.", "type AgeEntry 12345", "type Logo1Entry  ", "type Logo2Entry ?!");
            Do("tap ShareButton");
            // Worked example: cleaning removes "!?" and ".". The name is cut to 16 characters
            // ("Jürgen vom Boden") after cleaning, age 12345 is cut to 1234, and the empty logos
            // give DalsaRioMaker.
            Assert.Matches(@"^DalsaRioMaker_Jürgen vom Boden\(1234\)_[0-9A-F]{6}\.jpg$", Path.GetFileName(Shared));

            Do("type Logo1Entry Ein sehr langes Logo mit", "type Logo2Entry Zeilen", "tap ShareButton");
            // The logos lose their spaces and are cut to 24 characters together:
            // "EinsehrlangesLogomitZeil".
            Assert.Matches(@"^EinsehrlangesLogomitZeil_Jürgen vom Boden\(1234\)_[0-9A-F]{6}\.jpg$", Path.GetFileName(Shared));
        }

        [Fact]
        public void DataThatIsNotAnImageLeavesNoGalleryRow()
        {
            StartPastOnboarding();
            // The three bytes are not an image. The result is the image-creation toast, and no
            // file remains in Pictures.
            Phone.Run(async () => await new PictureShare().StorePictureToGalleryAsync("kaputt", new byte[] { 1, 2, 3 }));
            Assert.Equal("toast: Es ist ein Fehler bei der Bild-Erstellung aufgetreten.", Phone.Printed.Last());
            Assert.Empty(Gallery);
        }
    }
}
