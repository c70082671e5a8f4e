/*
 * Builds the logo from text. Logo3 is upper-cased, and if an 'A' appears strictly inside it, the
 * word is split around that A with the Logo bitmap drawn in the gap. Logo1 and Logo2 sit on one
 * baseline on either side of the bitmap's horizontal center. Rows of small star bitmaps fill from
 * the left Padding up to Logo1 and from Logo2 out to LogoEnd. The name, in bracket form and Arial
 * bold, and the centered saying both start right of LogoEnd. Most positions depend on
 * Logo3MakeSplit, so the split test decides the whole layout.
 */
using SkiaSharp;
using System;

namespace DalsaRio{
    public class SuperSpackenThemeComposer : ThemeComposer{

        public override string ResourceFolder => "SuperSpacken";

        public override string LogoTypefaceResource
            => "cooper-hewitt.semibold.otf";
        public override string Logo3TypefaceResource
            => "cooper-hewitt.heavy.otf";


        /// <summary>
        /// The resolved id is "SuperSpacken.SmallStar.png".
        /// </summary>
        public string SmallStarResourceId
            => ResourceFolder + ".SmallStar.png";


        #region BANNER

        /// <summary>
        /// For example, 2 saying lines at size 36 give 72 + 40 + TextSpacing + 2 * Padding.
        /// </summary>
        public override float BannerHeight
            => SayingLines * SayingTextSize +
               NameTextSize + TextSpacing + 2 * Padding;
        #endregion

        #region NAME and SAYING
        public override SKColor TextColor => SKColors.Black;

        SKColor ShadowColor => SKColors.Black.WithAlpha(128);
        public override float NameTextSize => 40;

        /// <summary>
        /// LogoEnd is the rightmost extent of the logo text.
        /// </summary>
        public override float NameTextX => 3 * Padding + LogoEnd;

        public override float NameTextY => BannerY + NameTextSize + 8;
        public override SKTypeface NameTypeface => SKTypeface.FromFamilyName("Arial",
                                                                         weight: SKFontStyleWeight.Bold,
                                                                         width: SKFontStyleWidth.Normal,
                                                                         slant: SKFontStyleSlant.Upright);
        public override bool NameTextBold => true;

        public override float NameTextScaleX => 1.1f;

        public override float SayingTextWidth => CanvasWidth - (SayingTextX + 60);
        public override float SayingTextSize => 36;
        public override SKTypeface SayingTypeface => SKTypeface.FromFamilyName("Arial");

        #endregion

        #region LOGO
        float LogoHeight => 120;
        /// <summary>
        /// When split, the two halves plus the bitmap width make up the span, less 2 * 14 for the
        /// bitmap overlapping both halves. Unsplit, it falls back to Logo3TextWidth.
        /// </summary>
        float LogoWidth
            => Logo3MakeSplit
                ? (Logo3Split1TextWidth + Logo3Split2TextWidth +
                   Logo.Width - 2 * LogoXPadding)
                : Logo3TextWidth;
        /// <summary>
        /// This takes whichever reaches further right: the big word or Logo2.
        /// </summary>
        float LogoEnd
            => Math.Max(Logo3Split1TextX + LogoWidth, Logo2TextX + Logo2TextWidth);

        public override float LogoTextSize => 30;
        public override float Logo3TextSize => 65;
        public override SKColor LogoTextColor => SKColors.Black;
        public override SKColor Logo3TextColor => SKColor.Parse("C00000");

        /// <summary>
        /// When split, the bitmap starts 14 px before the end of the first half so it overlaps it.
        /// When unsplit, no bitmap is drawn and LogoX only anchors Logo1 and Logo2.
        /// </summary>
        public override float LogoX
            => Logo3MakeSplit ? Logo3Split1TextX + Logo3Split1TextWidth - LogoXPadding
                              : Logo3Split1TextX + Logo1TextWidth;

        #region Special Logo
        /// <summary>
        /// Substring(1, Length - 2) drops the first and last characters, so only an inner A counts.
        /// "HAUS" splits because its inner part is "AU", while "ANNA" does not because its inner
        /// part is "NN".
        /// </summary>
        bool Logo3MakeSplit => Logo3.Length >= 3 &&
                               Logo3.Substring(1, Logo3.Length - 2).Contains("A");
        float LogoXPadding => Logo3MakeSplit ? 14 : 5;
        /// <summary>
        /// The search starts at index 1, skipping a leading A, so it finds the inner A the check
        /// saw. For "HAUS" the index is 1, giving "H" and "US", and the A itself is never drawn.
        /// </summary>
        int Logo3SplitIndex => Logo3.IndexOf('A', 1);
        string Logo3Split1 => Logo3MakeSplit ? Logo3.Substring(0, Logo3SplitIndex) : Logo3;
        string Logo3Split2 => Logo3MakeSplit ? Logo3.Substring(Logo3SplitIndex + 1) : "";

