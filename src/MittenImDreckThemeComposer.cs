/*
 * Lays out and draws a theme with a banner whose height follows the name and saying sizes. A logo
 * bitmap is right-aligned and raised above the banner top, with three logo text lines drawn over
 * it. The saying is wrapped into the space left of the logo. Logo texts get a cyan shadow shifted
 * 2 pixels left, while the name and saying are drawn without shadows.
 */
using System;
using SkiaSharp;

namespace DalsaRio
{
	public class MittenImDreckThemeComposer : ThemeComposer
	{
		public override string ResourceFolder => "MittenImDreck";
		public override string LogoTypefaceResource => "Quadranta.otf";

		public override float Padding => 10f;
		public override float TextSpacing => 12f;
		public override SKColor TextColor { get => SKColor.Parse("2E2E2E"); }
		public override float BannerBottomSpacing => 40f;

		public override float BannerHeight
		{
			// Height is the name size, the saying lines, text spacing and three paddings. With 2
			// lines: 40 + 76 + 12 + 30 = 158.
			get => NameTextSize + SayingLines * SayingTextSize + TextSpacing + 3f * Padding;
		}

		public override float NameTextSize => 40f;
		public override float NameTextX { get => BannerX + 3f * Padding; }
		public override float NameTextY { get => BannerY + NameTextSize + Padding; }
		public override bool NameTextBold => true;

		public override float SayingTextSize => 38f;
		/// <summary>
		/// The saying stops Padding short of the logo's left edge, so the text never runs under the
		/// logo.
		/// </summary>
		public override float SayingTextWidth { get => LogoX - (SayingTextX + Padding); }

		public override float Logo1TextSize => 48f;
		public override float Logo2TextSize => 38f;
		public override float Logo3TextSize => 50f;

		/// <summary>
		/// Right-aligns the logo bitmap with a 10-pixel margin. LogoY puts it 30 pixels above the
		/// banner top.
		/// </summary>
		public override float LogoX { get => CanvasWidth - (Logo.Width + Padding); }
		public override float LogoY { get => BannerY - 3f * Padding; }
		float Logo1TextX { get => LogoX + 100f; }
		float Logo1TextY { get => LogoY + Logo1TextSize + 24f; }
		float Logo2TextX { get => Logo1TextX; }
		float Logo2TextY { get => LogoY + Logo2TextSize + 70f; }
		/// <summary>
		/// Logo3 starts right after the measured width of Logo2, plus Padding, so its position
		/// depends on the text of Logo2.
		/// </summary>
		float Logo3TextX { get => Logo2TextX + Logo2TextPaint.MeasureText(Logo2) + Padding; }
		float Logo3TextY { get => LogoY + Logo3TextSize + 70f; }
		/// <summary>
		/// The available width runs from Logo3TextX to 34 pixels short of the logo bitmap's right
		/// edge. It is passed as the width argument when Logo3 is drawn.
		/// </summary>
		public override float Logo3TextWidth { get => LogoX + (Logo.Width - 34) - Logo3TextX; }
		SKColor LogoShadowColor { get => SKColor.Parse("6ECBD8"); }
		/// <summary>
		/// The shadow is offset 2 pixels left and not vertically.
		/// </summary>
		SKPoint ShadowOffset { get => new SKPoint(-2f, 0f); }

		public override SKColor LogoTextColor { get => SKColors.White; }
		public override SKColor Logo3TextColor { get => SKColor.Parse("F6AE40"); }

		public override float Logo1TextScaleX => 1.1f;
		public override float Logo2TextScaleX => 0.9f;
		public override float Logo3TextScaleX => 1.25f;

		public override SKTypeface Logo3Typeface { get => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.ExtraBlack, SKFontStyleWidth.UltraExpanded, SKFontStyleSlant.Upright); }

		/// <summary>
		/// Invariant-culture casing keeps the logo text the same on any system culture.
		/// </summary>
		public override string Logo1 => base.Logo1.ToLowerInvariant();
		public override string Logo2 => base.Logo2.ToLowerInvariant();
		public override string Logo3 => base.Logo3.ToUpperInvariant();

		public override void DrawNameAndAge(SKCanvas canvas)
		{
			canvas.DrawText(NameAndAgeBracket, NameTextX, NameTextY, NameTextPaint);
		}

		public override void DrawSaying(SKCanvas canvas)
		{
			canvas.DrawWrappedTextRect(SayingTextRect, Saying, SayingTextPaint, false);
		}

		public override void DrawLogo(SKCanvas canvas)
		{
			canvas.DrawBitmap(Logo, LogoX, LogoY);
			canvas.DrawTextShadowed(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint, ShadowOffset, LogoShadowColor);
			canvas.DrawTextShadowed(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint, ShadowOffset, LogoShadowColor);
			canvas.DrawTextScaledShadowed(Logo3, Logo3TextX, Logo3TextY, Logo3TextPaint, Logo3TextWidth, ShadowOffset, LogoShadowColor);
		}
	}
}
