// Stand-in for Mono.Android (the Android SDK, not on these machines): the activity, intents,
// content resolver, media store, toasts and permissions that src/Droid calls. The work they hand
// to the OS, other apps or the screen goes to the stand-in phone; files live in its data folder:
// cache/ (CacheDir), files/<type>/ (GetExternalFilesDir) and Pictures/ (the gallery behind the
// MediaStore, one file a row, named by its title).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using StandIn;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    public class Activity : Content.Context
    {
        /// <summary>
        /// Does nothing in this stub, whereas Android's Activity.onCreate sets up the activity and
        /// must be reached from the subclass.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Content.Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public void StartActivityForResult(Content.Intent intent, int requestCode) =>
            Phone.Current.StartActivityForResult(this, intent, requestCode);

        public void RunOnUiThread(Action action)
        {
            if (Phone.Current.IsUiThread) action();
            else Phone.Current.Post(action);
        }

        internal void Create() => OnCreate(null);

        internal void SendActivityResult(int requestCode, Result resultCode, Content.Intent data) =>
            OnActivityResult(requestCode, resultCode, data);
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public Java.IO.File CacheDir => Folder("cache");
        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public PackageManager PackageManager { get; } = new PackageManager();

        /// <summary>
        /// A null type throws here, since Path.Combine rejects null, whereas Android returns the
        /// root of the app's external files folder for null.
        /// </summary>
        public Java.IO.File GetExternalFilesDir(string type) => Folder(Path.Combine("files", type));

        static Java.IO.File Folder(string name)
        {
            var folder = new Java.IO.File(Path.Combine(Phone.Current.DataDir, name));
            folder.Mkdirs();
            return folder;
        }
    }

    public class PackageManager
    {
    }

    public class ComponentName
    {
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        GrantWriteUriPermission = 2,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent()
        {
        }

        public Intent(string action) => Action = action;

        public string Action { get; }
        public string Type { get; private set; }
        public Net.Uri Data { get; internal set; }
        public ActivityFlags Flags { get; private set; }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, Net.Uri value)
        {
            extras[name] = value;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        internal object GetExtra(string name) => extras.TryGetValue(name, out var value) ? value : null;

        /// <summary>
        /// Null when no app on the phone answers the intent.
        /// </summary>
        public ComponentName ResolveActivity(PackageManager packageManager) =>
            Phone.Current.CanHandle(this) ? new ComponentName() : null;

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.extras[ExtraIntent] = target;
            return chooser;
        }
    }

    public class ContentValues : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void Put(string key, string value) => values[key] = value;

        public void Put(string key, long value) => values[key] = value;

        internal object Get(string key) => values.TryGetValue(key, out var value) ? value : null;
    }

    /// <summary>
    /// Opens file Uris, the FileProvider's content Uris and MediaStore rows as files.
    /// </summary>
    public class ContentResolver : Java.Lang.Object
    {
        public Stream OpenInputStream(Net.Uri uri) => new FileStream(FileFor(uri), FileMode.Open, FileAccess.Read);

        public Stream OpenOutputStream(Net.Uri uri) => new FileStream(FileFor(uri), FileMode.Create);

        /// <summary>
        /// The new row's Uri ends in the escaped title, not in a numeric id as on Android, and only
        /// the title is read; the other values are dropped.
        /// </summary>
        public Net.Uri Insert(Net.Uri url, ContentValues values)
        {
            var uri = Net.Uri.Parse(url + "/" + Uri.EscapeDataString((string)values.Get(MediaStore.Images.ImageColumns.Title)));
            Directory.CreateDirectory(GalleryFolder);
            File.Create(FileFor(uri)).Dispose();
            return uri;
        }

        /// <summary>
        /// The where clause and its arguments are ignored in this stub, unlike Android, which
        /// deletes only the rows they select; here the Uri alone names the file.
        /// </summary>
        public int Delete(Net.Uri url, string where, string[] selectionArgs)
        {
            var file = FileFor(url);
            if (!File.Exists(file)) return 0;
            File.Delete(file);
            return 1;
        }

        static string GalleryFolder => Path.Combine(Phone.Current.DataDir, "Pictures");

        internal string FileFor(Net.Uri uri)
        {
            if (uri.Scheme == "file") return uri.Path;
            var gallery = MediaStore.Images.Media.ExternalContentUri + "/";
            if (uri.ToString().StartsWith(gallery)) return Path.Combine(GalleryFolder, uri.LastPathSegment + ".jpg");
            return AndroidX.Core.Content.FileProvider.FileFor(uri);
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";
    }
}

namespace Android.Net
{
    /// <summary>
    /// scheme://authority/path, the authority kept as written (content authorities are case
    /// sensitive).
    /// </summary>
    public class Uri : Java.Lang.Object
    {
        readonly string uri;

        Uri(string uri) => this.uri = uri;

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromFile(Java.IO.File file) =>
            new Uri("file://" + string.Join("/", file.AbsolutePath.Split('/').Select(System.Uri.EscapeDataString)));

        string Rest => uri.Substring(uri.IndexOf("://") + 3);

        public string Scheme => uri.Substring(0, uri.IndexOf("://"));
        public string Authority => Rest.Split('/')[0];
        public string Path => System.Uri.UnescapeDataString(Rest.Substring(Authority.Length));
        public string LastPathSegment => System.IO.Path.GetFileName(Path);

        public override string ToString() => uri;
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class Images
        {
            public static class ImageColumns
            {
                public const string Title = "title";
                public const string MimeType = "mime_type";
                public const string DateAdded = "date_added";
                public const string DateTaken = "datetaken";
            }

            public static class Media
            {
                public static Net.Uri ExternalContentUri => Net.Uri.Parse("content://media/external/images/media");
            }
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text) => this.text = text;

        public static Toast MakeText(Content.Context context, string text, ToastLength duration) => new Toast(text);

        /// <summary>
        /// Prints the text instead of showing it on screen, and the duration given to MakeText is
        /// not kept.
        /// </summary>
        public void Show() => Phone.Current.Print("toast: " + text);
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}
