/*
 * SkiaSharp canvas helpers that draw text with a drop shadow, a stroked outline, a horizontal
 * stretch to an exact width, or word wrapping inside a rectangle. The paint passed in is cloned
 * before any change, so the caller's paint keeps its color, style, scale and filter. Shadow
 * variants draw a recolored, translated copy inside Save/Restore and then the real text on top at
 * the original position. Wrapping trims words from the end of the remaining text with
 * RemoveWordAtEnd until a line fits the rect width, and CountTextLinesInRect repeats the same loop
 * to count lines without drawing.
 */
using System;
using System.Linq;
using SkiaSharp;

namespace DalsaRio
{
    public static class SKExtensions
    {
        public static SKPaint WithColor(this SKPaint paint, SKColor color)
        {
            // Cloning leaves the caller's paint unchanged; the returned paint belongs to the
            // caller.
            SKPaint p = paint.Clone();
            p.Color = color;
            return p;
        }

        public static void DrawTextShadowed(this SKCanvas canvas, string text, float x, float y, SKPaint textPaint, float shadowOffset, SKColor shadowColor, float maxBlurRadius = 0f)
        {
            // A single offset moves the shadow equally on both axes, e.g. 3 becomes (3, 3).
            canvas.DrawTextShadowed(text, x, y, textPaint, new SKPoint(shadowOffset, shadowOffset), shadowColor, maxBlurRadius);
        }

        public static void DrawTextShadowed(this SKCanvas canvas, string text, float x, float y, SKPaint textPaint, SKPoint offset, SKColor shadowColor, float blur = 0f)
        {
            // Save/Restore limits the translation to the shadow pass, so the main text below lands
            // at the untranslated x, y over its shadow.
            canvas.Save();
            canvas.Translate(offset);
            using SKPaint shadowPaint = textPaint.WithColor(shadowColor);
            using SKMaskFilter blurFilter = blur > 0 ? SKMaskFilter.CreateBlur(SKBlurStyle.Normal, blur) : null;
            // With blur 0 or less no mask filter is created and the shadow is a sharp copy.
            if (blur > 0)
            {
                shadowPaint.MaskFilter = blurFilter;
            }
            canvas.DrawText(text, x, y, shadowPaint);
            canvas.Restore();
            canvas.DrawText(text, x, y, textPaint);
        }

        public static void DrawTextStroked(
            this SKCanvas canvas,
            string text,
            float x,
            float y,
            SKPaint textPaint,
            float strokeWidth,
            SKColor strokeTextPaintColor)
        {

            // Cloning keeps the Style change below off the caller's paint.
            textPaint = textPaint.Clone();
            SKPaint strokePaint = canvas.TextStrokedPaint(text, x, y, textPaint, strokeWidth, strokeTextPaintColor);
            // The stroke pass is drawn first so the fill pass covers the glyph interiors, leaving
            // only the stroke's outer edge visible as an outline.
            canvas.DrawText(text, x, y, strokePaint);
            textPaint.Style = SKPaintStyle.Fill;
            canvas.DrawText(text, x, y, textPaint);
        }

        public static void DrawTextScaled(this SKCanvas canvas, string text, float x, float y, SKPaint textPaint, float targetWidth)
        {
            // Empty or whitespace text draws nothing.
            if (!string.IsNullOrWhiteSpace(text))
            {
                textPaint = canvas.TextScaledPaint(text, x, y, textPaint, targetWidth);
                canvas.DrawText(text, x, y, textPaint);
            }
        }

        private static SKPaint TextStrokedPaint(
            this SKCanvas canvas,
            string text,
            float x,
            float y,
            SKPaint textPaint,
            float strokeWidth,
            SKColor strokeColor)
        {

            // StrokeAndFill with the given width grows each glyph by its outline, and the stroke
            // color replaces the text color.
            SKPaint paint = textPaint.Clone();
            paint.Style = SKPaintStyle.StrokeAndFill;
            paint.Color = strokeColor;
            paint.StrokeWidth = strokeWidth;
            return paint;
        }

