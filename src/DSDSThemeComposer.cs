/*
 * Defines one banner theme by overriding resource names, sizes and positions of the base composer.
 * Every position is a computed property chained from inherited values such as BannerX, Padding,
 * CanvasWidth and the Logo bitmap, so it is recalculated on each read. Every text is drawn with
 * the same unblurred, half-transparent black shadow offset 2 downward. The logo is the bitmap with
 * three captions drawn over it.
 */
using SkiaSharp;

namespace DalsaRio
{
    public class DSDSThemeComposer : ThemeComposer
    {        
        public override string ResourceFolder => "DSDS";

        public override string NameTypefaceResource => "decalotype.medium.ttf";

        public override string SayingTypefaceResource => "decalotype.regular.ttf";

        public override string LogoTypefaceResource => "daisy-script.regular.ttf";

        public override float TextSpacing => 6;

        /// <summary>
        /// This offset and the color below are passed, with blur 0, to every text draw in this
        /// class.
        /// </summary>
        SKPoint ShadowOffset => new SKPoint(0f, 2f);
        /// <summary>
        /// An alpha of 128 out of 255 makes the shadow black at about half opacity.
        /// </summary>
        SKColor ShadowColor => SKColors.Black.WithAlpha(128);

        // Banner.
        public override float BannerHeight => NameTextSize + SayingLines * SayingTextSize + TextSpacing + 2 * Padding;

        // Name.
        public override float NameTextX => BannerX + Logo.Width + 3 * Padding;
        /// <summary>
        /// Text is drawn at its baseline, so adding the text size places the glyph tops near
        /// BannerY + Padding; the 3 pixels lift it slightly.
        /// </summary>
        public override float NameTextY => BannerY + NameTextSize + Padding - 3f;
        public override float NameTextSize => 45f;
        public override bool NameTextBold => true;

        // Saying.
        public override float SayingTextX => NameTextX;
        /// <summary>
        /// The saying starts TextSpacing (6) below the name's baseline.
        /// </summary>
        public override float SayingTextY => NameTextY + TextSpacing;
        /// <summary>
        /// Leaves 2 * Padding free at the right canvas edge.
        /// </summary>
        public override float SayingTextWidth => CanvasWidth - (SayingTextX + 2 * Padding);
        public override float SayingTextSize => 40f;

        // Logo.
        public override float LogoX => BannerX + Padding;

        /// <summary>
        /// Centers Logo1 on a point 25 left of the bitmap's center: with a 200 wide bitmap and a
        /// 100 wide caption, X = LogoX + 100 - 25 - 50 = LogoX + 25.
        /// </summary>
        float Logo1TextX => LogoX + (Logo.Width / 2) - 25 - (Logo1TextWidth / 2);
        float Logo1TextY => LogoY + (Logo1TextSize / 3) + 55;

        float Logo2TextX => LogoX + (Logo.Width / 2) - 50 - (Logo2TextWidth / 2);
        /// <summary>
        /// Logo2 sits half its size plus 5 below Logo1, i.e. 35 / 2 + 5 = 22.5.
        /// </summary>
        float Logo2TextY => Logo1TextY + (Logo2TextSize / 2) + 5;

        float Logo3Padding => 30f;
        float Logo3TextX => LogoX + Logo3Padding;
        float Logo3TextY => LogoY + (Logo.Height / 2) + (Logo3TextSize / 2) - 10;
        /// <summary>
        /// Logo3 gets a 30 margin on each side, so a 200 wide bitmap gives a 140 wide target that
        /// DrawTextScaledShadowed fits the text into.
        /// </summary>
        public override float Logo3TextWidth => Logo.Width - 2 * Logo3Padding;

        public override float Logo1TextSize => 50f;
        public override float Logo2TextSize => 35f;
        public override float Logo3TextSize => 140f;

        // Drawing.
        public override void DrawNameAndAge(SKCanvas canvas)
        {
            canvas.DrawTextShadowed(NameAndAgeComma, NameTextX, NameTextY, NameTextPaint,
                ShadowOffset, ShadowColor, 0);
        }
        
        public override void DrawSaying(SKCanvas canvas)
        {
            canvas.DrawWrappedTextRectShadowed(SayingTextRect, Saying, SayingTextPaint,
                ShadowOffset, ShadowColor, 0);
        }

        public override void DrawLogo(SKCanvas canvas)
        {
            // The bitmap goes first so the three captions paint on top of it.
            canvas.DrawBitmap(Logo, LogoX, LogoY);
            canvas.DrawTextShadowed(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint,
                ShadowOffset, ShadowColor, 0);
            canvas.DrawTextShadowed(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint,
                ShadowOffset, ShadowColor, 0);
            canvas.DrawTextScaledShadowed(Logo3, Logo3TextX, Logo3TextY, Logo3TextPaint, Logo3TextWidth,
                ShadowOffset, ShadowColor, 0);
        }
    }
}