        float Logo3Split1TextWidth => Logo3TextPaint.MeasureText(Logo3Split1);
        float Logo3Split1TextX => Padding;
        float Logo3Split1TextY => LogoY + Logo3TextSize + 20;

        float Logo3Split2TextWidth => Logo3TextPaint.MeasureText(Logo3Split2);
        float Logo3Split2TextX => LogoX + Logo.Width - LogoXPadding;
        float Logo3Split2TextY => Logo3Split1TextY;

        /// <summary>
        /// Logo1 ends LogoXPadding left of the bitmap's center, and Logo2 starts LogoXPadding right
        /// of it.
        /// </summary>
        float Logo1TextX => LogoX + Logo.Width / 2 - Logo1TextWidth - LogoXPadding;
        float Logo1TextY => LogoY + LogoTextSize - 2;
        float Logo2TextX => LogoX + Logo.Width / 2 + LogoXPadding;
        float Logo2TextY => Logo1TextY;

        #endregion

        #endregion

        #region OVERRIDES
        public override string Logo1 => base.Logo1.ToUpperInvariant();
        public override string Logo2 => base.Logo2.ToUpperInvariant();
        public override string Logo3 => base.Logo3.ToUpperInvariant();
        #endregion

        SKBitmap SmallStar
            => ResourceLoader.BitmapFromEmbeddedResource(SmallStarResourceId);
        float SmallStarPadding => 5;
        float SmallStarY => LogoY + 5;


        public override void DrawNameAndAge(SKCanvas canvas){
            canvas.DrawText(NameAndAgeBracket, NameTextX, NameTextY, NameTextPaint);
        }

        public override void DrawSaying(SKCanvas canvas){
            canvas.DrawWrappedTextRect(SayingTextRect, Saying, SayingTextPaint,
                                       alignCenter: true);
        }

        public override void DrawLogo(SKCanvas canvas){
            // Unsplit, Logo3Split2 is the empty string, so the second half draws nothing.
            if (Logo3MakeSplit)
                canvas.DrawBitmap(Logo, LogoX, LogoY);

            canvas.DrawText(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint);
            canvas.DrawText(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint);

            canvas.DrawText(Logo3Split1, Logo3Split1TextX, Logo3Split1TextY, Logo3TextPaint);
            canvas.DrawText(Logo3Split2, Logo3Split2TextX, Logo3Split2TextY, Logo3TextPaint);


            // Stars stop 5 px short of Logo1 on the left and start 5 px past Logo2 on the right.
            float rightStarsStart = Logo2TextX + Logo2TextWidth + SmallStarPadding;
            float leftStarsEnd = Logo1TextX - SmallStarPadding;

            DrawLogoSmallStarsLeft(canvas, Padding, leftStarsEnd);

            DrawLogoSmallStarsRight(canvas, rightStarsStart, LogoEnd);
        }

        public void DrawLogoSmallStarsLeft(SKCanvas canvas, float start, float end){
            // The count is how many star-plus-padding slots fit, and offset spreads them over the
            // whole span. A span of 100 with 15-px stars gives 5 stars 20 apart, placed leftward
            // from end. If count is 0, the float division yields infinity without throwing and the
            // loop draws nothing.
            int count = (int)((end - start) / (SmallStar.Width + SmallStarPadding));
            float offset = (end - start) / count;
            for (int i = 0; i < count; i++)
                canvas.DrawBitmap(SmallStar, end - SmallStar.Width - i * offset, SmallStarY);
        }
        public void DrawLogoSmallStarsRight(SKCanvas canvas, float start, float end){
            // This mirrors the left row but places stars rightward from start.
            int count = (int)((end - start) / (SmallStar.Width + SmallStarPadding));
            float offset = (end - start) / count;
            for (int i = 0; i < count; i++)
                canvas.DrawBitmap(SmallStar, start + i * offset, SmallStarY);
        }
    }
}
