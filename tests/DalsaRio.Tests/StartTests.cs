/*
 * Tests the page from the first start onward: theme zero and its texts, the onboarding, sliding
 * through themes, edited texts and per-theme logos across restarts, the shuffles, the pan and
 * pinch limits, and how many logo entries a theme shows. The tests type phone commands and check
 * entries, page properties, AppSettings, the settings file and the preview's last frame. Start on
 * the same data folder serves as a restart.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DalsaRio.Droid;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xunit;

namespace DalsaRio.Tests
{
    public class StartTests : PhoneTest
    {
        static Theme[] Themes => DalsaRioPage.Themes;

        /// <summary>
        /// Entry texts in a fixed order: name, age, saying, logo 1, logo 2.
        /// </summary>
        string[] Texts => new[] { "NameEntry", "AgeEntry", "SayingEntry", "Logo1Entry", "Logo2Entry" }.Select(Text).ToArray();

        [Fact]
        public void FirstStartShowsThemeZeroAndARestartBringsBackThemeAndTexts()
        {
            Start();
            var theme = Themes[0];
            Assert.Equal(new[] { theme.Name, theme.Age, theme.Saying, theme.Logo1, theme.Logo2 }, Texts);
            Assert.Equal((1024, 768), (Page.PersonBitmap.Width, Page.PersonBitmap.Height));

            // After a restart the theme index and the typed texts come back. Fields not typed take
            // theme 1's values.
            Do("tap NextButton", "type NameEntry Hugo", "type SayingEntry Neuer Spruch");
            Start();
            Assert.Equal(1, Page.ThemeIndex);
            Assert.Equal(new[] { "Hugo", Themes[1].Age, "Neuer Spruch", Themes[1].Logo1, Themes[1].Logo2 }, Texts);

            var shot = Data("shot.png");
            // The shot command writes the poster as a PNG.
            Do("shot " + shot);
            using (var poster = SKBitmap.Decode(shot))
            {
                Assert.Equal((822, 616), (poster.Width, poster.Height));
                // More than two distinct colours shows that a poster was painted, not a blank.
                Assert.True(poster.Pixels.Distinct().Count() > 2);
            }
        }

        [Fact]
        public void OnboardingStepsThroughFiveInstructionsOnceAndAgainFromInfo()
        {
            Start();
            var steps = new[] { "InstructionChooseImage", "InstructionAdjustImage", "InstructionZapping", "InstructionShuffle", "InstructionSaveandShare" };
            var picture = Element<Button>("PictureButton");
            // The first highlight frame sits exactly where the picture button is.
            Assert.Equal(FormsExtensions.AbsolutePosition(picture), FormsExtensions.AbsolutePosition(Element<Frame>("HighlightPicture")));
            foreach (var step in steps)
            {
                Assert.True(Element<AbsoluteLayout>("Onboarding").IsVisible);
                // Exactly one instruction image is visible at each step, in the listed order.
                Assert.Equal(new[] { step }, steps.Where(s => Element<Image>(s).IsVisible));
                Do("tap Onboarding");
            }
            Assert.False(Element<AbsoluteLayout>("Onboarding").IsVisible);

            // Finished onboarding stays finished across a restart. The Info button opens it again
            // at the first step.
            Start();
            Assert.False(Element<AbsoluteLayout>("Onboarding").IsVisible);
            Do("tap InfoButton");
            Assert.True(Element<AbsoluteLayout>("Onboarding").IsVisible);
            Assert.True(Element<Image>("InstructionChooseImage").IsVisible);
        }

        [Fact]
        public void NextAndPreviousSlideThroughTheThemesWrappingAtBothEnds()
        {
            StartPastOnboarding();
            // Previous from theme 0 wraps to the last theme.
            Do("tap PreviousButton");
            var last = Themes[Themes.Length - 1];
            Assert.Equal(Themes.Length - 1, Page.ThemeIndex);
            Assert.Equal(new[] { last.Name, last.Age, last.Saying, last.Logo1, last.Logo2 }, Texts);

            // Last, then 0, then 1.
            Do("tap NextButton", "tap NextButton");
            Assert.Equal(1, Page.ThemeIndex);
            Assert.Equal(new[] { Themes[1].Name, Themes[1].Age, Themes[1].Saying, Themes[1].Logo1, Themes[1].Logo2 }, Texts);

            // The slide has ended: the screen shows the live poster, as a fresh paint does.
            Assert.Equal(0, Page.ThemeShiftX);
            // A fresh paint must give the same bytes as the frame already shown.
            var screen = Screen();
            Phone.Run(() => Element<SKCanvasView>("Preview").InvalidateSurface());
            Assert.Equal(screen, Screen());
        }

        [Fact]
        public void EditedTextsChangeThePosterStayAndLogosAreKeptPerTheme()
        {
            StartPastOnboarding();
            var poster = Screen();
            Do("type SayingEntry Neuer Spruch", "type Logo1Entry Mein Logo");
            // Typing a saying and a logo changes the painted preview.
            Assert.NotEqual(poster, Screen());

            Do("tap NextButton");
            // The saying carries over to the next theme, but logo 1 comes from that theme.
            Assert.Equal("Neuer Spruch", Text("SayingEntry"));
            Assert.Equal(Themes[1].Logo1, Text("Logo1Entry"));
            Do("tap PreviousButton");
            // Going back shows theme 0's own edited logo, also kept in AppSettings and written to
            // the settings file.
            Assert.Equal("Mein Logo", Text("Logo1Entry"));
            Assert.Equal("Mein Logo", AppSettings.Logo1);
            Assert.Contains("\"Logo10\":\"Mein Logo\"", File.ReadAllText(Data("settings")));

            Start();
            Assert.Equal(new[] { "Neuer Spruch", "Mein Logo" }, new[] { Text("SayingEntry"), Text("Logo1Entry") });

            // A stock name and age of the theme typed back count as not edited.
            Do("type NameEntry Hugo");
            // A typed name counts as edited and is carried over on Next.
            Assert.True(Page.HasEditedNameAndAge);
            Do("tap NextButton");
            Assert.Equal("Hugo", Text("NameEntry"));
            // Typing back theme 1's stock name and age clears the edited state, so the next
            // theme's name replaces it.
            Do($"type NameEntry {Themes[1].Name}", $"type AgeEntry {Themes[1].Age}");
            Assert.False(Page.HasEditedNameAndAge);
            Do("tap NextButton");
            Assert.Equal(Themes[2].Name, Text("NameEntry"));
        }

        [Fact]
        public void ShufflesPickAnotherEntryOfTheTheme()
        {
            StartPastOnboarding();
            var theme = Page.CurrentTheme;
            // Indexes are reduced modulo the counts, so they compare entries, not raw counters.
            int Saying() => theme.SayingIndex % theme.Sayings.Length;
            int Logo() => theme.LogoIndex % theme.Logos.Length;

            var (saying, logo) = (Saying(), Logo());
            Do("tap NameAgeSayingShuffle");
            // The full shuffle changes both the saying and the logo, and the entries show the new
            // values.
            Assert.NotEqual((saying, logo), (Saying(), Logo()));
            Assert.NotEqual(saying, Saying());
            Assert.NotEqual(logo, Logo());
            Assert.Equal(new[] { theme.Name, theme.Age, theme.Saying, theme.Logo1, theme.Logo2 }, Texts);

            var (name, logo1) = (Text("NameEntry"), Text("Logo1Entry"));
            (saying, logo) = (Saying(), Logo());
            Do("tap SayingShuffle");
            Assert.NotEqual(saying, Saying());
            // The saying shuffle changes only the saying. Name, logo 1 and logo index stay.
            Assert.Equal((theme.Saying, name, logo1, logo), (Text("SayingEntry"), Text("NameEntry"), Text("Logo1Entry"), Logo()));

            var sayingText = Text("SayingEntry");
            Do("tap LogoShuffle");
            Assert.NotEqual(logo, Logo());
            // The logo shuffle changes only the logo and leaves the saying text.
            Assert.Equal((theme.Logo1, sayingText), (Text("Logo1Entry"), Text("SayingEntry")));

            var repeats = new List<bool>();
            Phone.Run(() =>
            {
                // Fifty clicks in a row, sent straight to the button, must never pick the same
                // saying twice in a row.
                for (int i = 0; i < 50; i++)
                {
                    var before = Saying();
                    Element<Button>("SayingShuffle").SendClicked();
                    repeats.Add(before == Saying());
                }
            });
            Assert.DoesNotContain(true, repeats);

            // A theme with one saying keeps it.
            Do("tap PreviousButton", "tap NameAgeSayingShuffle");
            Assert.Equal(Page.CurrentTheme.Saying, Text("SayingEntry"));
        }

        [Fact]
        public void PanAndPinchMoveAndZoomThePhotoWithinItsRange()
        {
            StartPastOnboarding();
            float min = Page.MinPersonScale;
            // Pinch 2 doubles the smallest scale. A pan of (20,10) becomes an offset of (40,20),
            // twice the moved distance, the same factor as the preview's density of 2.
            Do("pinch Preview 2", "pan Preview 20 10");
            Assert.Equal(2 * min, Page.PersonScale, 4);
            Assert.Equal(new SKPoint(40, 20), Page.PersonOffset);
            // Scale and offset are written to AppSettings as they change.
            Assert.Equal((Page.PersonScale, 40f, 20f), (AppSettings.PersonScale, AppSettings.PersonOffsetX, AppSettings.PersonOffsetY));

            // The scale is held between MaxPersonScale and MinPersonScale whatever the pinch
            // factor.
            Do("pinch Preview 100");
            Assert.Equal(Page.MaxPersonScale, Page.PersonScale);
            Do("pinch Preview 0.001");
            Assert.Equal(min, Page.PersonScale);
            // At the smallest scale the photo just covers the canvas: it cannot move off an edge,
            // but for the extra room below it.
            Do("pan Preview 1000 1000");
            Assert.Equal(new SKPoint(0, 0), Page.PersonOffset);
            Do("pan Preview -1000 -1000");
            Assert.Equal(0, Page.PersonOffset.X);
            // The allowed room below is a tenth of the photo's scaled height: 0.1 * 768 * min
            // upward.
            Assert.Equal(-0.1f * 768 * min, Page.PersonOffset.Y, 3);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(3)]
        [InlineData(4)]
        public void LogoEntriesFollowTheLinesOfTheTheme(int lines)
        {
            Start();
            // The search finds the first theme with exactly that many logo lines: only Logo2 null
            // for 1, Logo3 set and Logo4 null for 3, Logo4 set for 4.
            int index = System.Array.FindIndex(Themes, theme => theme.Logo1 != null && (lines == 4 ? theme.Logo4 != null : lines == 3 ? theme.Logo3 != null && theme.Logo4 == null : theme.Logo2 == null));
            // FindIndex gives -1 when no theme matches, so this also proves one was found.
            Assert.True(index > 0);
            // Setting the stored theme index and restarting opens the page on that theme.
            AppSettings.ThemeIndex = index;
            Start();
            var entries = new[] { "Logo1Entry", "Logo2Entry", "Logo3Entry", "Logo4Entry" }.Select(Element<Entry>).ToArray();
            // Only the first `lines` logo entries are visible.
            Assert.Equal(Enumerable.Range(0, 4).Select(i => i < lines), entries.Select(entry => entry.IsVisible));
            // Worked example for 3 lines: logo 1 spans one column because a second line exists,
            // and logo 3 spans two because there is no fourth.
            Assert.Equal(lines >= 2 ? 1 : 2, Grid.GetColumnSpan(entries[0]));
            Assert.Equal(lines == 4 ? 1 : 2, Grid.GetColumnSpan(entries[2]));
        }
    }
}
