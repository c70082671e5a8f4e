/*
 * Places the logo at the bottom right, vertically centered on a banner that takes the remaining
 * width on the left. The name and centered white saying go inside that banner. Logo1 and Logo2 are
 * lower-cased, measured, then scaled by a common ratio so together they span exactly Logo.Width
 * side by side above the bitmap. Logo3 is scaled to the bitmap width minus a 3-px margin each side
 * and sits just below the top of the bitmap.
 */
using SkiaSharp;

namespace DalsaRio {
    public class TrashIslandThemeComposer : ThemeComposer {

        public override string ResourceFolder => "TrashIsland";

        public override string TextTypefaceResource => "gillius-adf.bold.otf";
        public override string SayingTypefaceResource => "gillius-adf.regular.otf";

        public override string Logo1TypefaceResource => "essence sans bold.ttf";
        public override string Logo2TypefaceResource => "essence sans.ttf";
        public override string Logo3TypefaceResource => TextTypefaceResource;


        public override float TextSpacing => 8;

        public override float BannerBottomSpacing => Padding;
        #region BANNER
        public override float BannerX => Padding;
        /// <summary>
        /// The banner leaves room for the logo plus three Padding gaps.
        /// </summary>
        public override float BannerWidth => CanvasWidth - (Logo.Width + 3 * Padding);

        /// <summary>
        /// For example, 2 saying lines give 40 + 72 + 8 + Padding + 5.
        /// </summary>
        public override float BannerHeight => NameTextSize +
                                                         SayingLines * SayingTextSize +
                                                         TextSpacing + Padding + 5;

        #endregion

        #region NAME and SAYING
        public override float NameTextSize => 40;

        public override float NameTextX => BannerX + 2 * Padding;
        public override float NameTextY => BannerY + NameTextSize + 5;
        public override bool NameTextBold => true;


        public override float SayingTextSize => 36;
        public override SKColor SayingTextColor => SKColors.White;

        /// <summary>
        /// The saying width is fixed at 650 whatever the canvas size.
        /// </summary>
        public override float SayingTextWidth => 650;


        #endregion

        #region LOGO
        /// <summary>
        /// This is an instance field rather than a property. LogoY centers a 110-px block on the
        /// banner, so it sits 55 px above the banner's mid-height.
        /// </summary>
        float LogoHeight = 110;
        public override float Logo1TextSize => 70;
        public override float Logo2TextSize => 70;
        public override float Logo3TextSize => 20;
        public override float LogoX => CanvasWidth - (Logo.Width + Padding);
        public override float LogoY => BannerY + BannerRect.Height / 2 - LogoHeight / 2;
        public override SKColor LogoTextColor => SKColors.White;

        float LogoBannerX => LogoX;
        /// <summary>
        /// The bitmap starts 70 px below LogoY, leaving room for the 70-px words above it.
        /// </summary>
        float LogoBannerY => LogoY + Logo1TextSize;


        float Logo1TextX => LogoX;
        float Logo1TextY => LogoBannerY - 5;
        float Logo1TextOriginalWidth => Logo1TextPaint.MeasureText(Logo1);
        /// <summary>
        /// The ratio shrinks or stretches both words alike. Widths 150 and 250 against Logo.Width
        /// 200 give 0.5, so the words become 75 and 125, summing to 200.
        /// </summary>
        float LogoTextRatio => Logo.Width /
                                (Logo1TextOriginalWidth + Logo2TextOriginalWidth);
        public override float Logo1TextWidth => Logo1TextOriginalWidth * LogoTextRatio;

        /// <summary>
        /// Logo2 begins exactly where the scaled Logo1 ends.
        /// </summary>
        float Logo2TextX => Logo1TextX + Logo1TextWidth;
        float Logo2TextY => Logo1TextY;
        float Logo2TextOriginalWidth => Logo2TextPaint.MeasureText(Logo2);
        public override float Logo2TextWidth => Logo2TextOriginalWidth * LogoTextRatio;

        float Logo3TextX => LogoBannerX + 3;
        /// <summary>
        /// The baseline sits 20 px below the bitmap top, inset 3 px on the left. Its width of
        /// Logo.Width - 6 leaves 3 px on the right as well.
        /// </summary>
        float Logo3TextY => LogoBannerY + Logo3TextSize;
        public override float Logo3TextWidth => Logo.Width - 6;

        public override bool Logo1TextBold => true;
        #endregion

        #region OVERRIDES
        /// <summary>
        /// Invariant lower-casing keeps the result independent of the device culture.
        /// </summary>
        public override string Logo1 => base.Logo1.ToLowerInvariant();
        public override string Logo2 => base.Logo2.ToLowerInvariant();
        #endregion

        public override void DrawBanner(SKCanvas canvas) {
            // Only delegates to the base drawing.
            base.DrawBanner(canvas);
        }

        public override void DrawNameAndAge(SKCanvas canvas) {
            canvas.DrawText(NameAndAgeComma, NameTextX, NameTextY, NameTextPaint);
        }

        public override void DrawSaying(SKCanvas canvas) {
            canvas.DrawWrappedTextRect(SayingTextRect, Saying, SayingTextPaint,
                                       alignCenter: true);
        }

        public override void DrawLogo(SKCanvas canvas) {
            // The bitmap is drawn first so the scaled text lands on top. Each DrawTextScaled call
            // receives its target width.
            canvas.DrawBitmap(Logo, LogoBannerX, LogoBannerY);
            canvas.DrawTextScaled(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint,
                                  Logo1TextWidth);
            canvas.DrawTextScaled(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint,
                                  Logo2TextWidth);
            canvas.DrawTextScaled(Logo3, Logo3TextX, Logo3TextY, Logo3TextPaint,
                                   Logo3TextWidth);
        }
    }
}
