// Stand-in for SkiaSharp.Views.Forms (the package is not served here): the Forms view that the app
// paints with Skia, and the arguments of its paint event. It paints as Android does: an
// invalidation schedules one paint on the UI thread (several in a row still give one frame), into
// a surface of the view's size at a density of 2, and the last frame is kept as the screen.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        const float Density = 2;
        bool paintPending;

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>
        /// What the screen shows of this view: the last frame painted, or null before the first.
        /// </summary>
        public SKImage LastFrame { get; private set; }

        public void InvalidateSurface()
        {
            if (paintPending) return;
            paintPending = true;
            Device.BeginInvokeOnMainThread(Paint);
        }

        /// <summary>
        /// A view that gets a new size is drawn again, as on Android.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }

        void Paint()
        {
            paintPending = false;
            var info = new SKImageInfo((int)(Width * Density), (int)(Height * Density));
            if (info.Width <= 0 || info.Height <= 0) return;
            using (var surface = SKSurface.Create(info))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                LastFrame = surface.Snapshot();
            }
        }
    }
}
