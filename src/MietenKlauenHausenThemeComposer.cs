/*
 * Lays out a theme whose banner height follows the banner bitmap and the number of saying lines.
 * The logo is centred vertically in the banner, with three semi-transparent white text pieces
 * placed relative to Logo2. The name uses bold Arial and the saying plain Arial, both taken from
 * the system.
 */
using SkiaSharp;

namespace DalsaRio
{
    public class MietenKlauenHausenThemeComposer : ThemeComposer
    {
		public override string ResourceFolder => "MietenKlauenHausen";
		public override string LogoTypefaceResource => "freesans.ttf";

        /// <summary>
        /// One saying line gives the bitmap height minus 30; each extra line adds 36.
        /// </summary>
        public override float BannerHeight => Banner.Height - 30 + (SayingLines - 1) * SayingTextSize;
        public override SKColor TextColor => SKColor.Parse("315352");
		SKColor ShadowColor => SKColors.Black.WithAlpha(128);

		public override float NameTextSize => 40f;
		public override float NameTextX => LogoX + Logo.Width + Padding;
		public override float NameTextY => BannerY + NameTextSize + 8f;
		public override SKTypeface NameTypeface => SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);
		public override bool NameTextBold => true;
		public override float NameTextScaleX => 1.1f;

		public override float SayingTextWidth => CanvasWidth - (SayingTextX + 60f);
		public override float SayingTextSize => 36f;
		public override SKTypeface SayingTypeface => SKTypeface.FromFamilyName("Arial");

		public override float LogoTextSize => 34;
		public override float Logo3TextSize => 58;

		public override float LogoX => BannerX + 22;
		/// <summary>
		/// Centres the logo bitmap vertically in the banner.
		/// </summary>
		public override float LogoY => BannerY + BannerHeight / 2f - Logo.Height / 2;

		/// <summary>
		/// Logo1 ends TextSpacing to the left of Logo2 on the same baseline, so its position
		/// depends on both measured widths.
		/// </summary>
		private float Logo1TextX => Logo2TextX - Logo1TextWidth - TextSpacing;
		private float Logo1TextY => LogoY + Logo1TextSize + 40f;

		/// <summary>
		/// Logo2 is right-aligned 58 inside the logo's right edge.
		/// </summary>
		private float Logo2TextX => LogoX + Logo.Width - Logo2TextWidth - 58f;
		private float Logo2TextY => Logo1TextY;

		/// <summary>
		/// Logo3 sits on a lower line, with its right end 8 beyond Logo2's right end.
		/// </summary>
		private float Logo3TextX => Logo2TextX + Logo2TextWidth - Logo3TextWidth + 8f;
		private float Logo3TextY => LogoY + Logo3TextSize + 72;

		/// <summary>
		/// Alpha 180 of 255.
		/// </summary>
		public override SKColor LogoTextColor => SKColors.White.WithAlpha(180);
		public override float LogoTextScaleX => 1.2f;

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

			canvas.DrawText(Logo1, Logo1TextX, Logo1TextY, Logo1TextPaint);
			canvas.DrawText(Logo2, Logo2TextX, Logo2TextY, Logo2TextPaint);
			canvas.DrawText(Logo3, Logo3TextX, Logo3TextY, Logo3TextPaint);
		}
	}
}
