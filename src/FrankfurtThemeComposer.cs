/*
 * Lays out a theme whose logo bitmap and two logo texts are drawn rotated by -15 degrees around
 * the logo's centre, with Logo2 outlined in a second colour. The banner is placed from the bottom
 * according to the number of saying lines. The name uses a bold Arial system typeface. DrawLogo
 * saves the canvas state before rotating and restores it afterwards.
 */
using SkiaSharp;

namespace DalsaRio
{
    public class FrankfurtThemeComposer : ThemeComposer
    {
        public override string ResourceFolder => "Frankfurt";

        public override string LogoTypefaceResource => "pilsenplakat.ttf";

        /// <summary>
        /// The banner sits 90 above the bottom, plus half a saying line per line. Because
        /// BannerHeight grows a full line per line, the top moves up half a line, 18, per extra
        /// line: one line gives -36+18, two give -72+36.
        /// </summary>
        public override float BannerY => CanvasHeight - BannerHeight - 90f + (SayingLines * (SayingTextSize / 2f));
        public override float BannerHeight => SayingLines * SayingTextSize + NameTextSize + TextSpacing + 2f * Padding;

        public override float NameTextX => LogoX + Logo.Width + Padding;
        public override float NameTextY => BannerY + NameTextSize + TextSpacing;
        public override SKColor TextColor => SKColors.Black;
        public override float NameTextSize => 42f;
        public override SKTypeface NameTypeface => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);
        public override bool NameTextBold => true;

        public override float SayingTextWidth => CanvasWidth - (SayingTextX + 2f * Padding);
        public override float SayingTextSize => 36f;
        public override bool SayingTextBold => true;
        public override float SayingTextScaleX => 1.1f;

        public override float LogoX => BannerX + 5f;
        /// <summary>
        /// Angle in degrees; a negative value turns the logo counter-clockwise on the canvas.
        /// </summary>
        float LogoRotation => -15f;
        float LogoRotationX => LogoX + Logo.Width / 2;
        float LogoRotationY => LogoY + Logo.Height / 2;

        float Logo1TextX => LogoX + Logo.Width / 2 - Logo1TextWidth / 2f;
        float Logo1TextY => LogoY + Logo1TextSize + 50f;

        float Logo2TextX => LogoX + Logo.Width / 2 - Logo2TextWidth / 2f;
        /// <summary>
        /// This equals the logo centre plus half the text size, so Logo2's glyphs straddle the
        /// logo's vertical centre.
        /// </summary>
        float Logo2TextY => LogoY + Logo.Height/2 - Logo2TextSize/2f + Logo2TextSize;

        public override SKColor Logo1TextColor => SKColor.Parse("F49301");
        public override SKColor Logo2TextColor => SKColor.Parse("AD0790");
        SKColor Logo2StrokeTextColor => Logo1TextColor;
        /// <summary>
        /// The stroke is drawn in Logo1's colour around the Logo2 text.
        /// </summary>
        float Logo2StrokeWidth => 25f;
        public override float Logo1TextSize => 42;
        public override float Logo2TextSize => 92;
        public override bool Logo2TextBold => true;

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
            // Backup canvas to later restore it as it gets rotated.
            canvas.Save();
            // The pivot is the logo's centre, so the bitmap and its text turn together in place.
            canvas.RotateDegrees(LogoRotation, LogoRotationX, LogoRotationY);

            canvas.DrawBitmap(Logo, LogoX, LogoY);
            canvas.DrawText(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint);
            canvas.DrawTextStroked(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint, Logo2StrokeWidth, Logo2StrokeTextColor);

            canvas.Restore();
        }
    }
}
