using SkiaSharp;

namespace DalsaRio
{
    /// <summary>
    /// Talk show theme: the logo on the left of a bottom banner, with the name and the quote to
    /// its right. The theme's sayings have no age, so the name is shown alone.
    /// </summary>
    public class MarkusLanzThemeComposer : ThemeComposer
    {
        // References.
        public override string ResourceFolder => "MarkusLanz";

        // Banner.
        /// <summary>
        /// Name line, spacing, every quote line and one padding above and below; one line gives
        /// 40 + 14 + 36 + 32 = 122.
        /// </summary>
        public override float BannerHeight => NameTextSize + TextSpacing + SayingLines * SayingTextSize + 2 * Padding;

        // Name.
        public override float NameTextSize => 40f;
        public override float NameTextX => LogoX + Logo.Width + 2 * Padding;
        public override float NameTextY => BannerY + Padding + NameTextSize;
        public override bool NameTextBold => true;

        // Saying.
        public override float SayingTextWidth => CanvasWidth - (SayingTextX + 2 * Padding);

        // Logo.
        public override float LogoX => Padding;

        /// <summary>
        /// Both lines are centred on the logo, the small first line just above its middle and the
        /// large second line below it.
        /// </summary>
        float Logo1TextX => LogoX + Logo.Width / 2 - Logo1TextWidth / 2;
        float Logo1TextY => LogoY + Logo.Height / 2 - 20;
        float Logo2TextX => LogoX + Logo.Width / 2 - Logo2TextWidth / 2;
        float Logo2TextY => Logo1TextY + Logo2TextSize - 4;

        public override float Logo1TextSize => 40f;
        public override float Logo2TextSize => 72f;
        public override bool Logo2TextBold => true;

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
