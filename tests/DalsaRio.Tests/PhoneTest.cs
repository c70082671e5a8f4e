using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DalsaRio;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using StandIn;
using Xamarin.Forms;

namespace DalsaRio.Tests
{
    /// <summary>
    /// Runs the app on the stand-in phone, started through MainActivity as the phone program does,
    /// with a data folder of its own; Start again is a restart on that folder.
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "dalsario-test-" + Guid.NewGuid().ToString("N"));

        protected Phone Phone { get; private set; }
        protected DalsaRioPage Page => (DalsaRioPage)Phone.MainPage;

        readonly List<string> crashes = new List<string>();

        protected void Start()
        {
            NoteCrashes();
            Phone = Phone.Start(DataDir, typeof(App).Assembly);
        }

        /// <summary>
        /// An exception that escapes to the UI thread would end the app on a phone.
        /// </summary>
        void NoteCrashes() => crashes.AddRange(Phone?.Printed.Where(line => line.StartsWith("crash:")) ?? new string[0]);

        /// <summary>
        /// Starts the app and finishes the onboarding the first start shows.
        /// </summary>
        protected void StartPastOnboarding()
        {
            Start();
            Do(Enumerable.Repeat("tap Onboarding", 5).ToArray());
        }

        protected void Do(params string[] commands)
        {
            foreach (var command in commands) Phone.Execute(command);
        }

        protected T Element<T>(string name) where T : Element => Page.FindByName<T>(name);

        protected string Text(string entry) => Element<Entry>(entry).Text;

        /// <summary>
        /// The pixels of what the screen shows of the preview.
        /// </summary>
        protected byte[] Screen() => SKBitmap.FromImage(Element<SKCanvasView>("Preview").LastFrame).Bytes;

        protected string Data(params string[] path) => Path.Combine(new[] { DataDir }.Concat(path).ToArray());

        public void Dispose()
        {
            NoteCrashes();
            Phone?.Quit();
            if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
            Xunit.Assert.Empty(crashes);
        }
    }
}
