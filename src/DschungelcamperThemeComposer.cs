/*
 * Draws a theme where a background bitmap and the logo bitmap sit at the bottom left. Two logo
 * text lines in separate fonts are centered over the logo. Name and saying appear in cream text
 * with a translucent black shadow in a banner starting right of the logo. Logo text widths are
 * measured and capped, and the capped widths drive the centering. DrawLogo layers the background,
 * then the logo bitmap, then both stroked text lines.
 */
using System;
using SkiaSharp;
using Xamarin.Forms;

namespace DalsaRio{
    public class DschungelcamperThemeComposer : ThemeComposer{
        public override string ResourceFolder => "Dschungelcamper";

        public override string LogoTypefaceResource => "berenis-adf-pro.bold.otf";
        public override string Logo2TypefaceResource => "rock-salt.regular.ttf";

        
        /// <summary>
        /// The resolved id is "Dschungelcamper.LogoBG.png".
        /// </summary>
        public string LogoBGResource => "LogoBG.png";
        public string LogoBGResourceId => ResourceFolder + "." + LogoBGResource;

        SKBitmap LogoBG
            => ResourceLoader.BitmapFromEmbeddedResource(LogoBGResourceId);
        /// <summary>
        /// The background extends one Padding beyond the logo on each side. It takes the banner's Y
        /// and height rather than the logo's, so it spans the full banner strip.
        /// </summary>
        SKRect LogoBGRect
            => SKRect.Create(LogoX - Padding, BannerY,
                             Logo.Width + 2 * Padding, BannerHeight);



        public override float TextSpacing => 6;

        SKPoint ShadowOffset => new SKPoint(0, 2);
        SKColor ShadowColor => SKColors.Black.WithAlpha(128);
        public override float BannerX => LogoX + Logo.Width + 2 * Padding;
        #region BANNER
        /// <summary>
        /// The banner is lifted one Padding above the bottom edge.
        /// </summary>
        public override float BannerY => CanvasHeight - BannerHeight - Padding;

        /// <summary>
        /// NameTextSize serves as the per-line height here, with a floor of 145. For example, 2
        /// saying lines give 50 + 84 = 134, which is raised to 145. Three lines give 176.
        /// </summary>
        public override float BannerHeight => Math.Max(145, 50 + SayingLines * NameTextSize);

        #endregion

        #region NAME
        public override float NameTextX => BannerX + 2 * Padding;
        public override float NameTextY => BannerY + NameTextSize + 2;
        public override float NameTextSize => 42;
        public override bool NameTextBold => true;
        public override SKColor NameTextColor => SKColor.Parse("FFF8E3");

        #endregion

        #region SAYING
        public override float SayingTextX => NameTextX;
        /// <summary>
        /// The saying begins just TextSpacing below the name baseline.
        /// </summary>
        public override float SayingTextY => NameTextY + TextSpacing;

        public override float SayingTextWidth => CanvasWidth - (SayingTextX + 2 * Padding);

        public override float SayingTextSize => 38;

        public override SKColor SayingTextColor => SKColor.Parse("FFF8E3");

        #endregion

        #region LOGO

        public override float LogoX => 2 * Padding;

        /// <summary>
        /// Text is centered by taking the logo's midpoint minus half the text width. With
        /// Logo.Width 200 and a text width of 150, X is LogoX + 25.
        /// </summary>
        float Logo1TextX => LogoX + Logo.Width / 2 - Logo1TextWidth / 2;
        /// <summary>
        /// Logo1's baseline sits half a text height below the logo's vertical middle, minus 7.
        /// Logo2's baseline follows 65 / 2 + 5 = 37.5 lower.
        /// </summary>
        float Logo1TextY => LogoY + Logo.Height / 2 + Logo1TextSize / 2 - 7;
        float Logo2TextX => LogoX + Logo.Width / 2 - Logo2TextWidth / 2;
        float Logo2TextY => Logo1TextY + Logo1TextSize / 2 + 5;

        
        public override float Logo1TextSize => 65;
        public override float Logo2TextSize => 22;
        public override float Logo1TextScaleX => 0.45f;

        float Logo1TextWidthMax => Logo.Width + 3 * Padding;
        /// <summary>
        /// When the measured width exceeds the cap, the cap is used for centering. With Logo.Width
        /// 200 and Padding 10 the cap is 230, so the text starts at LogoX + 100 - 115 = LogoX - 15.
        /// </summary>
        public override float Logo1TextWidth
            => Math.Min(Logo1TextPaint.MeasureText(Logo1), Logo1TextWidthMax);
        public override SKColor Logo1TextColor => SKColor.Parse("E22B2D");
        SKColor Logo1StrokeTextColor => SKColor.Parse("EADA92");

        float Logo1StrokeWidth => 5;


        float Logo2TextWidthMax => Logo.Width + 2 * Padding;
        public override float Logo2TextWidth
            => Math.Min(Logo2TextPaint.MeasureText(Logo2), Logo2TextWidthMax);
        public override SKColor Logo2TextColor => SKColors.White;
        SKColor Logo2StrokeTextColor => Logo2TextColor;

        float Logo2StrokeWidth => 1;
        #endregion

        #region OVERRIDES
        public override string Logo1 => base.Logo1.ToUpperInvariant();
        #endregion

        public override void DrawNameAndAge(SKCanvas canvas){
            canvas.DrawTextShadowed(NameAndAgeComma, NameTextX, NameTextY,
                                    NameTextPaint, ShadowOffset, ShadowColor);
        }

        public override void DrawSaying(SKCanvas canvas){
            canvas.DrawWrappedTextRectShadowed(SayingTextRect, Saying,
                                               SayingTextPaint,
                                               ShadowOffset, ShadowColor);
        }

        public override void DrawLogo(SKCanvas canvas){
            // The background goes first so the logo and text land on top. Logo1 gets a 5-px
            // outline in EADA92, while Logo2's 1-px outline matches its own white fill.
            canvas.DrawBitmap(LogoBG, LogoBGRect);
            canvas.DrawBitmap(Logo, LogoX, LogoY);
            canvas.DrawTextStroked(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint,
                                   strokeWidth: Logo1StrokeWidth,
                                   strokeTextPaintColor: Logo1StrokeTextColor);
            canvas.DrawTextStroked(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint,
                                   strokeWidth: Logo2StrokeWidth,
                                   strokeTextPaintColor: Logo2StrokeTextColor);
        }
    }
}