        private static SKPaint TextScaledPaint(this SKCanvas canvas, string text, float x, float y, SKPaint textPaint, float targetWidth)
        {
            textPaint = textPaint.Clone();
            if (!string.IsNullOrWhiteSpace(text))
            {
                // Scale is reset to 1 before measuring so an existing TextScaleX does not distort
                // the width, e.g. text measuring 200 with target 100 gives a scale of 0.5.
                textPaint.TextScaleX = 1;
                var unscaledWidth = textPaint.MeasureText(text);
                textPaint.TextScaleX = targetWidth / unscaledWidth;
            }
            return textPaint;
        }

        public static void DrawTextScaledStroked(
            this SKCanvas canvas,
            string text,
            float x,
            float y,
            SKPaint textPaint,
            float targetWidth,
            float strokeWidth,
            SKColor strokeColor)
        {

            if (!string.IsNullOrWhiteSpace(text))
            {
                textPaint = canvas.TextScaledPaint(text, x, y, textPaint, targetWidth);
                // The stroke paint is cloned from the already scaled paint, so outline and fill
                // share the same horizontal scale.
                SKPaint strokePaint = canvas.TextStrokedPaint(text, x, y, textPaint, strokeWidth, strokeColor);

                canvas.DrawText(text, x, y, strokePaint);
                textPaint.Style = SKPaintStyle.Fill;
                canvas.DrawText(text, x, y, textPaint);
            }
        }

        public static void DrawTextScaledShadowed(
            this SKCanvas canvas,
            string text,
            float x,
            float y,
            SKPaint textPaint,
            float targetWidth,
            SKPoint shadowOffset,
            SKColor shadowColor,
            float blur = 0f)
        {

            if (!string.IsNullOrWhiteSpace(text))
            {
                textPaint = textPaint.Clone();
                // Same scaling as TextScaledPaint, done inline before the shadowed draw.
                textPaint.TextScaleX = 1;
                var unscaledWidth = textPaint.MeasureText(text);
                textPaint.TextScaleX = targetWidth / unscaledWidth;
                canvas.DrawTextShadowed(text, x, y, textPaint, shadowOffset, shadowColor, blur);
            }
        }

        public static void DrawWrappedTextRectShadowed(
            this SKCanvas canvas,
            SKRect rect,
            string text,
            SKPaint textPaint,
            float shadowOffset,
            SKColor shadowColor,
            float blur = 0f)
        {
            // A single offset shifts the shadow equally on both axes.
            canvas.DrawWrappedTextRectShadowed(rect, text, textPaint, new SKPoint(shadowOffset, shadowOffset), shadowColor, blur);
        }

        public static void DrawWrappedTextRectShadowed(
            this SKCanvas canvas,
            SKRect rect,
            string text,
            SKPaint textPaint,
            SKPoint shadowOffset,
            SKColor shadowColor,
            float blur = 0f)
        {

            canvas.Save();
            canvas.Translate(shadowOffset.X, shadowOffset.Y);
            SKPaint shadowPaint = textPaint.WithColor(shadowColor);
            if (blur > 0)
            {
                shadowPaint.MaskFilter = SKMaskFilter.CreateBlur(SKBlurStyle.Normal, blur);
            }
            // The wrapped shadow is drawn under the translation, so with clipping on, its clip
            // rect moves along with it.
            canvas.DrawWrappedTextRect(rect, text, shadowPaint);
            canvas.Restore();

            // The real text wraps the same way at the untranslated rect, over the shadow.
            canvas.DrawWrappedTextRect(rect, text, textPaint);
        }

