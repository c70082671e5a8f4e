/*
 * Describes a theme with the logo at the left edge and the banner starting right of it. The logo
 * is centered vertically on the banner. The bitmap and its two centered captions are drawn as one
 * group rotated 10 degrees around the bitmap's center. The name uses the comma format, and the
 * saying is drawn outlined without a shadow.
 */
using SkiaSharp;

namespace DalsaRio
{
    public class TraumweibGesuchtThemeComposer : ThemeComposer
    {
        // References.
        public override string ResourceFolder => "TraumweibGesucht";

        public override string TextTypefaceResource => "Accanthis-Italic.otf";
        public override string LogoTypefaceResource => "Carten.otf";

        // Dimensions.
        public override float Padding => 18f;
        public override float TextSpacing => 8f;

        // Banner.
        public override float BannerX => LogoX + Logo.Width + Padding;
        /// <summary>
        /// Example with two saying lines: 2 * 40 + 42 + 8 + 2 * 18 = 166.
        /// </summary>
        public override float BannerHeight => (SayingLines * SayingTextSize) + NameTextSize + TextSpacing + (2 * Padding);

        // Name.
        public override float NameTextX => BannerX + Padding;
        public override float NameTextY => BannerY + NameTextSize + TextSpacing;
        public override float NameTextSize => 42f;
        public override float NameTextScaleX => 1.1f;
        public override bool NameTextBold => true;

        // Saying.
        public override float SayingTextWidth => CanvasWidth - (SayingTextX + 2 * Padding);
        public override float SayingTextSize => 40f;

        // Logo.
        public override float LogoX => Padding;
        /// <summary>
        /// Centers the bitmap on the banner vertically: with a 166 high banner and a 120 high
        /// bitmap, LogoY = BannerY + 23.
        /// </summary>
        public override float LogoY => BannerY + ((BannerHeight / 2) - Logo.Height / 2);

        float LogoRotation => -10f;
        float LogoRotationX => LogoX + Logo.Width / 2;
        float LogoRotationY => LogoY + Logo.Height / 2;

        float Logo1TextX => LogoX + Logo.Width / 2 - (Logo1TextWidth / 2);
        /// <summary>
        /// The first caption's baseline is 48 + 26 = 74 below the bitmap's top.
        /// </summary>
        float Logo1TextY => LogoY + Logo1TextSize + 26;

        float Logo2TextX => LogoX + Logo.Width / 2 - (Logo2TextWidth / 2);
        /// <summary>
        /// The second baseline is 36 - 6 = 30 below the first, at 104 from the bitmap's top.
        /// </summary>
        float Logo2TextY => Logo1TextY + Logo2TextSize - 6;

        public override float Logo1TextSize => 48f;
        public override float Logo2TextSize => 36f;

        public override float Logo1TextScaleX => 1.2f;
        public override SKTypeface Logo2Typeface => SKTypeface.FromFamilyName("Helvetica", SKFontStyleWeight.Light, SKFontStyleWidth.Condensed, SKFontStyleSlant.Upright);

        public override void DrawNameAndAge(SKCanvas canvas)
        {
            canvas.DrawText(NameAndAgeComma, NameTextX, NameTextY, NameTextPaint);
        }
        public override void DrawSaying(SKCanvas canvas)
        {
            canvas.DrawWrappedTextRect(SayingTextRect, Saying, SayingTextPaint, outline: true);
        }
        public override void DrawLogo(SKCanvas canvas)
        {
            // The rotation is around the bitmap's center, so the bitmap and both captions tilt
            // together. Restore returns the canvas to unrotated for whatever is drawn afterwards.
            canvas.Save();
            canvas.RotateDegrees(LogoRotation, LogoRotationX, LogoRotationY);
            canvas.DrawBitmap(Logo, LogoX, LogoY);
            canvas.DrawText(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint);
            canvas.DrawText(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint);
            canvas.Restore();
        }
    }
}
