/*
 * Builds its layout upward from the canvas bottom. The caption baseline sits half a caption size
 * above that bottom, the logo bitmap 25 above the baseline, and the banner is aligned to the
 * bitmap's lower part. Three upper-cased captions are laid end to end on that one baseline, each
 * in its own color with a 3 wide grey stroke. The row as a whole is centered on the bitmap. The
 * name and saying share a 4 down, unblurred shadow in a fixed color.
 */
using System;
using SkiaSharp;

namespace DalsaRio
{
    public class PromiBigSisterThemeComposer : ThemeComposer
    {
        // References.
        public override string ResourceFolder => "PromiBigBrother";

        public override string LogoTypefaceResource => "archivo-narrow.regular.ttf";

        // Dimensions.
        public override float Padding => 11f;

        // Banner.
        public override float BannerX => 84f;
        /// <summary>
        /// Dependency chain: LogoTextY gives LogoY, which gives BannerY, so the banner's bottom
        /// lands 7 above the bitmap's bottom.
        /// </summary>
        public override float BannerY => LogoY + Logo.Height - BannerHeight - 7f;
        /// <summary>
        /// Grows from the Banner bitmap's height: with a 120 high bitmap, one line gives 120 - 30 +
        /// 0 + 10 = 100, and each extra line adds 38.
        /// </summary>
        public override float BannerHeight => Banner.Height - 30 + (SayingLines - 1) * SayingTextSize + 10f;
        /// <summary>
        /// The banner runs from BannerX to Padding short of the right edge.
        /// </summary>
        public override float BannerWidth => CanvasWidth - BannerX - Padding;

        SKPoint ShadowOffset => new SKPoint(0f, 4f);
        SKColor ShadowColor => SKColor.Parse("37819E");

        // Name.
        public override float NameTextSize => 42f;
        public override float NameTextX => LogoX + Logo.Width + Padding;
        public override float NameTextY => BannerY + NameTextSize + 8f;
        public override SKTypeface NameTypeface => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);
        public override bool NameTextBold => true;
        public override float NameTextScaleX => 1.1f;

        // Saying.
        public override float SayingTextWidth => CanvasWidth - (SayingTextX + 3 * Padding);
        public override float SayingTextSize => 38f;

        // Logo.
        public override float LogoX => Padding;
        /// <summary>
        /// The bitmap's bottom sits 25 above the caption baseline.
        /// </summary>
        public override float LogoY => LogoTextY - 25 - Logo.Height;

        public override float LogoTextSize => 34f;
        SKColor LogoStrokeTextColor => SKColor.Parse("555555");
        float LogoStrokeWidth => 3f;

        /// <summary>
        /// Example: on a 1000 high canvas the captions' baseline is 1000 - 17 = 983.
        /// </summary>
        float LogoTextY => CanvasHeight - LogoTextSize / 2f;

        public override SKColor Logo1TextColor => SKColor.Parse("FFCD00");
        /// <summary>
        /// Centers the whole row: with a 150 wide bitmap and captions 60, 40 and 50 wide, X = 11 +
        /// 75 - 75 = 11.
        /// </summary>
        float Logo1TextX => Padding + (Logo.Width / 2) - (Logo1TextWidth + Logo2TextWidth + Logo3TextWidth) / 2;
        public override SKColor Logo2TextColor => SKColor.Parse("00AECA");
        /// <summary>
        /// Each caption starts where the previous one ends, so the three words join with no gap.
        /// </summary>
        float Logo2TextX => Logo1TextX + Logo1TextWidth;
        public override SKColor Logo3TextColor => SKColor.Parse("0F3BB6");
        float Logo3TextX => Logo2TextX + Logo2TextWidth;

        public override bool LogoTextBold => true;
        public override string Logo1 => base.Logo1.ToUpperInvariant();
        public override string Logo2 => base.Logo2.ToUpperInvariant();
        public override string Logo3 => base.Logo3.ToUpperInvariant();

        // Drawing.
        public override void DrawNameAndAge(SKCanvas canvas)
        {
            canvas.DrawTextShadowed(NameAndAgeBracket, NameTextX, NameTextY, NameTextPaint,
                ShadowOffset, ShadowColor, 0);
        }

        public override void DrawSaying(SKCanvas canvas)
        {
            canvas.DrawWrappedTextRectShadowed(SayingTextRect, Saying, SayingTextPaint,
                ShadowOffset, ShadowColor, 0);
        }

        public override void DrawLogo(SKCanvas canvas)
        {
            canvas.DrawBitmap(Logo, LogoX, LogoY);
            // All three share LogoTextY as baseline and differ only in X, color and text.
            canvas.DrawTextStroked(Logo1, Logo1TextX, LogoTextY, Logo1TextPaint, LogoStrokeWidth, LogoStrokeTextColor);
            canvas.DrawTextStroked(Logo2, Logo2TextX, LogoTextY, Logo2TextPaint, LogoStrokeWidth, LogoStrokeTextColor);
            canvas.DrawTextStroked(Logo3, Logo3TextX, LogoTextY, Logo3TextPaint, LogoStrokeWidth, LogoStrokeTextColor);
        }
    }
}
