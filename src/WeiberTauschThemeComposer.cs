/*
 * Lays out a theme whose banner is placed from the bottom using the banner bitmap's height. The
 * saying and both logo lines are uppercased. Each logo line is drawn scaled to its measured width,
 * capped by the room left inside the logo bitmap.
 */
using System;
using SkiaSharp;

namespace DalsaRio
{
    public class WeiberTauschThemeComposer : ThemeComposer
    {
        public override string ResourceFolder => "WeiberTausch";

        public override float TextSpacing => 16f;
        public override bool TextBold => true;
        /// <summary>
        /// The banner sits 50 above the bottom by the bitmap height. A single saying line moves it
        /// down by half a line, 17.
        /// </summary>
        public override float BannerY => CanvasHeight - Banner.Height - 50 + (SayingLines < 2 ? SayingTextSize / 2f : 0f);
        /// <summary>
        /// One saying line gives the bitmap height minus 49 (34+15); two lines give the height
        /// minus 15.
        /// </summary>
        public override float BannerHeight => Banner.Height + (SayingLines - 1) * SayingTextSize - SayingTextSize - 15f;

        public override float NameTextX => LogoX + Logo.Width + 20f;
        public override float NameTextY => BannerY + NameTextSize + TextSpacing;
        public override SKColor TextColor => SKColor.Parse("540B5A");
        public override float NameTextSize => 42f;
        public override SKTypeface NameTypeface => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);

        public override float SayingTextWidth => CanvasWidth - (SayingTextX + 50f);
        public override float SayingTextSize => 34f;
        public override float SayingTextScaleX => 1.1f;

        public override float LogoX => BannerX + 26f;
        /// <summary>
        /// Centres the logo in the banner, but the clamp keeps its bottom at least 10 above the
        /// canvas bottom.
        /// </summary>
        public override float LogoY => Math.Min(BannerY + (BannerRect.Height / 2f - Logo.Height / 2), CanvasHeight - Logo.Height - 10);

        float Logo1TextX => LogoX + 98f;
        /// <summary>
        /// Logo1's baseline is Logo1TextSize-15 = 35 above Logo2's.
        /// </summary>
        float Logo1TextY => Logo2TextY - (Logo1TextSize - 15f);
        /// <summary>
        /// The room from Logo1's start to 14 inside the logo's right edge: a logo 300 wide leaves
        /// 300-98-14 = 188.
        /// </summary>
        float Logo1TextWidthMax => Logo.Width - (Logo1TextX - LogoX) - 14f;
        /// <summary>
        /// Text measuring 220 is drawn in 188; shorter text keeps its own width.
        /// </summary>
        public override float Logo1TextWidth => Math.Min(Logo1TextPaint.MeasureText(Logo1), Logo1TextWidthMax);

        float Logo2TextX => LogoX + 20f;
        /// <summary>
        /// Logo2's baseline sits 50 (42+8) above the logo's bottom.
        /// </summary>
        float Logo2TextY => LogoY + Logo.Height - (Logo2TextSize + 8f);
        float Logo2TextWidthMax => Logo.Width - (Logo2TextX - LogoX) - 14f;
        public override float Logo2TextWidth => Math.Min(Logo2TextPaint.MeasureText(Logo2), Logo2TextWidthMax);

        public override SKColor Logo1TextColor => SKColor.Parse("FE0097");
        public override SKColor Logo2TextColor => SKColor.Parse("520055");
        public override float Logo1TextSize => 50f;
        public override float Logo2TextSize => 42f;
        public override SKTypeface Logo1Typeface => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Condensed, SKFontStyleSlant.Upright);
        public override SKTypeface Logo2Typeface => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Black, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);
        public override bool Logo2TextBold => true;
        public override float Logo1TextScaleX => 0.8f;
        public override float Logo2TextScaleX => 1.1f;

        public override string Saying => base.Saying.ToUpperInvariant();
        public override string Logo1 => base.Logo1.ToUpperInvariant();
        public override string Logo2 => base.Logo2.ToUpperInvariant();

        public override void DrawNameAndAge(SKCanvas canvas)
        {
            canvas.DrawText(NameAndAgeComma, NameTextX, NameTextY, NameTextPaint);
        }

        public override void DrawSaying(SKCanvas canvas)
        {
            canvas.DrawWrappedTextRect(SayingTextRect, Saying, SayingTextPaint);
        }

        public override void DrawLogo(SKCanvas canvas)
        {
            canvas.DrawBitmap(Logo, LogoX, LogoY);
            canvas.DrawTextScaled(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint, Logo1TextWidth);
            canvas.DrawTextScaled(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint, Logo2TextWidth);
        }
    }
}
