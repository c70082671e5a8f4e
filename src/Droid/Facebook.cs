/*
 * Shares a SkiaSharp image with a hashtag through the Android Facebook share dialog, and reports
 * to analytics whether the share completed, was cancelled or failed. ShareImage stores the
 * analytics data in a field before it shows the dialog. The three callback methods read that field
 * later, so each one reports the data of the most recent share.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Java.Lang;
using SkiaSharp;
using SkiaSharp.Views.Android;
using Xamarin.Facebook;
using Xamarin.Facebook.Share;
using Xamarin.Facebook.Share.Model;
using Xamarin.Facebook.Share.Widget;
using static Xamarin.Facebook.Share.Widget.ShareDialog;
using Object = Java.Lang.Object;

namespace DalsaRio.Droid
{
	public class Facebook : Object, IFacebook, IFacebookCallback
	{
		void IFacebook.ShareImage(SKImage image, string hashtag, Dictionary<string, string> themeComposerAnalyticsData)
		{
			// Stored before the dialog opens because the callbacks read it later; a second share
			// replaces it for any callback still pending.
			ThemeComposerAnalyticsData = themeComposerAnalyticsData;
			SharePhoto sharePhoto = new SharePhoto.Builder().SetBitmap(image.ToBitmap()).Build();
			ShareHashtag tag = (ShareHashtag)new ShareHashtag.Builder().SetHashtag(hashtag).Build();
			SharePhotoContent.Builder contentBuilder = new SharePhotoContent.Builder();
			contentBuilder.AddPhoto(sharePhoto);
			contentBuilder.SetShareHashtag(tag);
			SharePhotoContent content = contentBuilder.Build();

			ShareDialog shareDialog = new ShareDialog(MainActivity.Instance);
			// A new callback manager is created on each share, and this instance is registered as
			// the dialog's callback target.
			shareDialog.RegisterCallback(CallbackManagerFactory.Create(), this);
			shareDialog.Show(content, Mode.Automatic);
		}

		Dictionary<string, string> ThemeComposerAnalyticsData = new Dictionary<string, string>();
		public void OnCancel()
		{
			Analytics.TrackEvent(AnalyticEvents.FacebookShareDidCancel, ThemeComposerAnalyticsData);
		}

		public void OnError(FacebookException error)
		{
			Analytics.TrackEvent(AnalyticEvents.FacebookShareDidFail, ThemeComposerAnalyticsData);
		}

		public void OnSuccess(Object result)
		{
			Analytics.TrackEvent(AnalyticEvents.FacebookShareDidComplete, ThemeComposerAnalyticsData);
		}
	}
}
