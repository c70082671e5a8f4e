/*
 * Lays out a theme with the banner on the left, the logo at the right edge, a separator image
 * under the name, and logo text with a black shadow. DrawBanner draws the base banner and then the
 * separator over it. DrawLogo draws the bitmap, then three shadowed text pieces; Logo1 and Logo3
 * are fitted into computed widths. Logo1 and Logo3 are uppercased and Logo2 is lowercased before
 * drawing.
 */
using SkiaSharp;

namespace DalsaRio
{
    public class FamilienImHartzblockThemeComposer : ThemeComposer
    {
        public override string ResourceFolder => "FamilienImHartzblock";

        public override string TextTypefaceResource => "Exo-Bold.otf";
        public override string SayingTypefaceResource => "Exo-Medium.otf";
        public string SeparatorResource => "Separator.png";
        public string SeparatorResourceId => ResourceFolder + "." + SeparatorResource;

        public override float TextSpacing => 12f;

        public override float BannerX => Padding;
        /// <summary>
        /// The banner leaves room for the logo plus three paddings. With a canvas of 1000, a logo
        /// 200 wide and padding 10, it is 1000-230 = 770 wide.
        /// </summary>
        public override float BannerWidth => CanvasWidth - (Logo.Width + 3 * Padding);
        public override float BannerHeight => NameTextSize + SayingLines * SayingTextSize + TextSpacing + Padding;
        /// <summary>
        /// Loads the separator from embedded resources on every read. DrawBanner reads it twice:
        /// once for the bitmap and once through SeparatorRect for its height.
        /// </summary>
        SKBitmap Separator => ResourceLoader.BitmapFromEmbeddedResource(SeparatorResourceId);
        /// <summary>
        /// The separator spans the banner width, 11 below the name's baseline, at the bitmap's own
        /// height.
        /// </summary>
        SKRect SeparatorRect => SKRect.Create(BannerX, BannerY + NameTextSize + 11f, BannerWidth, Separator.Height);
        SKColor LogoShadowColor => SKColors.Black;
        /// <summary>
        /// Shadow moved 2 to the left with no vertical offset.
        /// </summary>
        SKPoint ShadowOffset => new SKPoint(-2f, 0f);

        public override float NameTextSize => 42f;
        public override SKColor TextColor => SKColor.Parse("241A1E");
        public override float NameTextX => BannerX + 2f * Padding;
        public override float NameTextY => BannerY + NameTextSize;
        public override bool NameTextBold => true;

        public override float SayingTextSize => 42f;
        public override float SayingTextWidth => 650f;

        public override float Logo1TextSize => 50f;
        public override float Logo2TextSize => 35f;
        public override float Logo3TextSize => 35f;

        public override float LogoX => CanvasWidth - (Logo.Width + Padding);

        float Logo1TextX => LogoX + Padding;
        float Logo1TextY => LogoY + Logo1TextSize + 25f;
        /// <summary>
        /// Logo1 is fitted to the logo width minus one Padding on each side.
        /// </summary>
        public override float Logo1TextWidth => Logo.Width - 2 * Padding;

        float Logo2TextX => Logo1TextX;
        float Logo2TextY => LogoY + Logo2TextSize + 72;

        /// <summary>
        /// Logo3 follows Logo2 on the same line, one Padding after Logo2's measured width.
        /// </summary>
        float Logo3TextX => Logo2TextX + Logo2TextPaint.MeasureText(Logo2) + Padding;
        float Logo3TextY => LogoY + Logo3TextSize + 72;
        /// <summary>
        /// Logo3 gets the rest of the width up to one Padding before the logo's right edge, so a
        /// longer Logo2 leaves it less room.
        /// </summary>
        public override float Logo3TextWidth => LogoX + Logo.Width - (Logo3TextX + Padding);

        public override SKColor LogoTextColor => SKColors.White;
        public override bool Logo1TextBold => true;
        public override bool Logo2TextBold => true;
        public override float Logo1TextScaleX => 1.1f;
        public override float Logo2TextScaleX => 0.9f;
        public override float Logo3TextScaleX => 1.25f;

        public override string Logo1 => base.Logo1.ToUpperInvariant();
        public override string Logo2 => base.Logo2.ToLowerInvariant();
        public override string Logo3 => base.Logo3.ToUpperInvariant();

        public override void DrawBanner(SKCanvas canvas)
        {
            // The base banner is drawn first so the separator lies on top of it.
            base.DrawBanner(canvas);
            canvas.DrawBitmap(Separator, SeparatorRect);
        }

        public override void DrawNameAndAge(SKCanvas canvas)
        {
            canvas.DrawText(NameAndAgeBracket, NameTextX, NameTextY, NameTextPaint);
        }

        public override void DrawSaying(SKCanvas canvas)
        {
            canvas.DrawWrappedTextRect(SayingTextRect, Saying, SayingTextPaint);
        }

        public override void DrawLogo(SKCanvas canvas)
        {
            canvas.DrawBitmap(Logo, LogoX, LogoY);

            canvas.DrawTextScaledShadowed(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint, Logo1TextWidth, ShadowOffset, LogoShadowColor);
            canvas.DrawTextShadowed(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint, ShadowOffset, LogoShadowColor);
            canvas.DrawTextScaledShadowed(Logo3, Logo3TextX, Logo3TextY, Logo3TextPaint, Logo3TextWidth, ShadowOffset, LogoShadowColor);
        }
    }
}
