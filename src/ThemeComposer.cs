/*
 * Composes a fixed 1024x768 picture from a person's photo and a theme's banner, name, saying, logo
 * and optional watermark, then scales it into a SkiaSharp view. Layout values are virtual
 * properties computed on each read and chained through one another, so a subclass reshapes the
 * layout by overriding a few of them and supplies the name, saying and logo drawing. The paint
 * methods first store the InputData and PersonData those properties read, then clear one static
 * surface, draw on it and snapshot it. All composers share that surface, so each paint overwrites
 * the last.
 */
using System;
using System.IO;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace DalsaRio
{
    public abstract class ThemeComposer
    {
        public static int CanvasWidth => 1024;
        public static int CanvasHeight => 768;
        /// <summary>
        /// 768 / 1024 = 0.75.
        /// </summary>
        public static float CanvasAspect => (float) CanvasHeight / CanvasWidth;

        private string Watermark => "watermark.example";
        private string WatermarkTypefaceResourceId => $"{sharedResourceFolder}.entsans.ttf";
        /// <summary>
        /// Resolved through ResourceLoader's typeface cache on each read.
        /// </summary>
        private SKTypeface WatermarkTypeface => ResourceLoader.TypefaceFromEmbeddedResource(WatermarkTypefaceResourceId);
        /// <summary>
        /// A new paint is built on every read, so the reader disposes it; DrawWatermark reads it
        /// once.
        /// </summary>
        private SKPaint WatermarkTextPaint => new SKPaint
        {
            Style = SKPaintStyle.Fill,
            TextSize = 26,
            FakeBoldText = false,
            Color = SKColors.White.WithAlpha(0x30),
            IsAntialias = true,
            Typeface = WatermarkTypeface,
            TextScaleX = 1
        };
        /// <summary>
        /// The watermark is drawn twice, once with this light shadow and once with the dark one
        /// below.
        /// </summary>
        private SKColor WatermarkLightColor => SKColors.White.WithAlpha(0x48);
        private SKColor WatermarkShadowColor => SKColors.Black.WithAlpha(0x60);

        private const string sharedResourceFolder = "Shared";
        /// <summary>
        /// Premultiplied alpha in the platform's native color type, sized to the fixed canvas.
        /// </summary>
        private static SKImageInfo SurfaceImageInfo =>
            new SKImageInfo(CanvasWidth, CanvasHeight, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
        private static SKSurface cachedSurface;
        /// <summary>
        /// Created on first use and kept for the life of the process; every paint method clears and
        /// reuses it.
        /// </summary>
        private static SKSurface Surface => cachedSurface ?? (cachedSurface = SKSurface.Create(SurfaceImageInfo));
        /// <summary>
        /// Set by the paint methods before drawing; the text properties dereference it, so drawing
        /// text before any paint call throws a NullReferenceException.
        /// </summary>
        private InputData InputData { get; set; }
        /// <summary>
        /// Read by DrawBackground; both PaintSurface overloads and PaintImage set it, PaintOverlay
        /// does not.
        /// </summary>
        private PersonData PersonData { get; set; }

        public abstract string ResourceFolder { get; }

        public virtual string Name => InputData.Name;
        public virtual string Age => InputData.Age;
        /// <summary>
        /// A blank age leaves just the name; 'A' and '30' give 'A, 30'.
        /// </summary>
        public virtual string NameAndAgeComma => string.IsNullOrWhiteSpace(Age) ? Name : $"{Name}, {Age}";
        /// <summary>
        /// The same rule with brackets: 'A' and '30' give 'A (30)'.
        /// </summary>
        public virtual string NameAndAgeBracket => string.IsNullOrWhiteSpace(Age) ? Name : $"{Name} ({Age})";
        public virtual string Saying => InputData.Saying;
        public virtual string Logo1 => InputData.Logo1;
        public virtual string Logo2 => InputData.Logo2;
        public virtual string Logo3 => InputData.Logo3;
        public virtual string Logo4 => InputData.Logo4;

        public virtual string BannerResource => "Banner.png";
        /// <summary>
        /// Theme images live under the theme folder: 'SchwiegersohnGebucht' gives
        /// 'SchwiegersohnGebucht.Banner.png', matched as a suffix of the manifest name.
        /// </summary>
        private string BannerResourceId => $"{ResourceFolder}.{BannerResource}";
        public virtual string LogoResource => "Logo.png";
        private string LogoResourceId => $"{ResourceFolder}.{LogoResource}";

        // fonts
        public virtual string TextTypefaceResource => null;
        public virtual string NameTypefaceResource => TextTypefaceResource;
        public virtual string SayingTypefaceResource => TextTypefaceResource;
        public virtual string LogoTypefaceResource => TextTypefaceResource;
        public virtual string Logo1TypefaceResource => LogoTypefaceResource;
        public virtual string Logo2TypefaceResource => LogoTypefaceResource;
        public virtual string Logo3TypefaceResource => LogoTypefaceResource;
        public virtual string Logo4TypefaceResource => LogoTypefaceResource;
        /// <summary>
        /// Font ids always point into the shared folder, not the theme folder. A null name falls
        /// back one level, from Logo1 to Logo to Text, and a null Text id makes the typeface
        /// getters use Arial.
        /// </summary>
        private string TextTypefaceResourceId => TextTypefaceResource == null ? null : $"{sharedResourceFolder}.{TextTypefaceResource}";
        private string NameTypefaceResourceId => NameTypefaceResource == null ? TextTypefaceResourceId : $"{sharedResourceFolder}.{NameTypefaceResource}";
        private string SayingTypefaceResourceId => SayingTypefaceResource == null ? TextTypefaceResourceId : $"{sharedResourceFolder}.{SayingTypefaceResource}";
        private string LogoTypefaceResourceId => LogoTypefaceResource == null ? TextTypefaceResourceId : $"{sharedResourceFolder}.{LogoTypefaceResource}";
        private string Logo1TypefaceResourceId => Logo1TypefaceResource == null ? LogoTypefaceResourceId : $"{sharedResourceFolder}.{Logo1TypefaceResource}";
        private string Logo2TypefaceResourceId => Logo2TypefaceResource == null ? LogoTypefaceResourceId : $"{sharedResourceFolder}.{Logo2TypefaceResource}";
        private string Logo3TypefaceResourceId => Logo3TypefaceResource == null ? LogoTypefaceResourceId : $"{sharedResourceFolder}.{Logo3TypefaceResource}";
        private string Logo4TypefaceResourceId => Logo4TypefaceResource == null ? LogoTypefaceResourceId : $"{sharedResourceFolder}.{Logo4TypefaceResource}";

        // default text
        public virtual float Padding => 16;
        public virtual float TextSpacing => 14;
        public virtual SKColor TextColor => SKColors.White;
        public virtual bool TextBold => false;
        public virtual float TextSize => 36;

        // banner
        public virtual SKBitmap Banner => ResourceLoader.BitmapFromEmbeddedResource(BannerResourceId);
        public virtual float BannerBottomSpacing => 40;
        public virtual float BannerX => 0;
        /// <summary>
        /// By default the banner ends 40 above the bottom edge: a 200-high banner gets Y = 768 -
        /// 200 - 40 = 528.
        /// </summary>
        public virtual float BannerY => CanvasHeight - BannerHeight - BannerBottomSpacing;
        public virtual float BannerWidth => Banner.Width;
        /// <summary>
        /// Reads the cached banner bitmap; a missing resource gives null, which this getter and
        /// BannerWidth dereference.
        /// </summary>
        public virtual float BannerHeight => Banner.Height;
        public virtual SKRect BannerRect => SKRect.Create(BannerX, BannerY, BannerWidth, BannerHeight);

        // name text
        public virtual float NameTextSize => TextSize;
        public virtual SKColor NameTextColor => TextColor;
        public virtual bool NameTextBold => TextBold;
        public virtual float NameTextScaleX => 1;
        /// <summary>
        /// With no font resource set, the name uses the system Arial family.
        /// </summary>
        public virtual SKTypeface NameTypeface => NameTypefaceResourceId == null
            ? SKTypeface.FromFamilyName("Arial")
            : ResourceLoader.TypefaceFromEmbeddedResource(NameTypefaceResourceId);
        /// <summary>
        /// Built fresh from the name properties on every read, so overriding size, color or
        /// typeface needs no other change.
        /// </summary>
        public virtual SKPaint NameTextPaint => new SKPaint
        {
            Style = SKPaintStyle.Fill,
            TextSize = NameTextSize,
            FakeBoldText = NameTextBold,
            Color = NameTextColor,
            IsAntialias = true,
            Typeface = NameTypeface,
            TextScaleX = NameTextScaleX
        };
        public abstract float NameTextX { get; }
        public abstract float NameTextY { get; }

        // saying text
        public virtual float SayingTextX => NameTextX;
        public virtual float SayingTextY => NameTextY + TextSpacing;
        /// <summary>
        /// Leaves room for about four and a quarter lines: 44-point text gives a 187-high rect.
        /// </summary>
        public virtual float SayingTextHeight => 4.25f * SayingTextSize;
        public virtual SKRect SayingTextRect => SKRect.Create(SayingTextX, SayingTextY, SayingTextWidth, SayingTextHeight);
        /// <summary>
        /// Wraps the saying in a rect of the same size placed at the origin, so only the width and
        /// height matter. That keeps the count free of the positions that subclasses derive from it
        /// through BannerY.
        /// </summary>
        public virtual int SayingLines => SayingTextPaint.CountTextLinesInRect(SKRect.Create(SayingTextWidth, SayingTextHeight), Saying);
        public virtual float SayingTextSize => TextSize;
        public virtual SKColor SayingTextColor => TextColor;
        public virtual bool SayingTextBold => TextBold;
        public virtual float SayingTextScaleX => 1;
        /// <summary>
        /// Falls back to Arial, like the name typeface, when no saying font id resolves.
        /// </summary>
        public virtual SKTypeface SayingTypeface => SayingTypefaceResourceId == null
            ? SKTypeface.FromFamilyName("Arial")
            : ResourceLoader.TypefaceFromEmbeddedResource(SayingTypefaceResourceId);
        public virtual SKPaint SayingTextPaint => new SKPaint
        {
            Style = SKPaintStyle.Fill,
            TextSize = SayingTextSize,
            FakeBoldText = SayingTextBold,
            Color = SayingTextColor,
            IsAntialias = true,
            Typeface = SayingTypeface,
            TextScaleX = SayingTextScaleX
        };
        public abstract float SayingTextWidth { get; }

        // logo
        public virtual SKBitmap Logo => ResourceLoader.BitmapFromEmbeddedResource(LogoResourceId);
        /// <summary>
        /// Centres the logo on the banner but keeps it at least half the padding above the bottom.
        /// With the banner at 528, 200 high, and a 100-high logo: min(528 + 50, 768 - 100 - 8) =
        /// 578. Logo.Height / 2 is integer division, so an odd height rounds down.
        /// </summary>
        public virtual float LogoY => Math.Min(BannerY + (BannerRect.Height / 2 - Logo.Height / 2),
            CanvasHeight - Logo.Height - Padding * 0.5f);
        public abstract float LogoX { get; }

        /// <summary>
        /// Each width is measured with a freshly built paint, so it follows the current size, scale
        /// and typeface.
        /// </summary>
        public virtual float Logo1TextWidth => Logo1TextPaint.MeasureText(Logo1);
        public virtual float Logo2TextWidth => Logo2TextPaint.MeasureText(Logo2);
        public virtual float Logo3TextWidth => Logo3TextPaint.MeasureText(Logo3);
        public virtual float Logo4TextWidth => Logo4TextPaint.MeasureText(Logo4);

        public virtual float LogoTextSize => 48;
        public virtual float Logo1TextSize => LogoTextSize;
        public virtual float Logo2TextSize => LogoTextSize;
        public virtual float Logo3TextSize => LogoTextSize;
        public virtual float Logo4TextSize => LogoTextSize;

        public virtual SKColor LogoTextColor => TextColor;
        public virtual SKColor Logo1TextColor => LogoTextColor;
        public virtual SKColor Logo2TextColor => LogoTextColor;
        public virtual SKColor Logo3TextColor => LogoTextColor;
        public virtual SKColor Logo4TextColor => LogoTextColor;

        public virtual float LogoTextScaleX => 1;
        public virtual float Logo1TextScaleX => LogoTextScaleX;
        public virtual float Logo2TextScaleX => LogoTextScaleX;
        public virtual float Logo3TextScaleX => LogoTextScaleX;
        public virtual float Logo4TextScaleX => LogoTextScaleX;

        public virtual bool LogoTextBold => false;
        public virtual bool Logo1TextBold => LogoTextBold;
        public virtual bool Logo2TextBold => LogoTextBold;
        public virtual bool Logo3TextBold => LogoTextBold;
        public virtual bool Logo4TextBold => LogoTextBold;

        public virtual SKTypeface LogoTypeface => LogoTypefaceResourceId == null
            ? SKTypeface.FromFamilyName("Arial")
            : ResourceLoader.TypefaceFromEmbeddedResource(LogoTypefaceResourceId);
        /// <summary>
        /// The Logo1 id is null only when the shared Logo id is null too, so this fallback ends at
        /// Arial through LogoTypeface.
        /// </summary>
        public virtual SKTypeface Logo1Typeface => Logo1TypefaceResourceId == null
            ? LogoTypeface
            : ResourceLoader.TypefaceFromEmbeddedResource(Logo1TypefaceResourceId);
        public virtual SKTypeface Logo2Typeface => Logo2TypefaceResourceId == null
            ? LogoTypeface
            : ResourceLoader.TypefaceFromEmbeddedResource(Logo2TypefaceResourceId);
        public virtual SKTypeface Logo3Typeface => Logo3TypefaceResourceId == null
            ? LogoTypeface
            : ResourceLoader.TypefaceFromEmbeddedResource(Logo3TypefaceResourceId);
        public virtual SKTypeface Logo4Typeface => Logo4TypefaceResourceId == null
            ? LogoTypeface
            : ResourceLoader.TypefaceFromEmbeddedResource(Logo4TypefaceResourceId);

        /// <summary>
        /// Each numbered logo paint reads its own size, color, scale, weight and typeface, which
        /// default to the shared Logo values above.
        /// </summary>
        public virtual SKPaint Logo1TextPaint => new SKPaint
        {
            Style = SKPaintStyle.Fill,
            TextSize = Logo1TextSize,
            FakeBoldText = Logo1TextBold,
            Color = Logo1TextColor,
            IsAntialias = true,
            Typeface = Logo1Typeface,
            TextScaleX = Logo1TextScaleX
        };
        public virtual SKPaint Logo2TextPaint => new SKPaint
        {
            Style = SKPaintStyle.Fill,
            TextSize = Logo2TextSize,
            FakeBoldText = Logo2TextBold,
            Color = Logo2TextColor,
            IsAntialias = true,
            Typeface = Logo2Typeface,
            TextScaleX = Logo2TextScaleX
        };
        public virtual SKPaint Logo3TextPaint => new SKPaint
        {
            Style = SKPaintStyle.Fill,
            TextSize = Logo3TextSize,
            FakeBoldText = Logo3TextBold,
            Color = Logo3TextColor,
            IsAntialias = true,
            Typeface = Logo3Typeface,
            TextScaleX = Logo3TextScaleX
        };
        public virtual SKPaint Logo4TextPaint => new SKPaint
        {
            Style = SKPaintStyle.Fill,
            TextSize = Logo4TextSize,
            FakeBoldText = Logo4TextBold,
            Color = Logo4TextColor,
            IsAntialias = true,
            Typeface = Logo4Typeface,
            TextScaleX = Logo4TextScaleX
        };

        /// <summary>
        /// Stores the inputs, renders the full picture and scales it into the view; fast uses plain
        /// scaling instead of high-quality resampling. Any exception is logged, and the view keeps
        /// whatever was drawn before it.
        /// </summary>
        public void PaintSurface(SKPaintSurfaceEventArgs args, PersonData personData,
            InputData inputData, bool fast = false)
        {
            try {
                InputData = inputData;
                PersonData = personData;

                PaintSurfaceScaled(args.Surface.Canvas, PaintImage(personData, inputData),
                    fast ? SKFilterQuality.None : SKFilterQuality.High);
            } catch (Exception e) {
                Analytics.LogException("couldn't paint surface", e);
            }
        }

        /// <summary>
        /// Slide preview: the background stays fixed while two prerendered overlays move by shiftX,
        /// the last one a full canvas width to the side so the two meet edge to edge. shiftX 300
        /// draws the current overlay at 300 and the last at -724.
        /// </summary>
        public void PaintSurface(SKPaintSurfaceEventArgs args, PersonData personData, SKImage currentOverlay,
            SKImage lastOverlay, float shiftX)
        {
            try {
                // Only PersonData is stored because the overlays arrive as finished images and
                // only DrawBackground reads state.
                PersonData = personData;

                var canvas = Surface.Canvas;
                canvas.Clear(SKColors.Black);
                DrawBackground(canvas);
                canvas.DrawImage(currentOverlay, shiftX, 0);
                canvas.DrawImage(lastOverlay, shiftX + (shiftX > 0 ? -CanvasWidth : CanvasWidth), 0);
                PaintSurfaceScaled(args.Surface.Canvas, Surface.Snapshot(), SKFilterQuality.None);
            } catch (Exception e) {
                Analytics.LogException("couldn't paint surface", e);
            }
        }

        /// <summary>
        /// Takes ownership of the snapshot and disposes it on both paths.
        /// </summary>
        public void PaintSurfaceScaled(SKCanvas canvas, SKImage snapshot, 
            SKFilterQuality quality = SKFilterQuality.None)
        {
            // Fast path: scales by the clip width alone, keeping the aspect ratio; a 512-wide clip
            // gives ratio 0.5 and a 512x384 destination at the origin.
            if (quality == SKFilterQuality.None) {
                float ratio = canvas.LocalClipBounds.Width / snapshot.Width;
                canvas.DrawImage(snapshot, SKRect.Create(snapshot.Width * ratio, snapshot.Height * ratio));
                snapshot.Dispose();
            } else {
                // High-quality path: copies the image into a bitmap and resamples it to the whole
                // clip, so width and height scale independently.
                var bitmap = SKBitmap.FromImage(snapshot);
                snapshot.Dispose();
                // Clip bounds are truncated to whole pixels.
                var scaledBitmap = new SKBitmap((int) canvas.LocalClipBounds.Width,
                    (int) canvas.LocalClipBounds.Height);
                bitmap.ScalePixels(scaledBitmap, SKFilterQuality.High);
                bitmap.Dispose();
                canvas.DrawBitmap(scaledBitmap, 0, 0);
                scaledBitmap.Dispose();
            }
        }

        /// <summary>
        /// Renders background, overlays and, only when asked, the watermark on the shared surface,
        /// then returns a snapshot. Take the snapshot before any later call clears the surface.
        /// </summary>
        public SKImage PaintImage(PersonData personData, InputData inputData, bool drawWatermark = false)
        {
            InputData = inputData;
            PersonData = personData;
            var canvas = Surface.Canvas;
            canvas.Clear(SKColors.Black);
            DrawBackground(canvas);
            DrawOverlays(canvas, drawWatermark);

            return Surface.Snapshot();
        }

        /// <summary>
        /// Draws only the theme overlays on a transparent surface, giving the images the
        /// slide-preview PaintSurface moves. Null input returns null and leaves the stored state
        /// unchanged.
        /// </summary>
        public SKImage PaintOverlay(InputData inputData)
        {
            if (inputData == null) return null;
            InputData = inputData;
            Console.WriteLine($"PaintOverlay: {this} {inputData}");

            var canvas = Surface.Canvas;
            canvas.Clear(SKColors.Transparent);
            DrawOverlays(canvas);
            return Surface.Snapshot();
        }

        public virtual void DrawBackground(SKCanvas canvas)
        {
            // Without a photo the canvas stays as the caller cleared it, black or transparent.
            if (PersonData.Bitmap != null) {
                float scale = PersonData.Scale;
                float bitmapWidth = PersonData.Bitmap.Width * scale;
                float bitmapHeight = PersonData.Bitmap.Height * scale;
                // Centres the scaled photo on the canvas, then shifts it by Offset: a 2048x1536
                // photo at scale 0.5 with zero offset fills 0,0 to 1024,768.
                float bitmapX = PersonData.Offset.X + (CanvasWidth - bitmapWidth) / 2;
                float bitmapY = PersonData.Offset.Y + (CanvasHeight - bitmapHeight) / 2;
                canvas.DrawBitmap(PersonData.Bitmap, 
                    SKRect.Create(bitmapX, bitmapY, bitmapWidth, bitmapHeight));
            }
        }

        public virtual void DrawOverlays(SKCanvas canvas, bool drawWatermark = false)
        {
            // The call order sets the stacking: the banner sits under the name, saying and logo,
            // and the watermark goes on top.
            DrawBanner(canvas);
            DrawNameAndAge(canvas);
            DrawSaying(canvas);
            DrawLogo(canvas);
            if (drawWatermark) DrawWatermark(canvas);
        }

        public virtual void DrawBanner(SKCanvas canvas)
        {
            canvas.DrawBitmap(Banner, BannerRect);
        }

        public abstract void DrawNameAndAge(SKCanvas canvas);
        public abstract void DrawSaying(SKCanvas canvas);
        public abstract void DrawLogo(SKCanvas canvas);

        public void DrawWatermark(SKCanvas canvas)
        {
            // The paint is built once and disposed at the end of the method through the using
            // declaration.
            float padding = 6;
            using SKPaint watermarkTextPaint = WatermarkTextPaint;
            float w = watermarkTextPaint.MeasureText(Watermark);
            // Right-aligned with twice the padding at the right: a 200-wide watermark gets x =
            // 1024 - 212 = 812, and y = 26 + 6 = 32 is its baseline.
            float x = CanvasWidth - (w + 2 * padding);
            float y = watermarkTextPaint.TextSize + padding;
            // Two passes, one a pixel up and left with a light shadow color and one in place with
            // a dark one, so the faint white text shows on light and dark photos.
            canvas.DrawTextShadowed(Watermark, x - 1, y - 1, watermarkTextPaint, 2, WatermarkLightColor);
            canvas.DrawTextShadowed(Watermark, x, y, watermarkTextPaint, 2, WatermarkShadowColor);
        }
    }
}
