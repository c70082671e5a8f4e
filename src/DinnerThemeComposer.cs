/*
 * Lays out a theme with a logo bitmap at the bottom left and two banner bitmaps to its right. The
 * banners are stacked and offset so they overlap. The top banner carries the upper-cased name and
 * age, and the saying sits below it. Every position is an expression-bodied property derived from
 * CanvasWidth, CanvasHeight, Padding, the text sizes and the Logo dimensions, so each value is
 * recomputed on every access. Logo and name text are upper-cased through the overrides, and both
 * text blocks share one translucent black drop shadow.
 */
using System;
using SkiaSharp;
using Xamarin.Forms;

namespace DalsaRio{
    public class DinnerThemeComposer : ThemeComposer{
        public override string ResourceFolder => "Dinner";

        public override string LogoTypefaceResource => "steelfish rg.ttf";
        /// <summary>
        /// Logo, name and saying all reuse the single font file named by LogoTypefaceResource.
        /// </summary>
        public override string NameTypefaceResource => LogoTypefaceResource;
        public override string SayingTypefaceResource => LogoTypefaceResource;

        /// <summary>
        /// These are virtual so a subclass can swap the banner images. The resource id joins folder
        /// and file with a dot, giving "Dinner.BannerTop.png".
        /// </summary>
        public virtual string TopBannerResource => "BannerTop.png";

        public virtual string BottomBannerResource => "BannerBottom.png";


        string TopBannerResourceId
            => ResourceFolder + "." + TopBannerResource;
        string BottomBannerResourceId
            => ResourceFolder + "." + BottomBannerResource;

        /// <summary>
        /// Each get calls BitmapFromEmbeddedResource again, because nothing here caches the bitmap.
        /// </summary>
        SKBitmap TopBanner
            => ResourceLoader.BitmapFromEmbeddedResource(TopBannerResourceId);
        SKBitmap BottomBanner
            => ResourceLoader.BitmapFromEmbeddedResource(BottomBannerResourceId);

        public override float TextSpacing => 6;

        SKPoint ShadowOffset => new SKPoint(0, 2);
        SKColor ShadowColor => SKColors.Black.WithAlpha(128);

        public override float BannerX => 0;
        #region BANNER
        /// <summary>
        /// The banner is anchored to the bottom edge. With Logo.Height 200 and Padding 10,
        /// BannerHeight is 210 and BannerY is CanvasHeight - 210.
        /// </summary>
        public override float BannerY => CanvasHeight - BannerHeight;

        public override float BannerHeight => Logo.Height + Padding;

        /// <summary>
        /// The top banner starts 20 px right of the logo and leaves 150 px free at the right. With
        /// CanvasWidth 1080, LogoX 20 and Logo.Width 200, X is 240 and width is 1080 - 240 - 150 =
        /// 690.
        /// </summary>
        float TopBannerX => LogoX + Logo.Width + 20;
        float TopBannerY => BannerY + Padding;
        float TopBannerHeight => NameTextSize + 20;
        SKRect TopBannerRect =>
            SKRect.Create(TopBannerX, TopBannerY,
                          CanvasWidth - TopBannerX - 150,
                          TopBannerHeight);

        /// <summary>
        /// The bottom banner is shifted 50 right and 30 down from the top banner, so the two
        /// overlap. Its height grows with SayingLines: 2 lines at size 42 with Padding 10 give 84 +
        /// 20 + 30 = 134.
        /// </summary>
        float BottomBannerX => TopBannerX + 50;
        float BottomBannerY => TopBannerY + 30;
        float BottomBannerHeight => SayingLines * SayingTextSize + 2 * Padding + 30;
        SKRect BottomBannerRect =>
            SKRect.Create(BottomBannerX, BottomBannerY,
                          CanvasWidth - BottomBannerX - 30,
                          BottomBannerHeight);

        #endregion

        #region NAME

