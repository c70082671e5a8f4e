/*
 * Describes a theme whose banner spans the Banner bitmap's width at the bottom left. The height
 * always reserves at least two saying lines. The logo bitmap's bottom is tied to the banner's
 * bottom, and four captions sit around it. An upper-cased small caption goes right of the bitmap,
 * two lower-cased words run on one baseline, and a script caption goes below them. That last
 * caption is drawn tilted by rotating the canvas around its start point. Name and outlined saying
 * are drawn without shadows.
 */
using System;
using SkiaSharp;

namespace DalsaRio
{
    /// <summary>
    /// Inspired by Germany's next Topmodel.
    /// </summary>
    public class TopmodelThemeComposer : ThemeComposer
    {
        // References.
        public override string ResourceFolder => "Topmodel";

        public override string Logo1TypefaceResource => "raleway.medium.ttf";
        public override string Logo2TypefaceResource => "raleway.semibold.ttf";
        public override string Logo3TypefaceResource => "raleway.extralight.ttf";
        public override string Logo4TypefaceResource => "MrDeHaviland-Regular.ttf";

        public override SKColor TextColor => SKColors.Black;

        // Banner.
        public override float BannerX => Padding;
        public override float BannerY => CanvasHeight - (BannerHeight + 2 * Padding);
        /// <summary>
        /// Zero or one saying line still reserves two lines: 42 + 2 * 38 + TextSpacing + 2 *
        /// Padding; three lines use 3 * 38 = 114 instead.
        /// </summary>
        public override float BannerHeight => NameTextSize + (SayingLines <= 1 ? 2 : SayingLines) * SayingTextSize + TextSpacing + 2 * Padding;
        public override float BannerWidth => Banner.Width - Padding;

        // Name.
        public override float NameTextSize => 42f;
        /// <summary>
        /// Based on the Banner bitmap's width rather than BannerX: an 800 wide bitmap puts the name
        /// at 300.
        /// </summary>
        public override float NameTextX => (Banner.Width / 2) - 100;
        public override float NameTextY => BannerY + NameTextSize + 8f;
        public override SKTypeface NameTypeface => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);
        public override bool NameTextBold => true;

        // Saying.
        public override float SayingTextWidth => CanvasWidth - (SayingTextX + 3 * Padding);
        public override float SayingTextSize => 38f;

        // Logo.
        public override float Logo1TextSize => 18f;
        public override float Logo2TextSize => 60f;
        public override float Logo3TextSize => 60f;
        public override float Logo4TextSize => 45f;

        public override float LogoX => BannerX + 20f;
        /// <summary>
        /// The bitmap's bottom lands 8 above the bottom of BannerRect.
        /// </summary>
        public override float LogoY => BannerY - Logo.Height + BannerRect.Height - 8f;

        float Logo1TextX => LogoX + Logo.Width + 10;
        float Logo1TextY => LogoY + (Logo.Height / 2) - 8;

        /// <summary>
        /// Starts 10 inside the bitmap's right edge, so the word slightly overlaps the bitmap.
        /// </summary>
        float Logo2TextX => LogoX + Logo.Width - 10;
        float Logo2TextY => LogoY + (Logo.Height / 2) + 35;

        /// <summary>
        /// Continues directly after Logo2 on the same baseline.
        /// </summary>
        float Logo3TextX => Logo2TextX + Logo2TextWidth;
        float Logo3TextY => Logo2TextY;

        /// <summary>
        /// Measured from the end of Logo2, not Logo3, so Logo3's width does not move this caption.
        /// </summary>
        float Logo4TextX => Logo2TextX + Logo2TextWidth + 40;
        float Logo4TextY => Logo2TextY + 30;

        /// <summary>
        /// Skia treats positive degrees as clockwise on screen, so -3 tilts the caption slightly
        /// upward to the right.
        /// </summary>
        float Logo4TextRotation => -3f;

        public override SKColor LogoTextColor => SKColor.Parse("FFDAC1");
        public override SKColor Logo4TextColor => SKColor.Parse("FBF5E9");

        public override string Logo1 => base.Logo1.ToUpperInvariant();
        public override string Logo2 => base.Logo2.ToLowerInvariant();
        public override string Logo3 => base.Logo3.ToLowerInvariant();

        // Drawing.
        public override void DrawNameAndAge(SKCanvas canvas)
        {
            canvas.DrawText(NameAndAgeBracket, NameTextX, NameTextY, NameTextPaint);
        }

        public override void DrawSaying(SKCanvas canvas)
        {
            canvas.DrawWrappedTextRect(SayingTextRect, Saying, SayingTextPaint, outline: true);
        }
        
        public override void DrawLogo(SKCanvas canvas)
        {
            canvas.DrawBitmap(Logo, LogoX, LogoY);
            canvas.DrawText(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint);
            canvas.DrawText(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint);
            canvas.DrawText(Logo3, Logo3TextX, Logo3TextY, Logo3TextPaint);
            // Save and Restore keep the rotation to Logo4 only; without Restore, anything drawn
            // later on this canvas would be tilted too.
            canvas.Save();
            canvas.RotateDegrees(Logo4TextRotation, Logo4TextX, Logo4TextY);
            canvas.DrawText(Logo4, Logo4TextX, Logo4TextY, Logo4TextPaint);
            canvas.Restore();
        }
    }
}
