// The stand-in phone's side of Xamarin.Forms (host side): the platform services that Forms asks
// the Android platform for. Forms measures and lays out its own elements; for a native control
// the phone answers with plain estimates, as it draws no widgets.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIn
{
    class PhonePlatformServices : IPlatformServices
    {
        readonly Phone phone;

        public PhonePlatformServices(Phone phone) => this.phone = phone;

        public bool IsInvokeRequired => !phone.IsUiThread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => phone.Post(action);

        /// <summary>
        /// The app runs no Forms animations or timers; its slide has a timer of its own.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException("no Forms animations on the stand-in phone");

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Title: return 24;
                case NamedSize.Header: return 96;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// Text controls are as wide as their text, an entry has a fixed size, an image its
        /// requests, a progress wheel 48; other native views have no size of their own.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            switch (view)
            {
                case Button button:
                    return TextSize(button.Text, button.FontSize, 32, 24);
                case Label label:
                    return TextSize(label.Text, label.FontSize, 0, 0);
                case Entry entry:
                    return new SizeRequest(new Size(200, 44));
                case Image image:
                    return new SizeRequest(new Size(Math.Max(0, image.WidthRequest), Math.Max(0, image.HeightRequest)));
                case ActivityIndicator indicator:
                    return new SizeRequest(new Size(48, 48));
                default:
                    return new SizeRequest(new Size(0, 0));
            }
        }

        static SizeRequest TextSize(string text, double fontSize, double paddingX, double paddingY) =>
            new SizeRequest(new Size((text?.Length ?? 0) * fontSize * 0.6 + paddingX, fontSize * 1.2 + paddingY));

        public void StartTimer(TimeSpan interval, Func<bool> callback) =>
            throw new NotSupportedException("no Forms timers on the stand-in phone");

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            throw new NotSupportedException("the stand-in phone has no network");

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => phone.Print($"open: {uri}");

        public void QuitApplication() => phone.Quit();
    }

    class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(Phone.ScreenWidth * 2, Phone.ScreenHeight * 2);
        public override Size ScaledScreenSize => new Size(Phone.ScreenWidth, Phone.ScreenHeight);
        public override double ScalingFactor => 2;
    }

    class PhoneSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
