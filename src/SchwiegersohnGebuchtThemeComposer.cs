/*
 * Lays out one theme: a banner whose top rises with the number of saying lines, a logo bitmap just
 * above it at the left, upper-cased logo texts, and the name line with a wrapped saying to the
 * right of the logo. The first letter of Logo1 is drawn large, rotated and shadowed with the Logo3
 * paint, and the rest of Logo1 continues right after it at normal size. Logo2 is drawn with the
 * Logo1 paint.
 */
using SkiaSharp;

namespace DalsaRio
{
    public class SchwiegersohnGebuchtThemeComposer : ThemeComposer
    {
        public override string ResourceFolder => "SchwiegersohnGebucht";
        public override string TextTypefaceResource => "Rochefort Regular.ttf";
        public override string Logo3TypefaceResource => "RhumbaScriptNF.otf";
        public override float Padding => 10;
        private SKColor ShadowColor => SKColors.Black.WithAlpha(0xB4);

        /// <summary>
        /// Each saying line lifts the banner by NameTextSize: two lines give 768 - (100 + 2 * 46) =
        /// 576.
        /// </summary>
        public override float BannerY => CanvasHeight - (100 + SayingLines * NameTextSize);
        /// <summary>
        /// The banner reaches at least to the canvas bottom (768 - 576 = 192 in that case) and is
        /// never shorter than the banner image.
        /// </summary>
        public override float BannerHeight => System.Math.Max(Banner.Height, CanvasHeight - BannerY);
        public override float LogoTextSize => 36;
        public override float Logo3TextSize => FirstLetterTextSize;
        private float FirstLetterTextSize => 150;
        private float FirstLetterRotation => 12;
        private float FirstLetterVerticalOffset => 20;
        private float FirstLetterShadowOffset => 3;

        public override float LogoX => 50;
        /// <summary>
        /// Places the logo just above the banner top instead of the base class's placement inside
        /// the banner.
        /// </summary>
        public override float LogoY => BannerY - Padding;
        private float Logo1TextX => LogoX - 45;
        private float Logo1TextY => LogoY + Logo1TextSize + 18;
        private float Logo2TextX => LogoX + 160;
        private float Logo2TextY => LogoY + Logo2TextSize + 60;
        public override SKColor LogoTextColor => SKColor.Parse("D4126D");
        /// <summary>
        /// Logo3TextPaint builds a new paint on each read, so this alias does too.
        /// </summary>
        private SKPaint FirstLetterTextPaint => Logo3TextPaint;

        public override float NameTextSize => 46;
        public override float NameTextX => LogoX + Logo.Width + TextSpacing + Padding;
        public override float NameTextY => BannerY + NameTextSize + TextSpacing;
        public override float NameTextScaleX => 1.2f;
        public override bool NameTextBold => true;

        public override float SayingTextSize => 44;
        public override float SayingTextWidth => CanvasWidth - (SayingTextX + TextSpacing);
        public override SKColor SayingTextColor => SKColor.Parse("FDC0CF");

        /// <summary>
        /// Logo1 and Logo2 are upper-cased here, so every use below, including the first-letter
        /// split, sees upper case.
        /// </summary>
        public override string Logo1 => base.Logo1.ToUpperInvariant();
        public override string Logo2 => base.Logo2.ToUpperInvariant();

        public override void DrawNameAndAge(SKCanvas canvas)
        {
            canvas.DrawText(NameAndAgeComma, NameTextX, NameTextY, NameTextPaint);
        }

        public override void DrawSaying(SKCanvas canvas)
        {
            canvas.DrawWrappedTextRect(SayingTextRect, Saying, SayingTextPaint, true);
        }

        public override void DrawLogo(SKCanvas canvas)
        {
            canvas.DrawBitmap(Logo, LogoX, LogoY);

            // logo text, first letter
            if (!string.IsNullOrWhiteSpace(Logo1))
            {
                // Logo1 is non-blank and trimmed by InputData, so there is a first character to
                // take.
                string firstLetter = Logo1.Substring(0, 1);
                // The width is measured unrotated and sets where the remaining letters begin.
                float firstLetterWidth = FirstLetterTextPaint.MeasureText(firstLetter);

                float x = Logo1TextX;
                float y = Logo1TextY + FirstLetterVerticalOffset;

                canvas.Save();
                // Rotates about the letter's own baseline origin; Save and Restore keep the
                // rotation off everything drawn afterwards.
                canvas.RotateDegrees(FirstLetterRotation, x, y);
                canvas.DrawTextShadowed(firstLetter, x, y, FirstLetterTextPaint, 
                    shadowOffset: FirstLetterShadowOffset, shadowColor: ShadowColor, maxBlurRadius: 3f);
                canvas.Restore();

                if (Logo1.Length > 1)
                {
                    string otherLetters = Logo1.Substring(1);
                    // The remaining letters stay on Logo1TextY, 20 units above the lowered first
                    // letter's baseline.
                    canvas.DrawText(otherLetters, Logo1TextX + firstLetterWidth, Logo1TextY, Logo1TextPaint);
                }
            }
            // logo text
            canvas.DrawText(Logo2.ToUpperInvariant(), Logo2TextX, Logo2TextY, Logo1TextPaint);
        }
    }
}
