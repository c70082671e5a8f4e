using SkiaSharp;

namespace DalsaRio
{
    /// <summary>
    /// Theme for a hashtag: a stop sign logo with two text lines on the left, and the saying set
    /// large on the banner to its right. The theme's own name and age are empty, so the name line
    /// only takes room when the user enters a name.
    /// </summary>
    public class StopHashtagComposer : ThemeComposer
    {
        // References.
        public override string ResourceFolder => "StopHashtag";

        public override bool TextBold => true;

        // Banner.
        /// <summary>
        /// Name line (if any), every saying line and one padding above and below; a one-line
        /// hashtag without a name gives 56 + 2 * 16 = 88.
        /// </summary>
        public override float BannerHeight => NameLineHeight + SayingLines * SayingTextSize + 2 * Padding;

        // Name.
        /// <summary>
        /// The name's text size plus the spacing below it, or 0 when there is no name, so the
        /// saying moves up to the banner top.
        /// </summary>
        float NameLineHeight => string.IsNullOrWhiteSpace(NameAndAgeComma) ? 0 : NameTextSize + TextSpacing;
        public override float NameTextX => LogoX + Logo.Width + 2 * Padding;
        public override float NameTextY => BannerY + Padding + NameTextSize;

        // Saying.
        public override float SayingTextY => BannerY + Padding + NameLineHeight;
        public override float SayingTextWidth => CanvasWidth - (SayingTextX + 2 * Padding);
        public override float SayingTextSize => 56f;

        // Logo.
        public override float LogoX => 2 * Padding;

        /// <summary>
        /// Both lines are centred on the logo; the first baseline sits on its middle and the
        /// second follows one line below, so the pair is roughly centred vertically.
        /// </summary>
        float Logo1TextX => LogoX + Logo.Width / 2 - Logo1TextWidth / 2;
        float Logo1TextY => LogoY + Logo.Height / 2;
        float Logo2TextX => LogoX + Logo.Width / 2 - Logo2TextWidth / 2;
        float Logo2TextY => Logo1TextY + Logo2TextSize + 4;

        public override float Logo1TextSize => 64f;
        public override float Logo2TextSize => 36f;
        public override bool LogoTextBold => true;

        // Drawing.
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
            canvas.DrawText(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint);
            canvas.DrawText(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint);
        }
    }
}
