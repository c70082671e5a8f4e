/*
 * Lays out and draws a theme whose banner, built from two embedded bitmaps, sits at the bottom of
 * the canvas, with a logo, a name line and a wrapped saying on top. The positions form a chain:
 * BannerY comes from the canvas height and both bitmap heights, and the logo, name and saying
 * positions are all offset from it. The name starts right of the widest logo text. All shadowed
 * text uses a 2-pixel offset and half-transparent black. Every value is an expression-bodied
 * property, so it is recomputed on each read.
 */
using System;
using SkiaSharp;

namespace DalsaRio
{
	public class GoodbyeGermanyThemeComposer : ThemeComposer
	{
		public override string ResourceFolder { get => "GoodbyeGermany"; }
		public override string LogoTypefaceResource { get => "England-Hand-DB.ttf"; }
		public virtual string TopBannerResource { get => "TopBanner.png"; }
		public virtual string BottomBannerResource { get => "BottomBanner.png"; }


		/// <summary>
		/// The ids combine folder and file name, giving "GoodbyeGermany.TopBanner.png" by default.
		/// An override of the virtual file name keeps the folder.
		/// </summary>
		private string TopBannerResourceId { get => $"{ResourceFolder}.{TopBannerResource}"; }
		private string BottomBannerResourceId { get => $"{ResourceFolder}.{BottomBannerResource}"; }

		public override float TextSpacing { get => 16f; }
		private float ShadowOffset { get => 2f; }

		public override float BannerY
		{
			// Reserves enough height above the canvas bottom for the top bitmap, a padding gap and
			// the bottom bitmap. The bottom bitmap counts once at its own height and once more as
			// the saying-line height.
			get => CanvasHeight - (TopBanner.Height + BottomBanner.Height
				+ Padding + SayingLines * SayingTextSize);
		}

		/// <summary>
		/// The loader is called on every access, including each height and width read made by the
		/// layout properties.
		/// </summary>
		SKBitmap TopBanner { get => ResourceLoader.BitmapFromEmbeddedResource(TopBannerResourceId); }
		SKBitmap BottomBanner { get => ResourceLoader.BitmapFromEmbeddedResource(BottomBannerResourceId); }

		public override SKBitmap Banner { get => TopBanner; }

		float BottomBannerX { get => CanvasWidth - BottomBanner.Width; }
		float BottomBannerY { get => BannerY + TopBanner.Height + Padding; }
		/// <summary>
		/// The height follows the saying, not the bitmap. For example, 2 lines of 42 with a Padding
		/// of 10 give 84 + 20 = 104.
		/// </summary>
		float BottomBannerHeight { get => SayingLines * SayingTextSize + 2f * Padding; }
		/// <summary>
		/// The rectangle keeps the bitmap's width, so the bitmap is right-aligned to the canvas
		/// edge, and only its height is stretched to BottomBannerHeight.
		/// </summary>
		SKRect BottomBannerRect { get => SKRect.Create(BottomBannerX, BottomBannerY, BottomBanner.Width, BottomBannerHeight); }

		public override float NameTextSize { get => 42f; }
		SKColor ShadowColor { get => SKColors.Black.WithAlpha(128); }
		public override float NameTextX { get => LogoHorizontalOffset + Padding + TextSpacing; }
		/// <summary>
		/// The name's baseline is 42 + 8 = 50 below the banner top, and the saying's baseline is a
		/// further 42 below that.
		/// </summary>
		public override float NameTextY { get => BannerY + NameTextSize + 8f ; }
		public override SKTypeface NameTypeface { get => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Black, SKFontStyleWidth.Expanded, SKFontStyleSlant.Upright); }
		public override bool NameTextBold => true;
		public override float SayingTextSize { get => 42f; }
		public override float SayingTextY { get => NameTextY + NameTextSize; }
		/// <summary>
		/// The saying width runs to Padding before the canvas's right edge.
		/// </summary>
		public override float SayingTextWidth { get => CanvasWidth - (SayingTextX + Padding); }

		public override float LogoX { get => BannerX + 22f; }
		public override float LogoY { get => BannerY + 30f; }
		public override float Logo1TextSize { get => 58f; }
		public override float Logo2TextSize { get => 32f; }
		float Logo1TextX { get => LogoX + 30f; }
		float Logo1TextY { get => LogoY + Logo2TextSize + 30f; }
		float Logo2TextX { get => LogoX + 50f; }
		float Logo2TextY { get => LogoY + Logo2TextSize + 66f; }
		public override float Logo1TextScaleX { get => 1.3f; }
		public override float Logo2TextScaleX { get => 1.5f; }
		public override SKTypeface Logo2Typeface { get => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.ExtraBlack, SKFontStyleWidth.UltraExpanded, SKFontStyleSlant.Upright); }

		/// <summary>
		/// Takes the rightmost point reached by the logo texts, starting from Logo2TextX as a
		/// floor. NameTextX adds Padding and 16 to this, so longer logo text pushes the name
		/// further right.
		/// </summary>
		float LogoHorizontalOffset
		{
			get
			{
				float max = Logo2TextX;
				max = Math.Max(Logo1TextX+Logo1TextWidth, max);
				max = Math.Max(Logo2TextX+Logo2TextWidth, max);
				return max;
			}
		}

		public override void DrawBanner(SKCanvas canvas)
		{
			canvas.DrawBitmap(TopBanner, BannerX, BannerY);
			// SKCanvas.DrawBitmap with a destination rectangle scales the bitmap into that
			// rectangle.
			canvas.DrawBitmap(BottomBanner, BottomBannerRect);
		}

		public override void DrawNameAndAge(SKCanvas canvas)
		{
			canvas.DrawTextShadowed(NameAndAgeComma, NameTextX, NameTextY, NameTextPaint, ShadowOffset, ShadowColor);
		}

		public override void DrawSaying(SKCanvas canvas)
		{
			canvas.DrawWrappedTextRectShadowed(SayingTextRect, Saying, SayingTextPaint, ShadowOffset, ShadowColor);
		}

		public override void DrawLogo(SKCanvas canvas)
		{
			canvas.DrawBitmap(Logo, LogoX, LogoY);
			canvas.DrawTextShadowed(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint, ShadowOffset, ShadowColor);
			canvas.DrawTextShadowed(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint, ShadowOffset, ShadowColor);
		}
	}
}
