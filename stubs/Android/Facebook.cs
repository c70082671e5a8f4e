// Stand-in for the Facebook SDK (a sign-in and sharing service, not served here): the share
// dialog prints the photo's size and hashtag on the phone, as the user would see it, and reports
// success to the callback registered on it.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using StandIn;
using Xamarin.Facebook.Share;
using Xamarin.Facebook.Share.Model;

namespace Xamarin.Facebook
{
    public interface IFacebookCallback
    {
        void OnCancel();
        void OnError(FacebookException error);
        void OnSuccess(Java.Lang.Object result);
    }

    public class FacebookException : Exception
    {
    }

    public interface ICallbackManager
    {
    }

    public static class CallbackManagerFactory
    {
        public static ICallbackManager Create() => new CallbackManager();

        class CallbackManager : ICallbackManager
        {
        }
    }
}

namespace Xamarin.Facebook.Share
{
    public class Sharer
    {
        public class Result : Java.Lang.Object
        {
        }
    }
}

namespace Xamarin.Facebook.Share.Model
{
    public class SharePhoto : Java.Lang.Object
    {
        internal Bitmap Bitmap { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly SharePhoto photo = new SharePhoto();

            public Builder SetBitmap(Bitmap bitmap)
            {
                photo.Bitmap = bitmap;
                return this;
            }

            public SharePhoto Build() => photo;
        }
    }

    public class ShareHashtag : Java.Lang.Object
    {
        internal string Hashtag { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly ShareHashtag tag = new ShareHashtag();

            public Builder SetHashtag(string hashtag)
            {
                tag.Hashtag = hashtag;
                return this;
            }

            public ShareHashtag Build() => tag;
        }
    }

    public class SharePhotoContent : Java.Lang.Object
    {
        internal List<SharePhoto> Photos { get; } = new List<SharePhoto>();
        internal ShareHashtag ShareHashtag { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly SharePhotoContent content = new SharePhotoContent();

            public Builder AddPhoto(SharePhoto photo)
            {
                content.Photos.Add(photo);
                return this;
            }

            public Builder SetShareHashtag(ShareHashtag shareHashtag)
            {
                content.ShareHashtag = shareHashtag;
                return this;
            }

            public SharePhotoContent Build() => content;
        }
    }
}

namespace Xamarin.Facebook.Share.Widget
{
    public class ShareDialog : Java.Lang.Object
    {
        IFacebookCallback callback;

        public ShareDialog(Activity activity)
        {
        }

        public enum Mode
        {
            Automatic,
            Native,
            Web,
            Feed,
        }

        /// <summary>
        /// The callback manager is ignored here; in the Facebook SDK it is what carries the share
        /// activity's result back to this callback, whereas Show below calls the callback itself.
        /// </summary>
        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback) =>
            this.callback = callback;

        /// <summary>
        /// No dialog opens and the mode is ignored: each photo is printed, and success is always
        /// reported, where the SDK reports what the user did, including cancel or error.
        /// </summary>
        public void Show(SharePhotoContent content, Mode mode)
        {
            foreach (var photo in content.Photos)
            {
                Phone.Current.Print($"facebook: {photo.Bitmap.Width}x{photo.Bitmap.Height} {content.ShareHashtag?.Hashtag}");
            }
            Phone.Current.Post(() => callback?.OnSuccess(new Sharer.Result()));
        }
    }
}
