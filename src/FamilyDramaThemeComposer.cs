/*
 * Describes a theme whose banner reaches the canvas bottom, with light text shadowed 2 right and 2
 * down. The logo is a bitmap with two upper-cased captions centered over it. Each caption's width
 * is the measured text width capped at a margin inside the bitmap. Each caption is drawn scaled
 * into that width with a black, blurred halo. Because the capped width feeds both the centering X
 * and the scaled draw, long captions shrink instead of overflowing the bitmap.
 */
using System;
using System.Linq;
using SkiaSharp;

namespace DalsaRio
{
    public class FamilyDramaThemeComposer : ThemeComposer
    {
        // References.
        public override string ResourceFolder => "FamilyDrama";

        /// <summary>
        /// Also sets the gap between the banner top and the name's top, through NameTextY.
        /// </summary>
        public override float TextSpacing => 16;

        public override SKColor TextColor => SKColor.Parse("E4E4E4");
        SKColor TextShadowColor => SKColors.Black.WithAlpha(128);
        SKPoint TextShadowOffset => new SKPoint(2, 2);
        float TextShadowBlur => 0;

        // Banner.
        public override float BannerBottomSpacing => 0;
        /// <summary>
        /// With BannerBottomSpacing 0 the banner's bottom edge lies on the canvas bottom.
        /// </summary>
        public override float BannerY => CanvasHeight - BannerHeight;
        /// <summary>
        /// Example: two saying lines give 38 + 2 * 36 + 60 = 170.
        /// </summary>
        public override float BannerHeight => NameTextSize + SayingLines * SayingTextSize + 60;

        // Name.
        public override float NameTextX => LogoX + Logo.Width + 32;
        public override float NameTextY => BannerY + NameTextSize + TextSpacing;
        public override float NameTextSize => 38f;
        public override SKTypeface NameTypeface => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);
        public override bool NameTextBold => true;       

        // Saying.
        public override float SayingTextWidth => CanvasWidth - 60 - SayingTextX;
        public override float SayingTextSize => 36f;
        public override bool SayingTextBold => true;
        public override float SayingTextScaleX => 1.1f;

        // Logo.
        public override float LogoX => BannerX + 26;

        float Logo1TextX => LogoX + Logo.Width / 2 - Logo1TextWidth / 2;
        /// <summary>
        /// Fixed offset: the first caption's baseline is 124 below the bitmap's top.
        /// </summary>
        float Logo1TextY => LogoY + 124;
        float Logo1TextWidthMax => Logo.Width - 40;
        /// <summary>
        /// Example: a 200 wide bitmap caps this at 160; text measuring 190 is reported as 160 and
        /// squeezed to fit, and text measuring 120 stays 120.
        /// </summary>
        public override float Logo1TextWidth => Math.Min(Logo1TextPaint.MeasureText(Logo1), Logo1TextWidthMax);

        float Logo2TextX => LogoX + Logo.Width / 2 - Logo2TextWidth / 2;
        float Logo2TextY => Logo1TextY + 30;
        float Logo2TextWidthMax => Logo.Width - 60;
        /// <summary>
        /// Same rule as Logo1, with a tighter cap of the bitmap width minus 60.
        /// </summary>
        public override float Logo2TextWidth => Math.Min(Logo2TextPaint.MeasureText(Logo2), Logo2TextWidthMax);

        public override SKColor Logo1TextColor => SKColor.Parse("E4E4E4");
        public override SKColor Logo2TextColor => SKColor.Parse("FBA01D");

        SKColor LogoShadowColor => SKColors.Black;
        /// <summary>
        /// Zero offset with blur 2 turns the shadow into a soft outline around the letters rather
        /// than a drop shadow.
        /// </summary>
        SKPoint LogoShadowOffset => new SKPoint(0, 0);
        float LogoShadowBlur => 2;

        public override float LogoTextSize => 32f;
        public override SKTypeface Logo1Typeface => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Black, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);
        public override SKTypeface Logo2Typeface => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Condensed, SKFontStyleSlant.Upright);
        public override bool Logo1TextBold => true;

        public override string Logo1 => base.Logo1.ToUpperInvariant();
        public override string Logo2 => base.Logo2.ToUpperInvariant();

        // Drawing.
        public override void DrawNameAndAge(SKCanvas canvas)
        {
            canvas.DrawTextShadowed(NameAndAgeComma, NameTextX, NameTextY, NameTextPaint,
                TextShadowOffset, TextShadowColor, TextShadowBlur);
        }

        public override void DrawSaying(SKCanvas canvas)
        {
            canvas.DrawWrappedTextRectShadowed(SayingTextRect, Saying, SayingTextPaint,
                TextShadowOffset, TextShadowColor, TextShadowBlur);
        }

        public override void DrawLogo(SKCanvas canvas)
        {
            // Drawn before the captions so they overlay the bitmap.
            canvas.DrawBitmap(Logo, LogoX, LogoY);
            canvas.DrawTextScaledShadowed(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint, Logo1TextWidth,
                LogoShadowOffset, LogoShadowColor, LogoShadowBlur);
            canvas.DrawTextScaledShadowed(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint, Logo2TextWidth,
                LogoShadowOffset, LogoShadowColor, LogoShadowBlur);
        }
    }
}