        public static void DrawWrappedTextRect(
            this SKCanvas canvas,
            SKRect rect,
            string text,
            SKPaint textPaint,
            bool clipped = true,
            bool alignCenter = false,
            bool outline = false)
        {
            // alignCenter centres each line in the rect; outline draws it with a white stroke.
            void DrawLine(string line, float x, float y)
            {
                // Centering measures the line without trailing spaces left by word removal, e.g.
                // rect width 100 and line width 60 shifts x by 20.
                if (alignCenter) x += (rect.Width - textPaint.MeasureText(line.TrimEnd())) / 2;
                // The outline mode always uses a 2-pixel white stroke.
                if (outline) canvas.DrawTextStroked(line, x, y, textPaint, 2, SKColors.White);
                else canvas.DrawText(line, x, y, textPaint);
            }

            if (!string.IsNullOrWhiteSpace(text))
            {
                try
                {
                    // Save pairs with the Restore in finally, which undoes the clip even on the
                    // early returns below.
                    canvas.Save();
                    if (clipped)
                    {
                        canvas.ClipRect(rect);
                    }

                    float xOffset = rect.Location.X;
                    // y is a text baseline, so the first line sits one TextSize below the rect top
                    // and each later line one TextSize lower.
                    float yOffset = rect.Location.Y + textPaint.TextSize;
                    // Text narrower than the rect is drawn as a single line.
                    if(textPaint.MeasureText(text) < rect.Width)
                    {
                        DrawLine(text, xOffset, yOffset);
                        return;
                    }

                    while (!string.IsNullOrWhiteSpace(text) && yOffset <= rect.Bottom)
                    {
                        // When another line would not fit below this one, the rest of the text is
                        // drawn unwrapped as the last line and is cut at the rect edge when
                        // clipped.
                        if(yOffset + textPaint.TextSize > rect.Bottom)
                        {
                            DrawLine(text, xOffset, yOffset);
                            return;
                        }
                        string rectLine = text;
                        // Words are dropped from the end until the line fits; a single word wider
                        // than the rect reduces the line to empty.
                        while (!string.IsNullOrWhiteSpace(rectLine) && textPaint.MeasureText(rectLine) > rect.Width)
                        {
                            rectLine = RemoveWordAtEnd(rectLine);
                        }

                        DrawLine(rectLine, xOffset, yOffset);
                        // An empty line leaves the text unchanged while y advances, until the
                        // last-line branch draws it.
                        text = text.Substring(rectLine.Length);
                        yOffset += textPaint.TextSize;
                    }
                }
                finally
                {
                    canvas.Restore();
                }
            }
        }
        /// <summary>
        /// Mirrors the wrapping loop of DrawWrappedTextRect, so both must change together for
        /// counts to match drawn lines.
        /// </summary>
        public static int CountTextLinesInRect(
          this SKPaint textPaint,
          SKRect rect,
          string text)
        {
            int lineCount = 0;
            if (!string.IsNullOrWhiteSpace(text))
            {
                float yOffset = rect.Location.Y + textPaint.TextSize;
                if (textPaint.MeasureText(text) < rect.Width)
                {
                    lineCount++;
                    return lineCount;
                }

                while (!string.IsNullOrWhiteSpace(text) && yOffset <= rect.Bottom)
                {
                    if (yOffset + textPaint.TextSize > rect.Bottom)
                    {
                        lineCount++;
                        return lineCount;
                    }
                    string rectLine = text;
                    while (!string.IsNullOrWhiteSpace(rectLine) && textPaint.MeasureText(rectLine) > rect.Width)
                    {
                        rectLine = RemoveWordAtEnd(rectLine);
                    }

                    lineCount++;
                    text = text.Substring(rectLine.Length);
                    yOffset += textPaint.TextSize;
                }
            }
            // The result is never below 1, so empty or whitespace text counts as one line.
            return Math.Max(lineCount, 1);
        }

        private static string RemoveWordAtEnd(string line)
        {
            // Splitting on spaces, punctuation followed by a space, and hyphens finds the last
            // word, e.g. "Hello, big world" becomes "Hello, big " with the trailing separator
            // kept.
            var words = line.Split(new string[] { " ", ". ", ", ", "! ", "? ", "-" }, StringSplitOptions.RemoveEmptyEntries);
            int lastIndex = words.Length - 1;
            if(lastIndex < 0)
            {
                // A line with no words shrinks to an empty string, which ends the caller's
                // trimming loop.
                return "";
            }
            string lastWord = words[lastIndex];
            int index = line.LastIndexOf(lastWord, StringComparison.Ordinal);
            // LastIndexOf finds the last occurrence, which is the final word, so earlier repeats
            // of the same word stay in the line.
            return line.Substring(0, index);
        }

        /// <summary>
        /// Formats a typeface as family, weight and slant in square brackets.
        /// </summary>
        static string ToString(this SKTypeface typeface) => $"[{typeface.FamilyName}, {typeface.FontWeight}, {typeface.FontSlant}]";
    }
}
