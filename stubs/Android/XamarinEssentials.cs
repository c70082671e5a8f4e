// Stand-in for Xamarin.Essentials: the served package's netstandard build throws for AppInfo and
// Share. AppInfo reads the package of the app's AndroidManifest.xml; Share is the phone's share
// sheet, which shows the title and the file.
using System.Threading.Tasks;
using StandIn;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle)
        {
        }
    }

    public static class AppInfo
    {
        public static string PackageName => (string)Phone.AppManifest.Attribute("package");
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            Phone.Current.Print($"share: {request.Title} {request.File.FullPath}");
            return Task.CompletedTask;
        }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }
    }
}
