// The stand-in phone (host side): plays the Android device and OS that start and run the app, as
// no Android runs on these machines. It starts the app's launcher activity as Android does, runs
// one UI thread, lays the main page out on its screen, answers for the other apps and screens the
// app sends the user to (gallery, camera, permission dialog), keeps the phone's storage in a data
// folder, and prints what the user would see outside the app.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Application = Xamarin.Forms.Application;

namespace StandIn
{
    public class Phone
    {
        public const int ScreenWidth = 411;
        public const int ScreenHeight = 731;
        /// <summary>
        /// After a command the phone waits until its UI thread had nothing to do for this long.
        /// </summary>
        static readonly TimeSpan IdleTime = TimeSpan.FromMilliseconds(250);

        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread uiThread;
        readonly TextWriter output;
        readonly List<string> printed = new List<string>();
        long posted;
        volatile bool busy;

        public static Phone Current { get; private set; }

        public string DataDir { get; }
        public Activity Activity { get; private set; }
        public Page MainPage => Application.Current?.MainPage;

        /// <summary>
        /// The app's AndroidManifest.xml, which its build puts beside it.
        /// </summary>
        internal static XElement AppManifest =>
            XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")).Root;

        /// <summary>
        /// What the user picks in the gallery (null: the user cancels), the photo the camera app
        /// takes (null: there is no camera app), and how the user answers a permission request.
        /// </summary>
        public string GalleryFile { get; set; }
        public string CameraFile { get; set; }
        public bool GrantsPermissions { get; set; } = true;

        Phone(string dataDir, TextWriter output)
        {
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(DataDir);
            this.output = output;
            uiThread = new Thread(RunUiThread) { IsBackground = true, Name = "UI" };
            uiThread.Start();
        }

        /// <summary>
        /// Starts the app whose assembly holds the launcher activity, on a phone whose storage is
        /// dataDir, and returns when the app has settled. A phone already running is shut down
        /// first, so starting again on the same folder is a restart.
        /// </summary>
        public static Phone Start(string dataDir, Assembly app, TextWriter output = null)
        {
            Current?.Quit();
            var phone = new Phone(dataDir, output ?? TextWriter.Null);
            Current = phone;
            Microsoft.AppCenter.AppCenter.Reset();
            phone.Run(() => phone.Launch(app));
            return phone;
        }

