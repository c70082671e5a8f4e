/*
 * Tests the drawing parts without a phone. Each theme's composer paints a poster from a flat grey
 * 1024x768 photo, and raw pixel bytes are compared to show that each text and the watermark change
 * the result. Other tests cover Theme's index wrapping and exact matching, and the canvas text
 * extensions, checked by counting ink rows and margins in drawn bitmaps. The rest cover
 * ResourceCache eviction and file name cleaning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using Xunit;

namespace DalsaRio.Tests
{
    public class PosterTests
    {
        /// <summary>
        /// The themes are looked up again by composer type name with Single. MarkusLanz must
        /// therefore not already be in the page's list, and no two themes may share a composer
        /// type.
        /// </summary>
        static readonly Theme[] AllThemes = DalsaRioPage.Themes.Append(Theme.MarkusLanz).ToArray();
        public static IEnumerable<object[]> ThemeNames => AllThemes.Select(t => new object[] { t.Composer.GetType().Name });

        static byte[] Paint(ThemeComposer composer, InputData input, bool watermark = false)
        {
            // A single grey with zero offset and scale 1 means any difference between two posters
            // comes from the inputs, not the photo.
            using var photo = new SKBitmap(1024, 768);
            photo.Erase(new SKColor(0x70, 0x80, 0x90));
            using var image = composer.PaintImage(new PersonData(photo, new SKPoint(0, 0), 1), input, watermark);
            using var bitmap = SKBitmap.FromImage(image);
            return bitmap.Bytes;
        }

        [Theory]
        [MemberData(nameof(ThemeNames))]
        public void PosterShowsEveryTextAndTheWatermarkOnlyWhenAsked(string composerName)
        {
            var composer = AllThemes.Single(t => t.Composer.GetType().Name == composerName).Composer;
            InputData With(string name = "Anna", string saying = "Ein Spruch, der auf das Plakat muss",
                string logo1 = "Eins") => new InputData(name, "23", saying, logo1, "Zwei", "Drei", "Vier");

            // Each variant changes one input. Equal bytes would mean that input is not drawn.
            var poster = Paint(composer, With());
            Assert.NotEqual(poster, Paint(composer, With(name: "")));
            Assert.NotEqual(poster, Paint(composer, With(saying: "")));
            Assert.NotEqual(poster, Paint(composer, With(logo1: "")));
            Assert.NotEqual(poster, Paint(composer, With(), watermark: true));
        }

        [Fact]
        public void ThemeKeepsEmptyPartsAndWrapsIndexes()
        {
            // Logos are split on "|", and sayings are split into name, age and saying. Empty parts
            // such as the missing age stay as "".
            var theme = new Theme(null, new[] { "Markus|Lanz", "Germany's next|top|moppel|by Cindi" },
                new[] { "Irene & Beate||möchten es langsam angehen lassen", "Beate|31|mag Chips", "LIVE aus dem Haus||" });

            Assert.Equal(("Irene & Beate", "", "möchten es langsam angehen lassen"), (theme.Name, theme.Age, theme.Saying));
            theme.SayingIndex = 2;
            Assert.Equal(("LIVE aus dem Haus", "", ""), (theme.Name, theme.Age, theme.Saying));
            // Index 4 over three sayings wraps to 4 % 3 = 1, the Beate entry.
            theme.SayingIndex = 4;
            Assert.Equal(("Beate", "31", "mag Chips"), (theme.Name, theme.Age, theme.Saying));

            Assert.Equal(new[] { "Markus", "Lanz", null, null }, new[] { theme.Logo1, theme.Logo2, theme.Logo3, theme.Logo4 });
            // Index 3 over two logos wraps to 1, which has all four lines.
            theme.LogoIndex = 3;
            Assert.Equal(new[] { "Germany's next", "top", "moppel", "by Cindi" },
                new[] { theme.Logo1, theme.Logo2, theme.Logo3, theme.Logo4 });
        }

        [Fact]
        public void ThemeMatchesSayingsAndNamesExactly()
        {
            var theme = Theme.SchwiegersohnGebucht;

            Assert.True(theme.HasSaying("möchten es langsam angehen lassen"));
            // Matching is exact: case and a trailing space both make a miss.
            Assert.False(theme.HasSaying("Möchten es langsam angehen lassen"));
            Assert.False(theme.HasSaying("möchten es langsam angehen lassen "));
            Assert.True(theme.HasNameAndAge("Beate", "31"));
            Assert.True(theme.HasNameAndAge("Irene & Beate", ""));
            Assert.False(theme.HasNameAndAge("Beate", "32"));
            // Name and age match only as a pair from the same entry. Beate's age is 31, so an
            // empty age fails.
            Assert.False(theme.HasNameAndAge("Beate", ""));
        }

        static readonly SKPaint TextPaint = new SKPaint { TextSize = 30, IsAntialias = true, Color = SKColors.Black };

        static SKBitmap Draw(SKRect rect, string text, bool alignCenter = false, bool outline = false)
        {
            // The bitmap reaches 10 px past the rect on the right and bottom. Cleared to
            // transparent, any pixel with alpha counts as ink.
            var bitmap = new SKBitmap((int) rect.Right + 10, (int) rect.Bottom + 10);
            using var canvas = new SKCanvas(bitmap);
            canvas.Clear(SKColors.Transparent);
            canvas.DrawWrappedTextRect(rect, text, TextPaint, alignCenter: alignCenter, outline: outline);
            return bitmap;
        }

        static IEnumerable<(int X, int Y, SKColor Color)> Pixels(SKBitmap bitmap) =>
            from y in Enumerable.Range(0, bitmap.Height)
            from x in Enumerable.Range(0, bitmap.Width)
            let color = bitmap.GetPixel(x, y)
            where color.Alpha > 0
            select (x, y, color);

        /// <summary>
        /// Rows with ink, grouped into runs of neighbouring rows; capitals without descenders
        /// leave a gap between lines, so each run is one drawn line.
        /// </summary>
        static int InkLines(SKBitmap bitmap)
        {
            // Worked example: ink rows 12, 13, 14, 40 and 41 form two runs, because only 12 and 40
            // do not follow the row before them. The result is 2.
            var rows = Pixels(bitmap).Select(p => p.Y).Distinct().OrderBy(y => y).ToList();
            return rows.Where((y, i) => i == 0 || rows[i - 1] != y - 1).Count();
        }

        [Theory]
        [InlineData("KURZER TEXT", 1000, false)]
        [InlineData("EIN LANGER TEXT MIT VIELEN WORTEN DER UEBER MEHRERE ZEILEN LAUFEN MUSS", 1000, true)]
        [InlineData("EIN LANGER TEXT MIT VIELEN WORTEN DER UEBER MEHRERE ZEILEN LAUFEN MUSS", 75, true)]
        public void CountTextLinesInRectAgreesWithDrawnLines(string text, float height, bool wraps)
        {
            // The rect is 300 wide. With height 75, the long text still counts more than one line,
            // and the count must equal the lines actually drawn.
            var rect = SKRect.Create(10, 10, 300, height);
            using var bitmap = Draw(rect, text);

            int counted = TextPaint.CountTextLinesInRect(rect, text);
            Assert.Equal(counted, InkLines(bitmap));
            Assert.Equal(wraps, counted > 1);
        }

        [Fact]
        public void DrawWrappedTextRectCentresAndOutlinesOnRequest()
        {
            var rect = SKRect.Create(10, 10, 300, 100);
            using var left = Draw(rect, "MITTE");
            using var centred = Draw(rect, "MITTE", alignCenter: true);
            using var outlined = Draw(rect, "MITTE", outline: true);

            (int Left, int Right) Margins(SKBitmap b) =>
                (Pixels(b).Min(p => p.X) - (int) rect.Left, (int) rect.Right - Pixels(b).Max(p => p.X));
            var (l, r) = Margins(centred);
            // Centred text leaves left and right margins within 3 px of each other.
            Assert.InRange(Math.Abs(l - r), 0, 3);
            (l, r) = Margins(left);
            // Left-aligned text starts within 4 px of the rect's left edge and leaves over 50 px
            // more space on the right.
            Assert.InRange(l, 0, 4);
            Assert.True(r > l + 50);

            bool White(SKColor c) => c.Alpha > 200 && c.Red > 200 && c.Green > 200 && c.Blue > 200;
            // The paint is black, so only the outline can add near-white opaque pixels.
            Assert.Contains(Pixels(outlined), p => White(p.Color));
            Assert.DoesNotContain(Pixels(left), p => White(p.Color));
        }

        [Fact]
        public void ResourceCacheDropsOldestAndKeepsNoMiss()
        {
            // Capacity is 2.
            var cache = new ResourceCache<string>(2);
            cache.Put("a", "A");
            cache.Put("b", "B");
            // A null value is not stored, so a and b both stay.
            cache.Put("miss", null);
            Assert.Equal(("A", "B"), (cache.Get("a"), cache.Get("b")));

            // A real third value pushes out the oldest entry, a.
            cache.Put("miss", "M");
            Assert.Equal("M", cache.Get("miss"));
            Assert.Null(cache.Get("a"));
            Assert.Equal("B", cache.Get("b"));
        }

        [Fact]
        public void RemoveInvalidFileCharactersKeepsLettersAndSpaces()
        {
            // "?!", "." and "/" are dropped. Letters with umlauts and the existing spaces remain,
            // so no doubled space appears.
            Assert.Equal("Wer bin ich Schöne Grüße", "Wer bin ich?! Schöne. Grüße/".RemoveInvalidFileCharacters());
        }
    }
}