        public override float NameTextX => TopBannerX + 2 * Padding;
        /// <summary>
        /// This is a baseline, so adding NameTextSize + 5 keeps the glyphs inside the top banner,
        /// whose height is NameTextSize + 20.
        /// </summary>
        public override float NameTextY => TopBannerY + NameTextSize + 5;
        public override float NameTextSize => 42;
        public override bool NameTextBold => true;
        public override SKColor NameTextColor => SKColors.White;

        #endregion


        #region SAYING

        public override float SayingTextX => BottomBannerX + 2 * Padding;
        /// <summary>
        /// The saying is positioned from the name baseline rather than from BottomBannerY.
        /// </summary>
        public override float SayingTextY => NameTextY + TextSpacing + Padding;

        public override float SayingTextWidth => CanvasWidth - (SayingTextX + 2 * Padding);

        public override float SayingTextSize => 42;

        public override SKColor SayingTextColor => SKColors.Black;

        #endregion

        #region LOGO

        public override float LogoX => 2 * Padding;

        public override float LogoTextSize => 39;
        /// <summary>
        /// Logo lines are spaced half the text size plus 15 apart, which is 39 / 2 + 15 = 34.5.
        /// That puts Logo1 at LogoY + 98, Logo2 at LogoY + 132.5 and Logo3 at LogoY + 167.
        /// </summary>
        float LogoTextPaddingHeight => LogoTextSize / 2 + 15;
        float Logo1TextX => LogoX + 16;
        float Logo1TextY => LogoY + 75 + 23;
        float Logo2TextX => Logo1TextX;
        float Logo2TextY => Logo1TextY + LogoTextPaddingHeight;
        float Logo3TextX => Logo1TextX;
        float Logo3TextY => Logo2TextY + LogoTextPaddingHeight;

        public override SKColor LogoTextColor => SKColors.Black;
        SKColor LogoStrokeTextColor => SKColors.White;
        
        float LogoStrokeWidth => 2;

        #endregion

        #region OVERRIDES
        /// <summary>
        /// Invariant upper-casing keeps the result independent of the device culture.
        /// </summary>
        public override string Logo1 => base.Logo1.ToUpperInvariant();
        public override string Logo2 => base.Logo2.ToUpperInvariant();
        public override string Logo3 => base.Logo3.ToUpperInvariant();
        public override string Name => base.Name.ToUpperInvariant();
        #endregion

        public override void DrawNameAndAge(SKCanvas canvas){
            // The bottom banner is drawn first so the top banner covers their overlap. The name is
            // drawn last so it stays above both.
            canvas.DrawBitmap(BottomBanner, BottomBannerRect);
            canvas.DrawBitmap(TopBanner, TopBannerRect);
            canvas.DrawTextShadowed(NameAndAgeComma, NameTextX, NameTextY,
                                    NameTextPaint, ShadowOffset, ShadowColor);
        }

        public override void DrawSaying(SKCanvas canvas){
            canvas.DrawWrappedTextRectShadowed(SayingTextRect, Saying,
                                               SayingTextPaint,
                                               ShadowOffset, ShadowColor);
        }

        public override void DrawLogo(SKCanvas canvas){
            canvas.DrawBitmap(Logo, LogoX, LogoY);
            // Lines are drawn bottom-up, Logo3 then Logo2 then Logo1, so an upper line lands over
            // a lower one if their glyphs touch. Each line gets a 2-px white outline.
            canvas.DrawTextStroked(Logo3, Logo3TextX, Logo3TextY, Logo3TextPaint,
                                   strokeWidth: LogoStrokeWidth,
                                   strokeTextPaintColor: LogoStrokeTextColor);
            canvas.DrawTextStroked(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint,
                                   strokeWidth: LogoStrokeWidth,
                                   strokeTextPaintColor: LogoStrokeTextColor);
            canvas.DrawTextStroked(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint,
                                   strokeWidth: LogoStrokeWidth,
                                   strokeTextPaintColor: LogoStrokeTextColor);
        }
    }
}
