/*
 * Lays out a theme whose banner sits 2 * Padding above the canvas bottom and runs to the right
 * edge. The logo bitmap hangs at the left with its bottom tied to the banner's bottom, and a
 * single upper-cased caption is centered below it. That caption is drawn with a 7 wide white
 * stroke. The name and the outlined saying are drawn without shadows.
 */
using System;
using SkiaSharp;

namespace DalsaRio
{
    public class DieGeissboeckThemeComposer : ThemeComposer
    {
        // References.
        public override string ResourceFolder => "DieGeissboeck";

        public override SKColor TextColor => SKColor.Parse("4B4B4B");

        // Banner.
        public override float BannerY => CanvasHeight - (BannerHeight + 2 * Padding);
        /// <summary>
        /// The banner stretches from BannerX to the right canvas edge.
        /// </summary>
        public override float BannerWidth => CanvasWidth - BannerX;
        public override float BannerHeight => NameTextSize + SayingLines * SayingTextSize + TextSpacing + 2 * Padding;

        // Name.
        public override float NameTextSize => 42f;
        public override float NameTextX => LogoX + Logo.Width + 50;
        public override float NameTextY => BannerY + NameTextSize + 8f;
        public override bool NameTextBold => true;

        // Saying.
        public override float SayingTextX => NameTextX;
        public override float SayingTextY => NameTextY + TextSpacing;
        public override float SayingTextWidth => CanvasWidth - (SayingTextX + 3 * Padding);
        public override float SayingTextSize => 38f;

        // Logo.
        public override float LogoTextSize => 27f;
        public override float LogoX => Padding;
        /// <summary>
        /// Places the bitmap's bottom 8 + 27 / 2 = 21.5 above the bottom of BannerRect, leaving
        /// room for the caption below it.
        /// </summary>
        public override float LogoY => BannerY - Logo.Height + BannerRect.Height - 8f - (LogoTextSize / 2f);

        /// <summary>
        /// Uses Padding rather than LogoX; the two are equal because LogoX is overridden to
        /// Padding.
        /// </summary>
        float Logo1TextX => Padding + (Logo.Width / 2) - (Logo1TextWidth / 2);
        /// <summary>
        /// The caption's baseline is Padding below the bitmap's bottom edge.
        /// </summary>
        float Logo1TextY => LogoY + Logo.Height + Padding;

        public override SKTypeface LogoTypeface => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Condensed, SKFontStyleSlant.Upright);
        public override bool LogoTextBold => true;

        public override SKColor LogoTextColor => SKColor.Parse("A22045");

        SKColor LogoStrokeTextColor => SKColors.White;
        float LogoStrokeWidth => 7f;

        /// <summary>
        /// The invariant culture keeps the upper-casing independent of the device language.
        /// </summary>
        public override string Logo1 => base.Logo1.ToUpperInvariant();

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
            // The stroke is drawn in LogoStrokeTextColor around the caption so it stands out over
            // the bitmap.
            canvas.DrawTextStroked(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint, LogoStrokeWidth, LogoStrokeTextColor);
        }
    }
}
