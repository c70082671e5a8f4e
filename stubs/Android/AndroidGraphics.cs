// Stand-in for Android.Graphics and Android.Media of Mono.Android (not on these machines), and
// SkiaSharp.Views.Android (not served): bitmaps, their decoding, matrices and EXIF orientation,
// handed on to SkiaSharp. Decoding honours InJustDecodeBounds and subsamples by InSampleSize
// (rounded down to a power of two, as Android does).
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using SkiaSharp;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(SKBitmap bitmap) => SKBitmap = bitmap;

        internal SKBitmap SKBitmap { get; }

        public int Width => SKBitmap.Width;
        public int Height => SKBitmap.Height;
        public int ByteCount => SKBitmap.ByteCount;

        public enum CompressFormat
        {
            Jpeg,
            Png,
        }

        /// <summary>
        /// The region of source transformed by the matrix, moved back to the origin.
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var bounds = m.Value.MapRect(SKRect.Create(width, height));
            var bitmap = new SKBitmap((int)Math.Round(bounds.Width), (int)Math.Round(bounds.Height));
            using (var canvas = new SKCanvas(bitmap))
            using (var paint = new SKPaint { FilterQuality = filter ? SKFilterQuality.High : SKFilterQuality.None })
            {
                canvas.Translate(-bounds.Left, -bounds.Top);
                canvas.Concat(ref m.Value);
                canvas.DrawBitmap(source.SKBitmap, SKRect.Create(x, y, width, height), SKRect.Create(width, height), paint);
            }
            return new Bitmap(bitmap);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap(src.SKBitmap.Resize(new SKImageInfo(dstWidth, dstHeight),
                filter ? SKFilterQuality.High : SKFilterQuality.None));

        public Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream)
        {
            using (var data = SKBitmap.Encode(format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, quality))
            {
                data.SaveTo(stream);
            }
            return Task.FromResult(true);
        }

        public override void Dispose() => SKBitmap.Dispose();
    }

    public class Rect : Java.Lang.Object
    {
    }

    public class Matrix : Java.Lang.Object
    {
        internal SKMatrix Value = SKMatrix.Identity;

        public bool PostRotate(float degrees)
        {
            Value = Value.PostConcat(SKMatrix.CreateRotationDegrees(degrees));
            return true;
        }

        public bool PreScale(float sx, float sy)
        {
            Value = Value.PreConcat(SKMatrix.CreateScale(sx, sy));
            return true;
        }
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        public static Task<Bitmap> DecodeFileAsync(string pathName, Options opts)
        {
            using (var stream = File.OpenRead(pathName))
            {
                return Task.FromResult(Decode(stream, opts));
            }
        }

        /// <summary>
        /// The outPadding argument is ignored in this stub, whereas Android fills it with the
        /// padding of a nine-patch image.
        /// </summary>
        public static Task<Bitmap> DecodeStreamAsync(Stream stream, Rect outPadding, Options opts) =>
            Task.FromResult(Decode(stream, opts));

        public static Task<Bitmap> DecodeByteArrayAsync(byte[] data, int offset, int length) =>
            Task.FromResult(Decode(new MemoryStream(data, offset, length), null));

        /// <summary>
        /// Null for data that is not an image, and when only the bounds are asked for.
        /// </summary>
        static Bitmap Decode(Stream stream, Options opts)
        {
            using (var codec = SKCodec.Create(stream))
            {
                if (codec == null) return null;
                int sampleSize = 1;
                while (sampleSize * 2 <= (opts?.InSampleSize ?? 1)) sampleSize *= 2;
                var info = codec.Info;
                int width = info.Width / sampleSize, height = info.Height / sampleSize;
                if (opts != null)
                {
                    opts.OutWidth = opts.InJustDecodeBounds ? info.Width : width;
                    opts.OutHeight = opts.InJustDecodeBounds ? info.Height : height;
                    if (opts.InJustDecodeBounds) return null;
                }
                var bitmap = SKBitmap.Decode(codec);
                if (sampleSize == 1) return new Bitmap(bitmap);
                using (bitmap)
                {
                    return new Bitmap(bitmap.Resize(new SKImageInfo(width, height), SKFilterQuality.Medium));
                }
            }
        }
    }
}

namespace Android.Media
{
    public enum Orientation
    {
        Undefined = 0,
        Normal = 1,
        FlipHorizontal = 2,
        Rotate180 = 3,
        FlipVertical = 4,
        Transpose = 5,
        Rotate90 = 6,
        Transverse = 7,
        Rotate270 = 8,
    }

    /// <summary>
    /// Reads the orientation tag alone; Skia's encoded origin has the EXIF values.
    /// </summary>
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";

        readonly string filename;

        public ExifInterface(string filename) => this.filename = filename;

        /// <summary>
        /// Only the orientation tag is read; every other tag gives defaultValue in this stub,
        /// whereas Android's ExifInterface reads it from the file.
        /// </summary>
        public int GetAttributeInt(string tag, int defaultValue)
        {
            if (tag != TagOrientation) return defaultValue;
            using (var codec = SKCodec.Create(filename))
            {
                return codec == null ? defaultValue : (int)codec.EncodedOrigin;
            }
        }
    }
}

namespace SkiaSharp.Views.Android
{
    public static class AndroidExtensions
    {
        public static Bitmap ToBitmap(this SKImage skiaImage) => new Bitmap(SKBitmap.FromImage(skiaImage));
    }
}
