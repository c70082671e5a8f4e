/*
 * Lays out a ThemeComposer theme by overriding its resource folder, typefaces, sizes, colours and
 * positions. It draws the name, the wrapped saying, and a logo bitmap with three text pieces on
 * it. Every position is a computed property chained from others such as BannerY, LogoX, Logo.Width
 * and the measured text widths. Each is recomputed on every read, so changing one value moves
 * everything derived from it.
 */
using SkiaSharp;

namespace DalsaRio
{
    public class BauerBuchtFrauThemeComposer : ThemeComposer
    {
        public override string ResourceFolder => "BauerBuchtFrau";

        public override string LogoTypefaceResource => "antique-book-cover.regular.otf";
        public override string NameTypefaceResource => "topic.bold.ttf";
        public override string SayingTypefaceResource => "topic.regular.ttf";

        public override float TextSpacing => 6f;
        public override float BannerBottomSpacing => 0f;
        /// <summary>
        /// The banner grows 44 per saying line: two lines give 2*44+180 = 268.
        /// </summary>
        public override float BannerHeight => SayingLines * SayingTextSize + 180f;

        /// <summary>
        /// The name starts one Padding to the right of the logo bitmap.
        /// </summary>
        public override float NameTextX => LogoX + Logo.Width + Padding;
        public override float NameTextY => BannerY + 60f + NameTextSize + Padding;
        public override SKColor NameTextColor => SKColor.Parse("A60015");
        public override float NameTextSize => 48f;
        public override float NameTextScaleX => 1.3f;
        public override bool NameTextBold => true;

        public override float SayingTextSize => 44f;
        public override SKColor SayingTextColor => SKColor.Parse("68000F");
        public override float SayingTextWidth => CanvasWidth - (SayingTextX + 2f * Padding);
        public override bool SayingTextBold => true;
        public override float SayingTextScaleX => 1.1f;

        public override float LogoX => BannerX + 26f;
        /// <summary>
        /// Centres the logo vertically in the banner, then moves it 20 further down.
        /// </summary>
        public override float LogoY => BannerY + 20f + BannerHeight / 2f - Logo.Height / 2;

        /// <summary>
        /// Logo1 is centred in the space between LogoX and the start of Logo2.
        /// </summary>
        float Logo1TextX => LogoX + ((Logo2TextX - LogoX) / 2f) - (Logo1TextWidth / 2f);
        /// <summary>
        /// Adding a third of the text size to the logo's vertical centre places the baseline so the
        /// glyphs sit about the centre. The extra 6 lifts Logo1 and Logo3 above Logo2's baseline.
        /// </summary>
        float Logo1TextY => LogoY + Logo.Height / 2 + Logo1TextSize / 3f - 6f;

        /// <summary>
        /// Shifts Logo2 by half the difference between the outer widths, so a wider Logo1 pushes it
        /// right. For example, widths 120 and 80 shift it by 20.
        /// </summary>
        float Logo2TextShiftX => (Logo1TextWidth - Logo3TextWidth) / 2f;
        float Logo2TextX => LogoX + Logo.Width / 2 - Logo2TextWidth / 2f + Logo2TextShiftX;
        float Logo2TextY => LogoY + Logo.Height / 2 + Logo2TextSize / 3f;

        /// <summary>
        /// Logo3 is centred in the space between the end of Logo2 and the logo's right edge.
        /// </summary>
        float Logo3TextX => Logo2TextX + Logo2TextWidth + (LogoX + Logo.Width - (Logo2TextX + Logo2TextWidth)) / 2f - Logo3TextWidth / 2f;
        float Logo3TextY => LogoY + Logo.Height / 2 + Logo3TextSize / 3f - 6f;
        public override SKColor LogoTextColor => SKColor.Parse("E3011C");
        public override float LogoTextSize => 54f;
        public override float Logo2TextSize => 38f;
        public override float LogoTextScaleX => 1.1f;
        public override float Logo2TextScaleX => 1f;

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

            // The text is drawn after the bitmap so it lies on top of it.
            canvas.DrawText(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint);
            canvas.DrawText(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint);
            canvas.DrawText(Logo3, Logo3TextX, Logo3TextY, Logo3TextPaint);
        }
    }
}
