// Stand-in for Android.Runtime of Mono.Android (not served here): what the app's generated
// Resource.designer.cs calls. The resource ids in that file are final on this phone.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
