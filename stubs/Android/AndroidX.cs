// Stand-in for AndroidX.Core (not on these machines): permission checks and requests, answered by
// the stand-in phone, and the FileProvider, which gives content Uris for files under the roots that
// the app's manifest names for its authority (the provider's @xml paths file).
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using StandIn;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) =>
            Phone.Current.IsGranted(permission) ? Permission.Granted : Permission.Denied;
    }

    public class FileProvider
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        /// <summary>
        /// The named roots of the provider with this authority, as (name, folder) pairs; only the
        /// cache-path roots the app declares are known here.
        /// </summary>
        static (string Name, string Folder)[] Roots(string authority)
        {
            var provider = Phone.AppManifest.Descendants("provider")
                .Single(p => (string)p.Attribute(android + "authorities") == authority);
            var resource = (string)provider.Element("meta-data").Attribute(android + "resource");
            var paths = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "xml",
                resource.Substring("@xml/".Length) + ".xml"));
            var cache = Path.Combine(Phone.Current.DataDir, "cache");
            return paths.Root.Elements("cache-path")
                .Select(root => ((string)root.Attribute("name"), Path.GetFullPath(Path.Combine(cache, (string)root.Attribute("path")))))
                .ToArray();
        }

        public static global::Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            foreach (var (name, folder) in Roots(authority))
            {
                if (Path.GetDirectoryName(file.AbsolutePath) == folder.TrimEnd('/'))
                {
                    return global::Android.Net.Uri.Parse($"content://{authority}/{name}/{Uri.EscapeDataString(Path.GetFileName(file.AbsolutePath))}");
                }
            }
            throw new ArgumentException("Failed to find configured root that contains " + file.AbsolutePath);
        }

        internal static string FileFor(global::Android.Net.Uri uri)
        {
            var name = uri.Path.Split('/')[1];
            var folder = Roots(uri.Authority).Single(root => root.Name == name).Folder;
            return Path.Combine(folder, uri.LastPathSegment);
        }
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) =>
            Phone.Current.RequestPermissions(activity, permissions, requestCode);
    }
}