        void Launch(Assembly app)
        {
            var launcher = app.GetTypes().Single(type =>
                type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Activity = (Activity)Activator.CreateInstance(launcher);
            Activity.Create();
            var application = ((FormsAppCompatActivity)Activity).FormsApplication;
            var page = application.MainPage;
            EnablePlatform(page);
            page.DescendantAdded += (sender, e) => EnablePlatform(e.Element);
            page.Layout(new Rectangle(0, 0, ScreenWidth, ScreenHeight));
            application.SendStart();
            page.SendAppearing();
        }

        /// <summary>
        /// Forms lays out only the elements a platform renders; on this phone that is all of them.
        /// </summary>
        static void EnablePlatform(Element element)
        {
            if (element is VisualElement visual) visual.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)element).LogicalChildren) EnablePlatform(child);
        }

        public void Quit()
        {
            queue.CompleteAdding();
            uiThread.Join();
            if (Current == this) Current = null;
        }

        #region UI thread
        public bool IsUiThread => Thread.CurrentThread == uiThread;

        public void Post(Action action)
        {
            if (queue.IsAddingCompleted) return;
            Interlocked.Increment(ref posted);
            try { queue.Add(action); } catch (InvalidOperationException) { }
        }

        void RunUiThread()
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext(this));
            foreach (var action in queue.GetConsumingEnumerable())
            {
                busy = true;
                try { action(); }
                catch (Exception e) { Print("crash: " + e); }
                finally { busy = false; }
            }
        }

        /// <summary>
        /// Runs the action on the UI thread and returns once the app has settled.
        /// </summary>
        public void Run(Action action)
        {
            Post(action);
            WaitIdle();
        }

        public void WaitIdle()
        {
            var quiet = Stopwatch.StartNew();
            long seen = -1;
            while (quiet.Elapsed < IdleTime)
            {
                long now = Interlocked.Read(ref posted);
                if (now != seen || busy || queue.Count > 0)
                {
                    seen = now;
                    quiet.Restart();
                }
                Thread.Sleep(5);
            }
        }

        class UiContext : SynchronizationContext
        {
            readonly Phone phone;

            public UiContext(Phone phone) => this.phone = phone;

            public override void Post(SendOrPostCallback d, object state) => phone.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (phone.IsUiThread) d(state);
                else using (var done = new ManualResetEventSlim())
                {
                    phone.Post(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
        #endregion

        #region What the user sees outside the app
        public IReadOnlyList<string> Printed
        {
            get { lock (printed) return printed.ToArray(); }
        }

        public void Print(string line)
        {
            lock (printed)
            {
                printed.Add(line);
                output.WriteLine(line);
            }
        }
        #endregion

        #region Other apps and screens
        /// <summary>
        /// Whether an app on this phone answers the intent: the camera only when a photo is set.
        /// </summary>
        internal bool CanHandle(Intent intent) =>
            intent.Action != MediaStore.ActionImageCapture || CameraFile != null;

        /// <summary>
        /// The gallery (behind the chooser) and the camera app answer on the UI thread, as their
        /// results reach the activity on Android.
        /// </summary>
        internal void StartActivityForResult(Activity activity, Intent intent, int requestCode)
        {
            if (intent.Action == Intent.ActionChooser) intent = (Intent)intent.GetExtra(Intent.ExtraIntent);
            Result result = Result.Canceled;
            Intent data = null;
            if (intent.Action == Intent.ActionGetContent && GalleryFile != null)
            {
                result = Result.Ok;
                data = new Intent { Data = Android.Net.Uri.FromFile(new Java.IO.File(GalleryFile)) };
            }
            else if (intent.Action == MediaStore.ActionImageCapture && CameraFile != null)
            {
                var target = activity.ContentResolver.FileFor((Android.Net.Uri)intent.GetExtra(MediaStore.ExtraOutput));
                File.Copy(CameraFile, target, true);
                result = Result.Ok;
            }
            Post(() => activity.SendActivityResult(requestCode, result, data));
        }

        string PermissionsFile => Path.Combine(DataDir, "permissions");

        internal bool IsGranted(string permission) =>
            File.Exists(PermissionsFile) && File.ReadAllLines(PermissionsFile).Contains(permission);

        /// <summary>
        /// The user answers as last told; a granted permission stays granted.
        /// </summary>
        internal void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            Post(() =>
            {
                if (GrantsPermissions) File.AppendAllLines(PermissionsFile, permissions.Where(p => !IsGranted(p)));
                var results = permissions.Select(p => IsGranted(p) ? Permission.Granted : Permission.Denied).ToArray();
                activity.OnRequestPermissionsResult(requestCode, permissions, results);
            });
        }
        #endregion

        #region Commands
        /// <summary>
        /// Carries out one command line (see the README) and returns once the app has settled.
        /// </summary>
        public void Execute(string line)
        {
            var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return;
            string Arg(int i) => parts.Length > i ? parts[i] : null;
            switch (parts[0])
            {
                case "tap": Run(() => Tap(Arg(1))); break;
                case "type":
                    var text = line.Trim().Split(' ', 3).ElementAtOrDefault(2) ?? "";
                    Run(() => { if (Find(Arg(1)) is Entry entry) entry.Text = text; });
                    break;
                case "pan": Run(() => Pan(Arg(1), Number(Arg(2)), Number(Arg(3)))); break;
                case "pinch": Run(() => Pinch(Arg(1), Number(Arg(2)))); break;
                case "gallery": GalleryFile = FullPath(Arg(1)); break;
                case "camera": CameraFile = FullPath(Arg(1)); break;
                case "permission": GrantsPermissions = Arg(1) != "deny"; break;
                case "shot": Shot(Arg(1)); break;
                default: Print("unknown command: " + line); break;
            }
        }

        static double Number(string text) => double.Parse(text, CultureInfo.InvariantCulture);

        static string FullPath(string path) => path == null ? null : Path.GetFullPath(path);

        /// <summary>
        /// An element the user can reach: named on the page and shown.
        /// </summary>
        VisualElement Find(string name)
        {
            var element = MainPage.FindByName<VisualElement>(name);
            for (Element e = element; e is VisualElement v; e = e.Parent)
            {
                if (!v.IsVisible)
                {
                    Print($"not visible: {name}");
                    return null;
                }
            }
            if (element == null) Print($"no element: {name}");
            return element;
        }

        void Tap(string name)
        {
            var element = Find(name);
            if (element is Button button) button.SendClicked();
            else if (element is View view)
            {
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>()) tap.SendTapped(view);
            }
        }

        void Pan(string name, double dx, double dy)
        {
            if (!(Find(name) is View view)) return;
            foreach (IPanGestureController pan in view.GestureRecognizers.OfType<PanGestureRecognizer>())
            {
                pan.SendPanStarted(view, 1);
                pan.SendPan(view, dx, dy, 1);
                pan.SendPanCompleted(view, 1);
            }
        }

        void Pinch(string name, double scale)
        {
            if (!(Find(name) is View view)) return;
            var center = new Point(0.5, 0.5);
            foreach (IPinchGestureController pinch in view.GestureRecognizers.OfType<PinchGestureRecognizer>())
            {
                pinch.SendPinchStarted(view, center);
                pinch.SendPinch(view, scale, center);
                pinch.SendPinchEnded(view);
            }
        }

        /// <summary>
        /// Saves what the screen shows of the page's Skia view as PNG.
        /// </summary>
        public void Shot(string file)
        {
            SKImage frame = null;
            Run(() => frame = Descendants(MainPage).OfType<SKCanvasView>().First().LastFrame);
            if (frame == null)
            {
                Print("no frame yet");
                return;
            }
            using (var data = frame.Encode(SKEncodedImageFormat.Png, 100))
            using (var stream = File.Create(file))
            {
                data.SaveTo(stream);
            }
        }

        static IEnumerable<Element> Descendants(Element element) =>
            ((IElementController)element).LogicalChildren.SelectMany(child => Descendants(child).Prepend(child));
        #endregion
    }
}
