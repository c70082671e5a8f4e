/*
 * Runs the single editing page of a picture maker. It holds the texts (name, age, saying, four
 * logo lines) and a person photo with its pan and zoom, steps through a fixed ring of themes, and
 * renders everything with SkiaSharp through the current theme's composer. Each property setter
 * passes a list of dependent names to the two-argument OnPropertyChanged handler near the end,
 * which repaints the preview, recomputes the edited flags and writes most values to AppSettings. A
 * theme switch paints the old and new overlays, then a 33 ms timer slides ThemeShiftX back to zero
 * while the paint handler draws between the two. Photos come from the camera, the gallery, the
 * clipboard, the last picked file or an embedded dummy, and EnsurePersonOffsetAndScaleRange keeps
 * them covering the canvas after each gesture. Share and save raise a counter that decides when an
 * ad is shown first, and a five-step onboarding overlay places hint images next to the real
 * buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Timers;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using DalsaRio.Droid;
using Xamarin.Forms;
using File = System.IO.File;
using Timer = System.Timers.Timer;
using Stream = System.IO.Stream;
using System.IO;
using static Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace DalsaRio
{
    public partial class DalsaRioPage : ContentPage, INotifyPropertyChanged
    {
        #region InputData
        /// <summary>
        /// Backing fields for the editable texts. The setters below compare ordinally and return
        /// early on an equal value, so setting the same text again causes no repaint and no
        /// settings write.
        /// </summary>
        string name;
        string age;
        /// <summary>
        /// True when the name/age pair is not one the current theme offers, as the handler computes
        /// it; while false, switching themes replaces the name and age with the new theme's
        /// defaults.
        /// </summary>
        bool hasEditedNameAndAge;
        string saying;
        bool hasEditedSaying;
        string logo1;
        string logo2;
        string logo3;
        string logo4;

        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal)) return;
                name = value;
                // These two-argument calls resolve to this class's own OnPropertyChanged(object,
                // PropertyChangedEventArgs) handler, not to the base page method that takes a
                // string, so each name goes straight into the handler's checks. Here only
                // VisualUpdateData (repaint) and Name (edited flag and persistence) have a branch
                // there.
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(InputData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Picture)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureFileName)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(VisualUpdateData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Name)));
            }
        }

        public string Age
        {
            get => age;
            set
            {
                if (string.Equals(age, value, StringComparison.Ordinal)) return;
                age = value;
                // Same pattern as Name: the VisualUpdateData name repaints the preview and the Age
                // name recomputes HasEditedNameAndAge and stores the age.
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(InputData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Picture)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureFileName)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(VisualUpdateData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Age)));
            }
        }

        public bool HasEditedNameAndAge
        {
            get => hasEditedNameAndAge;
            set
            {
                // Only a real change reaches the handler, which then copies the flag into
                // AppSettings.HasEditedNameAndAge.
                if (hasEditedNameAndAge == value) return;
                hasEditedNameAndAge = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(HasEditedNameAndAge)));
            }
        }

        public string Saying
        {
            get => saying;
            set
            {
                if (string.Equals(saying, value, StringComparison.Ordinal)) return;
                saying = value;
                // Changing the saying repaints and, through the Saying branch of the handler,
                // recomputes HasEditedSaying against the current theme's sayings before storing
                // it.
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(InputData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Picture)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureFileName)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(VisualUpdateData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Saying)));
            }
        }

        public bool HasEditedSaying
        {
            get => hasEditedSaying;
            set
            {
                if (hasEditedSaying == value) return;
                hasEditedSaying = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(HasEditedSaying)));
            }
        }

        public string Logo1
        {
            get => logo1;
            set
            {
                // Logo values can be null, since LoadFields copies a theme logo that may be
                // missing; ordinal Equals treats two nulls as equal, so null to null is a no-op.
                if (string.Equals(logo1, value, StringComparison.Ordinal)) return;
                logo1 = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(InputData))); OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Picture)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureFileName)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(VisualUpdateData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Logo1)));
            }
        }

        public string Logo2
        {
            get => logo2;
            set
            {
                if (string.Equals(logo2, value, StringComparison.Ordinal)) return;
                logo2 = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(InputData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Picture)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureFileName)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(VisualUpdateData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Logo2)));
            }
        }

        public string Logo3
        {
            get => logo3;
            set
            {
                if (string.Equals(logo3, value, StringComparison.Ordinal)) return;
                logo3 = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(InputData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Picture)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureFileName)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(VisualUpdateData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Logo3)));
            }
        }

        public string Logo4
        {
            get => logo4;
            set
            {
                if (string.Equals(logo4, value, StringComparison.Ordinal)) return;
                logo4 = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(InputData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Picture)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureFileName)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(VisualUpdateData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Logo4)));
            }
        }

        /// <summary>
        /// Built fresh on every read, so Picture, PictureFileName, VisualUpdateData and the
        /// overlays each take a snapshot of the texts at the moment they are used.
        /// </summary>
        InputData InputData => new InputData(Name, Age, Saying, Logo1, Logo2, Logo3, Logo4);
        #endregion // InputData

        #region Theme
        /// <summary>
        /// Nineteen themes; their order defines what Previous and Next step to and what the index
        /// stored in AppSettings.ThemeIndex selects, so reordering or inserting entries changes
        /// which theme a saved index opens.
        /// </summary>
        public static Theme[] Themes = new Theme[] {
            Theme.SchwiegersohnGebucht,
            Theme.MittenImDreck,
            Theme.GoodbyeGermany,
            Theme.MietenKaufenHausen,
            Theme.BauerBuchtFrau,
            Theme.WeiberTausch,
            Theme.Frankfurt,
            Theme.FamilienImHartzblock,
            Theme.DSDS,
            Theme.Topmodel,
            Theme.DieGeissboeck,
            Theme.TraumweibGesucht,
            Theme.PromiBigSister,
            Theme.FamilyDrama,
            Theme.TrashIsland,
            Theme.SuperSpacken,
            Theme.Dschungelcamper,
            Theme.Dinner,
            Theme.StopHashtag,
        };

        /// <summary>
        /// Horizontal slide offset used while a theme change is animated; zero when the page is at
        /// rest.
        /// </summary>
        int themeIndex;
        float themeShiftX;

        /// <summary>
        /// The modulo maps an index past the end back into the array, e.g. a stored 25 becomes 25 %
        /// 19 = 6; negative steps are wrapped by SwitchTheme instead.
        /// </summary>
        public Theme CurrentTheme => Themes[ThemeIndex % Themes.Length];

        public ThemeComposer CurrentThemeComposer => CurrentTheme.Composer;

        public int ThemeIndex
        {
            get => themeIndex; set
            {
                // A real change repaints through VisualUpdateData and is persisted by the
                // ThemeIndex branch of the handler.
                if (themeIndex == value) return;
                themeIndex = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(CurrentTheme)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(CurrentThemeComposer)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Picture)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(VisualUpdateData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(ThemeIndex)));
            }
        }

        public float ThemeShiftX
        {
            get => themeShiftX;
            // Only Animate and AnimationStep change this; every change repaints through
            // VisualUpdateData and nothing is persisted.
            private set
            {
                if (themeShiftX == value) return;
                themeShiftX = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(VisualUpdateData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(ThemeShiftX)));
            }
        }

        /// <summary>
        /// ThemeIndex is set first so the fallbacks come from the saved theme: a null setting means
        /// "use the theme's value". Because each setter runs the handler directly, these
        /// assignments also write back to AppSettings and recompute the edited flags; the explicit
        /// HasEdited assignments after Name, Age and Saying replace those recomputed flags with the
        /// saved ones.
        /// </summary>
        void LoadFields()
        {
            ThemeIndex = AppSettings.ThemeIndex;
            Name = AppSettings.Name ?? CurrentTheme.Name;
            Age = AppSettings.Age ?? CurrentTheme.Age;
            HasEditedNameAndAge = AppSettings.HasEditedNameAndAge;
            Saying = AppSettings.Saying ?? CurrentTheme.Saying;
            HasEditedSaying = AppSettings.HasEditedSaying;
            Logo1 = AppSettings.Logo1 ?? CurrentTheme.Logo1;
            Logo2 = AppSettings.Logo2 ?? CurrentTheme.Logo2;
            Logo3 = AppSettings.Logo3 ?? CurrentTheme.Logo3;
            Logo4 = AppSettings.Logo4 ?? CurrentTheme.Logo4;
            // With a zero step SwitchTheme only sets logo entry visibility and column spans for
            // the loaded theme; no overlay is painted, no entry text is reset and no animation
            // starts.
            SwitchTheme(0);
            LoadLastPickedPicture();
            Console.WriteLine("fields loaded");
        }

        /// <summary>
        /// The increment is -1, 0 or +1 from the callers here. A non-zero step paints the outgoing
        /// overlay, moves and wraps the index, refills the entries, adapts the logo layout, paints
        /// the incoming overlay and starts the slide; a zero step only does the layout part.
        /// </summary>
        void SwitchTheme(int increment)
        {
            Console.WriteLine($"SwitchTheme {increment}");
			// Painted before ThemeIndex moves, so this overlay shows the outgoing theme with the
			// current texts; the paint handler needs it together with currentOverlay for the
			// slide.
			if (increment != 0) lastOverlay = CurrentThemeComposer.PaintOverlay(InputData);
			ThemeIndex += increment;
            // Wraps around the ring of 19: stepping back from 0 gives -1 and becomes 18, stepping
            // forward from 18 gives 19 and becomes 0.
            if (ThemeIndex < 0) ThemeIndex = Themes.Length - 1;
            if (ThemeIndex > Themes.Length - 1) ThemeIndex = 0;
            if (increment != 0)
            {
                // A saved logo wins over the new theme's logo, and an empty string stands in when
                // both are null so the entry never receives null.
                Logo1Entry.Text = AppSettings.Logo1 ?? CurrentTheme.Logo1 ?? "";
                Logo2Entry.Text = AppSettings.Logo2 ?? CurrentTheme.Logo2 ?? "";
                Logo3Entry.Text = AppSettings.Logo3 ?? CurrentTheme.Logo3 ?? "";
                Logo4Entry.Text = AppSettings.Logo4 ?? CurrentTheme.Logo4 ?? "";
                // Name and age are replaced only while the user has not typed their own; an edited
                // pair survives theme changes.
                if (!HasEditedNameAndAge)
                {
                    NameEntry.Text = CurrentTheme.Name;
                    AgeEntry.Text = CurrentTheme.Age;
                    // reset hasEditedNameAndAge to false in case it's true because Entrys were populated at loadclock
                    HasEditedNameAndAge = false;
                }
                if (!HasEditedSaying)
                {
                    SayingEntry.Text = CurrentTheme.Saying;
                    HasEditedSaying = false;
                }
            }
            // Visibility follows the theme's own logos, not the entry text, so a theme with fewer
            // logo lines hides the extra entries even if saved text is in them.
            bool hasLogo1 = !string.IsNullOrEmpty(CurrentTheme.Logo1);
            bool hasLogo2 = !string.IsNullOrEmpty(CurrentTheme.Logo2);
            bool hasLogo3 = !string.IsNullOrEmpty(CurrentTheme.Logo3);
            bool hasLogo4 = !string.IsNullOrEmpty(CurrentTheme.Logo4);

			// handle some cases where the width of the grid columns needs to be adjusted
			// when one or more logos are not set
			Grid.SetColumnSpan(Logo1Entry, hasLogo2 ? 1 : 2);
            Grid.SetColumnSpan(Logo3Entry, hasLogo4 ? 1 : 2);
            Logo1Entry.IsVisible = hasLogo1;
            Logo2Entry.IsVisible = hasLogo2;
            Logo3Entry.IsVisible = hasLogo3;
            Logo4Entry.IsVisible = hasLogo4;

			if (increment != 0)
			{
				// Painted after the index and entries are updated, so it shows the incoming theme;
				// Animate then starts the slide from the full canvas width.
				currentOverlay = CurrentThemeComposer.PaintOverlay(InputData);
				Animate(increment);
			}
		}

        /// <summary>
        /// Picks a random index in 0..max-1 that differs from the current one when max is at least
        /// 2: a hit on the current index moves one up and wraps, e.g. index 3, max 4, random 3
        /// gives 4 % 4 = 0.
        /// </summary>
        int Shuffle(int index, int max)
        {
            var newIndex = new Random().Next(0, max);
            if (newIndex == index) newIndex = index + 1;
            return newIndex % max;
        }

        /// <summary>
        /// A single SayingIndex drives saying, name and age, which are all read after it changes;
        /// the logos are shuffled too, which also logs the logo-shuffle event.
        /// </summary>
        void OnNameAgeSayingShuffle(object sender, EventArgs args)
        {
            Analytics.TrackEvent(AnalyticEvents.NameAgeSayingShuffleTapped);
            CurrentTheme.SayingIndex = Shuffle(CurrentTheme.SayingIndex, CurrentTheme.Sayings.Length);
            SayingEntry.Text = CurrentTheme.Saying;
            NameEntry.Text = CurrentTheme.Name;
            AgeEntry.Text = CurrentTheme.Age;
            OnLogoShuffle(sender, args);
        }
        void OnSayingShuffle(object sender, EventArgs args)
        {
            Analytics.TrackEvent(AnalyticEvents.SayingShuffleTapped);
            CurrentTheme.SayingIndex = Shuffle(CurrentTheme.SayingIndex, CurrentTheme.Sayings.Length);
            SayingEntry.Text = CurrentTheme.Saying;
        }

        /// <summary>
        /// Logo entries are filled straight from the theme, ignoring saved logos, unlike
        /// SwitchTheme which prefers AppSettings values.
        /// </summary>
        void OnLogoShuffle(object sender, EventArgs args)
        {
            Analytics.TrackEvent(AnalyticEvents.LogoShuffleTapped);
            CurrentTheme.LogoIndex = Shuffle(CurrentTheme.LogoIndex, CurrentTheme.Logos.Length);
            Logo1Entry.Text = CurrentTheme.Logo1 ?? "";
            Logo2Entry.Text = CurrentTheme.Logo2 ?? "";
            Logo3Entry.Text = CurrentTheme.Logo3 ?? "";
            Logo4Entry.Text = CurrentTheme.Logo4 ?? "";
        }

        void OnPreviousTapped(object sender, EventArgs args)
        {
            Analytics.TrackEvent(AnalyticEvents.PreviousButtonTapped);
            SwitchTheme(-1);
        }

        void OnNextTapped(object sender, EventArgs args)
        {
            Analytics.TrackEvent(AnalyticEvents.NextButtonTapped);
            SwitchTheme(+1);
        }


        /// <summary>
        /// The share count is raised before ShouldShowAd is checked, so every second share shows an
        /// ad first. PictureData renders and encodes the image at this moment; any failure is
        /// logged and the share is dropped.
        /// </summary>
        async void OnShare(object sender, EventArgs args)
        {
            Analytics.TrackEvent(AnalyticEvents.ShareButtonTapped, ThemeComposerAnalyticsData());
            try
            {
                AppSettings.ShareCount++;
                if (ShouldShowAd) await ShowAdAsync();
                await CrossPictureShare.Current.SharePictureAsync(PictureFileName, PictureData, ShareButton);
            }
            catch (Exception e)
            {
                Analytics.LogException("couldn't share", e);
            }
        }

        /// <summary>
        /// Passes the composed SKImage rather than PNG bytes, together with a fixed hashtag and the
        /// composer name; there is no catch around this path.
        /// </summary>
        async void OnFacebookShare(object sender, EventArgs args)
        {
			Analytics.TrackEvent(AnalyticEvents.FacebookShareButtonTapped, ThemeComposerAnalyticsData());
			AppSettings.ShareCount++;
			if (ShouldShowAd) await ShowAdAsync();
			CrossFacebook.Current.ShareImage(Picture, "#dalsariomaker", ThemeComposerAnalyticsData());
		}

        /// <summary>
        /// Save and share buttons are hidden and the activity indicator shown for the whole
        /// ad-plus-store sequence; the finally block restores them whether storing succeeded or
        /// failed.
        /// </summary>
        async void OnSave(object sender, EventArgs args)
        {
            Analytics.TrackEvent(AnalyticEvents.SaveButtonTapped, ThemeComposerAnalyticsData());
            try
            {
                AppSettings.ShareCount++;
                SaveButton.IsVisible = false;
                ShareButton.IsVisible = false;
                ShareActivity.IsVisible = true;
                if (ShouldShowAd) await ShowAdAsync();
                await CrossPictureShare.Current.StorePictureAsync(PictureFileName, PictureData);
            }
            catch (Exception e)
            {
                Analytics.LogException("couldn't save picture", e);
            }
            finally
            {
                ShareActivity.IsVisible = false;
                SaveButton.IsVisible = true;
                ShareButton.IsVisible = true;
            }
        }

        /// <summary>
        /// Reports the runtime type name of the current theme's composer, so analytics can tell
        /// which composer produced a shared or saved picture.
        /// </summary>
        Dictionary<string,string> ThemeComposerAnalyticsData()
        {
            var data = new Dictionary<string, string>();
            data.Add("ThemeComposer", CurrentTheme.Composer.GetType().Name);
            return data;
        }

        #endregion // Theme

        #region PersonData

        /// <summary>
        /// Null until a picture or the dummy is loaded; PersonWidth and PersonHeight fall back to
        /// the canvas size while it is null.
        /// </summary>
        SKBitmap personBitmap;

        bool IsOnAndroid => Device.RuntimePlatform == Device.Android;

        /// <summary>
        /// Longest side requested from the picker, e.g. a canvas width of 1000 gives 1500 on
        /// Android and 2000 elsewhere.
        /// </summary>
        int MaxPickedImageSize => (int)(ThemeComposer.CanvasWidth * (IsOnAndroid ? 1.5f : 2.0f));

        public SKBitmap PersonBitmap
        {
            get => personBitmap;
            set
            {
                // Setting the same instance again is a no-op; a different bitmap or null repaints
                // and marks all geometry-derived names as changed.
                if (Equals(personBitmap, value)) return;
                personBitmap = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonWidth)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(MinPersonScale)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(MaxPersonScale)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonLeft)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonRight)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonHeight)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonTop)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonBottom)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonBottomExtraSpace)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Picture)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureFileName)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(VisualUpdateData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonBitmap)));
            }
        }

        /// <summary>
        /// With no bitmap the person takes the canvas size, which makes MinPersonScale exactly 1.
        /// </summary>
        public float PersonWidth => PersonBitmap?.Width ?? ThemeComposer.CanvasWidth;

        public float PersonHeight => PersonBitmap?.Height ?? ThemeComposer.CanvasHeight;

        /// <summary>
        /// Centre of the photo relative to the canvas centre, in canvas units;
        /// EnsurePersonOffsetAndScaleRange uses bounds of ±half the canvas around zero.
        /// </summary>
        SKPoint personOffset = new SKPoint(0, 0);
        public SKPoint PersonOffset
        {
            get => personOffset;
            set
            {
                if (personOffset == value) return;
                personOffset = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Picture)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureFileName)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(VisualUpdateData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonLeft)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonRight)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonTop)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonBottom)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonOffset)));
            }
        }

        float personScale = 1;
        public float PersonScale
        {
            get => personScale;
            set
            {
                // A real change repaints and is persisted by the PersonScale branch of the
                // handler; pinch gestures and range clamping set it repeatedly.
                if (personScale == value) return;
                personScale = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Picture)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PictureFileName)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(VisualUpdateData)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonLeft)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonRight)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonTop)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonBottom)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonBottomExtraSpace)));
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(PersonScale)));
            }
        }

        /// <summary>
        /// Smallest scale at which the photo still covers the whole canvas: the larger of the two
        /// ratios, e.g. a photo twice the canvas width and of equal height gives max(0.5, 1) = 1.
        /// </summary>
        public float MinPersonScale => Math.Max(ThemeComposer.CanvasWidth / PersonWidth, ThemeComposer.CanvasHeight / PersonHeight);
        /// <summary>
        /// Allows zooming in up to five times the covering scale; EnsurePersonOffsetAndScaleRange
        /// clamps to this range.
        /// </summary>
        public float MaxPersonScale => 5 * MinPersonScale;

        public PersonData PersonData => new PersonData(personBitmap, PersonOffset, PersonScale);

        /// <summary>
        /// Edges of the scaled photo in canvas coordinates, e.g. offset X 0, width 800 and scale
        /// 1.5 give left -600 and right 600.
        /// </summary>
        public float PersonLeft => PersonOffset.X - PersonWidth * PersonScale / 2;
        public float PersonRight => PersonOffset.X + PersonWidth * PersonScale / 2;

        public float PersonTop => PersonOffset.Y - PersonHeight * PersonScale / 2;
        /// <summary>
        /// The bottom edge counts extra space below the photo, so clamping lets the photo's real
        /// bottom rise above the canvas bottom by that amount.
        /// </summary>
        public float PersonBottom => PersonOffset.Y + PersonHeight * PersonScale / 2 + PersonBottomExtraSpace;
        /// <summary>
        /// Ten percent of the scaled height, e.g. a photo drawn 1000 high may leave a 100-unit gap
        /// at the bottom of the canvas.
        /// </summary>
        public float PersonBottomExtraSpace => PersonHeight * PersonScale * 0.1f;
        #endregion // PersonData

        #region Export
        /// <summary>
        /// Composes a new full image from the current photo and texts on each read; the caller owns
        /// and disposes it, as PictureData does.
        /// </summary>
        SKImage Picture => CurrentThemeComposer.PaintImage(PersonData, InputData, true);

        /// <summary>
        /// Renders, encodes as PNG and copies the bytes into an array before the image and encoded
        /// data are disposed.
        /// </summary>
        byte[] PictureData
        {
            get
            {
                using (var picture = Picture)
                using (var data = picture.Encode(SKEncodedImageFormat.Png, 100))
                {
                    return data.ToArray();
                }
            }
        }
        string PictureFileName
        {
            get
            {
                // The hash mixes text and photo data so different pictures with the same texts get
                // different names. "X6" pads to at least six hex digits and Substring keeps the
                // first six, e.g. 0x1A2B3C4D gives "1A2B3C".
                var hash = InputData.GetHashCode() ^ PersonData.GetHashCode();
                var namePart = Name.RemoveInvalidFileCharacters();
                var agePart = Age.RemoveInvalidFileCharacters();
                // All four logo lines joined without spaces; null logos add nothing to the
                // concatenation. Empty or whitespace-only falls back to a fixed app name.
                var logos = (Logo1 + Logo2 + Logo3 + Logo4).RemoveInvalidFileCharacters().Replace(" ", "");
                if (string.IsNullOrWhiteSpace(logos)) logos = "DalsaRioMaker";
                if (logos.Length > 24) logos = logos.Substring(0, 24);
                if (namePart.Length > 16) namePart = namePart.Substring(0, 16);
                if (agePart.Length > 4) agePart = agePart.Substring(0, 4);
                // Example: logos "ab cd", name "Max", age "42" and hash 0x1A2B3C4D give
                // "abcd_Max(42)_1A2B3C", truncated parts included.
                return (logos + "_" + namePart + "(" + agePart + ")_" + hash.ToString("X6").Substring(0, 6)).RemoveInvalidFileCharacters();
            }
        }

        /// <summary>
        /// A visible preview spinner means a pick is already running, so a second tap returns at
        /// once. The old bitmap and caches are dropped before the camera opens; on any failure the
        /// last picked file is reloaded, and the finally block restores the buttons and forces a
        /// collection.
        /// </summary>
        async void OnTakePictureAsync(object sender, EventArgs args)
        {
            Analytics.TrackEvent(AnalyticEvents.CameraButtonTapped);
            if (PreviewActivity.IsVisible) return;
            try
            {
                PreviewActivity.IsVisible = true;
                CameraButton.IsVisible = false;
                PictureButton.IsVisible = false;
                PersonBitmap = null;
                ClearCaches();
                LoadPickedPicture(await CrossPicturePicker.Current.TakePictureAsync(MaxPickedImageSize));
            }
            catch (Exception e)
            {
                Analytics.LogException("couldn't take picture", e);
                LoadLastPickedPicture();
            }
            finally
            {
                PreviewActivity.IsVisible = false;
                CameraButton.IsVisible = true;
                PictureButton.IsVisible = true;
                GC.Collect();
            }
        }

        /// <summary>
        /// Same flow as taking a picture, but from the gallery; the picker returns a stream that
        /// LoadPickedPicture decodes, resets to covering scale and disposes.
        /// </summary>
        async void OnPickPictureAsync(object sender, EventArgs args)
        {
            Analytics.TrackEvent(AnalyticEvents.PictureButtonTapped);
            if (PreviewActivity.IsVisible) return;
            try
            {
                PreviewActivity.IsVisible = true;
                CameraButton.IsVisible = false;
                PictureButton.IsVisible = false;
                PersonBitmap = null;
                ClearCaches();
                LoadPickedPicture(await CrossPicturePicker.Current.PickPictureAsync(MaxPickedImageSize));
            }
            catch (Exception e)
            {
                Analytics.LogException("couldn't pick picture", e);
                LoadLastPickedPicture();
            }
            finally
            {
                PreviewActivity.IsVisible = false;
                CameraButton.IsVisible = true;
                PictureButton.IsVisible = true;
                GC.Collect();
            }
        }

        /// <summary>
        /// Restores the photo from the picker's saved file and reapplies the stored scale and
        /// offset instead of resetting them; a missing file, an open failure or a decode failure
        /// all end in the dummy image.
        /// </summary>
        void LoadLastPickedPicture()
        {
            if (File.Exists(CrossPicturePicker.Current.PickedPictureFilePath))
            {
                try
                {
                    Console.WriteLine("load last picked image: " + CrossPicturePicker.Current.PickedPictureFilePath);
                    using (var pickedPictureStream = new FileStream(CrossPicturePicker.Current.PickedPictureFilePath, FileMode.Open))
                    {
                        if (pickedPictureStream != null)
                        {
                            LoadPickedPicture(pickedPictureStream, false);
                            // Applied after LoadPickedPicture because it ran with resetScale
                            // false; the saved values are not clamped here.
                            PersonScale = AppSettings.PersonScale;
                            PersonOffset = new SKPoint(AppSettings.PersonOffsetX, AppSettings.PersonOffsetY);
                        }
                        else LoadDummy();
                    }
                }
                catch
                {
                    Analytics.LogWarning("couldn't load last picked picture");
                    LoadDummy();
                }
            }
            else LoadDummy();
        }

        /// <summary>
        /// Takes ownership of the stream and disposes it. A null stream loads the dummy; if
        /// SKBitmap.Decode cannot read the data it returns null, the PersonBitmap.Width access
        /// below throws, and the catch also loads the dummy.
        /// </summary>
        void LoadPickedPicture(Stream stream, bool resetScale = true)
        {
            try
            {
                if (stream != null)
                {
                    using (stream)
                    {
                        PersonBitmap = SKBitmap.Decode(stream);
                        if (resetScale)
                        {
                            PersonOffset = new SKPoint(0, 0);
                            // A new photo starts centred and just covering the canvas.
                            PersonScale = MinPersonScale;
                        }
                        // Integer division, e.g. a 4000x3000 RGBA bitmap of 48,000,000 bytes
                        // prints 46.
                        Console.WriteLine($"picked {PersonBitmap.Width}x{PersonBitmap.Height} ({PersonBitmap.ByteCount / 1024000} MB)");
                    }
                }
                else LoadDummy();
            }
            catch (Exception e)
            {
                Analytics.LogException("couldn't load picture", e);
                LoadDummy();
            }
        }

        /// <summary>
        /// Clears the photo at once but loads the embedded dummy later on the main thread, so it
        /// appears only after the current handler returns; it is then centred at covering scale.
        /// </summary>
        void LoadDummy()
        {
            PersonBitmap = null;
            ClearCaches();
            Device.BeginInvokeOnMainThread(() =>
            {
                PersonBitmap = ResourceLoader.BitmapFromEmbeddedResource("dummy.jpg");
                PersonOffset = new SKPoint(0, 0);
                PersonScale = MinPersonScale;
            });
        }

        void PastePicture()
        {
            Analytics.LogInfo("paste picture");
            // A null stream from the paste leads to the dummy image through LoadPickedPicture.
            LoadPickedPicture(CrossPicturePicker.Current.PastePicture(MaxPickedImageSize));
        }
        #endregion // Export

        #region
        /// <summary>
        /// Gesture state: scaling is true from pinch start to its end, panning only when a pan
        /// began while no pinch was running, and the two last values are snapshots used to undo a
        /// cancelled gesture.
        /// </summary>
        bool scaling;
        float lastPersonScale;
        bool panning;
        SKPoint lastPersonOffset;
        /// <summary>
        /// Static, so the overlays are shared across page instances; ClearCaches and the end of
        /// each slide set both to null.
        /// </summary>
        static SKImage currentOverlay, lastOverlay;

        /// <summary>
        /// Pinch Scale is applied as a factor on each Running update. A running pinch also turns
        /// panning off so a parallel pan freezes; cancel restores the scale from gesture start.
        /// Every update is clamped afterwards.
        /// </summary>
        void OnCanvasViewPinchUpdated(object sender, PinchGestureUpdatedEventArgs args)
        {
            switch (args.Status)
            {
                case GestureStatus.Started:
                    scaling = true;
                    lastPersonScale = PersonScale;
                    break;
                case GestureStatus.Running:
                    PersonScale *= (float)args.Scale;
                    panning = false;
                    break;
                case GestureStatus.Canceled:
                    PersonScale = lastPersonScale;
                    scaling = false;
                    break;
                case GestureStatus.Completed:
                    scaling = false;
                    break;
            }
            EnsurePersonOffsetAndScaleRange();
        }

        /// <summary>
        /// TotalX/TotalY are cumulative since pan start, so the offset is always recomputed from
        /// the start snapshot with the drag distance doubled. A pan that began during a pinch keeps
        /// the photo at its start offset; every update is clamped afterwards.
        /// </summary>
        void OnCanvasViewPanUpdated(object sender, PanUpdatedEventArgs args)
        {
            switch (args.StatusType)
            {
                case GestureStatus.Started:
                    panning = !scaling;
                    lastPersonOffset = PersonOffset;
                    break;
                case GestureStatus.Running:
                    if (panning)
                        PersonOffset = lastPersonOffset +
                            new SKPoint((float)args.TotalX * 2, (float)args.TotalY * 2);
                    else
                        PersonOffset = lastPersonOffset;
                    break;
                case GestureStatus.Canceled:
                    panning = false;
                    PersonOffset = lastPersonOffset;
                    break;
                case GestureStatus.Completed:
                    panning = false;
                    break;
            }
            EnsurePersonOffsetAndScaleRange();
        }

        /// <summary>
        /// Repaints the tapped canvas, sizes the context menu to the view's bounds and requests it
        /// at the view's centre; the constructor wires its paste callbacks.
        /// </summary>
        void OnCanvasViewTapped(object sender, EventArgs args)
        {
            (sender as SKCanvasView).InvalidateSurface();
            Console.WriteLine($"OnCanvasViewTapped {args}");
            var visualElement = sender as VisualElement;
            Console.WriteLine($"OnCanvasViewTapped {visualElement}");
            ContextMenu.Layout(visualElement.Bounds);
            ContextMenu.IsVisible = true;
            ContextMenu.RequestMenu(sender, new Point(visualElement.X + visualElement.Width / 2, visualElement.Y + visualElement.Height / 2));
        }

        /// <summary>
        /// Clamps the scale to [MinPersonScale, MaxPersonScale] first, which guarantees the photo
        /// is at least canvas-sized, then shifts the offset so no canvas edge is uncovered.
        /// Example: canvas 1000 wide, left edge at -450, shift left by 50.
        /// </summary>
        void EnsurePersonOffsetAndScaleRange()
        {
            PersonScale = Math.Max(PersonScale, MinPersonScale);
            PersonScale = Math.Min(PersonScale, MaxPersonScale);
            var l = -ThemeComposer.CanvasWidth / 2;
            var r = ThemeComposer.CanvasWidth / 2;
            var t = -ThemeComposer.CanvasHeight / 2;
            var b = ThemeComposer.CanvasHeight / 2;
            if (PersonLeft > l) PersonOffset += new SKPoint(l - PersonLeft, 0);
            if (PersonRight < r) PersonOffset += new SKPoint(r - PersonRight, 0);
            if (PersonTop > t) PersonOffset += new SKPoint(0, t - PersonTop);
            if (PersonBottom < b) PersonOffset += new SKPoint(0, b - PersonBottom);
        }
        #endregion

        #region Onboarding
        /// <summary>
        /// Waits for layout by checking whether PictureButton has a positive absolute Y; until then
        /// it reschedules itself on the thread pool, and once ready it starts onboarding on the
        /// main thread.
        /// </summary>
        void StartOnboardingWhenReady()
        {
            if (PictureButton.AbsolutePosition().y > 0)
            {
                Device.BeginInvokeOnMainThread(() => OnStartOnboarding(this, EventArgs.Empty));
            }
            else
            {
                Task.Run(() => StartOnboardingWhenReady());
            }
        }

        /// <summary>
        /// -1 means onboarding is inactive; 0 to 4 are the instruction steps and higher values mean
        /// finished.
        /// </summary>
        int onboardingStep = -1;

        /// <summary>
        /// Resets to -1 and advances once, so onboarding always opens at step 0 with the setup area
        /// scrolled to the top.
        /// </summary>
        void OnStartOnboarding(object sender, EventArgs args)
        {
            onboardingStep = -1;
            Onboarding.IsVisible = true;
            Setup.ScrollToAsync(0, 0, false);
            OnNextOnboarding(sender, args);
        }

        void OnNextOnboarding(object sender, EventArgs args)
        {
            onboardingStep++;
            UpdateOnboardingInstruction();
        }

        /// <summary>
        /// Called after every step change and size change; it hides all hints and shows only the
        /// current step's hint. Any step past 4 closes the overlay and marks onboarding finished in
        /// settings.
        /// </summary>
        void UpdateOnboardingInstruction()
        {
            if (onboardingStep == -1) return;
            HideAllInstructions();
            switch (onboardingStep)
            {
                case 0: OnboardingInstructionChooseImage(); break;
                case 1: OnboardingInstructionAdjustImage(); break;
                case 2: OnboardingInstructionZapping(); break;
                case 3: OnboardingInstructionShuffle(); break;
                case 4: OnboardingInstructionSaveAndShare(); break;
                default:
                    Onboarding.IsVisible = false;
                    AppSettings.OnboardingFinished = true;
                    break;
            }
        }

        void HideAllInstructions()
        {
            InstructionChooseImage.IsVisible = false;
            InstructionAdjustImage.IsVisible = false;
            InstructionZapping.IsVisible = false;
            InstructionShuffle.IsVisible = false;
            InstructionSaveandShare.IsVisible = false;

            HighlightCamera.IsVisible = false;
            HighlightPicture.IsVisible = false;
            HighlightNext.IsVisible = false;
            HighlightPrev.IsVisible = false;
            HighlightRandom.IsVisible = false;
            HighlightShareBar.IsVisible = false;
            HighlightShare.IsVisible = false;
            HighlightSave.IsVisible = false;
            HighlightInfo.IsVisible = false;
        }

        /// <summary>
        /// Centres the hint under the camera button, 10 units to the left and 60 below its top, and
        /// outlines both picture buttons.
        /// </summary>
        void OnboardingInstructionChooseImage()
        {
            var image = InstructionChooseImage;
            var cameraPosition = CameraButton.AbsolutePosition();
            double width = image.Width;
            double height = image.Height;
            double x = cameraPosition.x - width / 2 - 10;
            double y = cameraPosition.y + 60;
            AbsoluteLayout.SetLayoutBounds(image, new Rectangle(x, y, width, height));
            image.IsVisible = true;
            Highlight(HighlightCamera, CameraButton);
            Highlight(HighlightPicture, PictureButton);
        }

        /// <summary>
        /// Covers the preview exactly with the adjust hint.
        /// </summary>
        void OnboardingInstructionAdjustImage()
        {
            var image = InstructionAdjustImage;
            var previewPosition = Preview.AbsolutePosition();
            double width = Preview.Width;
            double height = Preview.Height;
            double x = previewPosition.x;
            double y = previewPosition.y;
            AbsoluteLayout.SetLayoutBounds(image, new Rectangle(x, y, width, height));
            image.IsVisible = true;
        }

        void OnboardingInstructionZapping()
        {
            var image = InstructionZapping;
            var themePosition = NextButton.AbsolutePosition();
            // Right edge of the hint ends at the middle of the Next button and its bottom sits on
            // the button's top.
            double x = themePosition.x + NextButton.Width / 2 - image.Width;
            double y = themePosition.y - image.Height;
            AbsoluteLayout.SetLayoutBounds(image, new Rectangle(x, y, image.Width, image.Height));
            image.IsVisible = true;
            Highlight(HighlightNext, NextButton);
            Highlight(HighlightPrev, PreviousButton);
        }

        void OnboardingInstructionShuffle()
        {
            var image = InstructionShuffle;
            var shufflePosition = NameAgeSayingShuffle.AbsolutePosition();
            double x = shufflePosition.x - image.Width;
            double y = shufflePosition.y - image.Height + 20;
            AbsoluteLayout.SetLayoutBounds(image, new Rectangle(x, y, image.Width, image.Height));
            image.IsVisible = true;
            Highlight(HighlightRandom, NameAgeSayingShuffle);
        }

        void OnboardingInstructionSaveAndShare()
        {
            var image = InstructionSaveandShare;
            var sharePosition = ShareBar.AbsolutePosition();
            // Centres the hint over the share bar, 20 units to the left, with its bottom on the
            // bar's top, and outlines the bar and its buttons.
            double x = sharePosition.x + ShareBar.Width / 2 - image.Width / 2 - 20;
            double y = sharePosition.y - image.Height;
            AbsoluteLayout.SetLayoutBounds(image, new Rectangle(x, y, image.Width, image.Height));
            image.IsVisible = true;
            Highlight(HighlightShareBar, ShareBar);
            Highlight(HighlightShare, ShareButton);
            Highlight(HighlightSave, SaveButton);
            Highlight(HighlightInfo, InfoButton);
        }

        /// <summary>
        /// Gives the highlight the same absolute position and size as the target element, so it has
        /// to be re-run after any layout change.
        /// </summary>
        void Highlight(VisualElement highlight, VisualElement image)
        {
            var position = image.AbsolutePosition();
            AbsoluteLayout.SetLayoutBounds(highlight, new Rectangle(position.x, position.y, image.Width, image.Height));
            highlight.IsVisible = true;
        }
        #endregion // Onboarding

        #region ads
        /// <summary>
        /// The counter is raised before this check, so ads run on share counts 2, 4, 6 and so on.
        /// </summary>
        bool ShouldShowAd => AppSettings.ShareCount > 0 && AppSettings.ShareCount % 2 == 0;
        bool ShouldShowInterstitial => ShouldShowAd && CrossMobileAds.Current.HasCachedInterstitial;
        /// <summary>
        /// Only counts divisible by 6 (6, 12, ...) prefer a rewarded video, and only when one is
        /// cached.
        /// </summary>
        bool ShouldShowRewardedVideo => ShouldShowAd && AppSettings.ShareCount % 6 == 0 && CrossMobileAds.Current.HasCachedRewardedVideo;

        /// <summary>
        /// Prefers a cached rewarded video, then a cached interstitial; with neither it shows
        /// nothing and asks for both to be cached for a later share. Errors are logged and
        /// swallowed, so callers go on with sharing or saving.
        /// </summary>
        async Task ShowAdAsync()
        {
            try
            {
                if (ShouldShowRewardedVideo)
                {
                    Analytics.LogInfo("show rewarded video");
                    await CrossMobileAds.Current.ShowRewardedVideoAsync();
                }
                else if (ShouldShowInterstitial)
                {
                    Analytics.LogInfo("show interstitial");
                    await CrossMobileAds.Current.ShowInterstitialAsync();
                }
                else
                {
                    Analytics.LogWarning("no ads cached");
                    CrossMobileAds.Current.CacheInterstitial();
                    CrossMobileAds.Current.CacheRewardedVideo();

                }
            }
            catch (Exception e)
            {
                Analytics.LogException("couldn't show ad", e);
            }
        }
        #endregion


        #region DalsaRioPage
        /// <summary>
        /// InitializeComponent must run first so the named elements used by LoadFields exist. After
        /// loading, the handler is also subscribed to the page's PropertyChanged event, the square
        /// is kept at the canvas aspect ratio and the context menu gets its paste hooks.
        /// </summary>
        public DalsaRioPage()
        {
            InitializeComponent();
            SaveButton.IsVisible = Device.RuntimePlatform == Device.Android;
            LoadFields();

            PropertyChanged += OnPropertyChanged;
            Square.PropertyChanged += (sender, e) =>
            {
                // Keeps the square's height tied to its width, e.g. a width of 400 with an aspect
                // of 1.25 requests a height of 500.
                if (e.PropertyName == "Width") Square.HeightRequest = Square.Width * ThemeComposer.CanvasAspect;
            };
            ContextMenu.CouldPaste = () => CrossPicturePicker.Current.CouldPastePicture;
            ContextMenu.Paste = PastePicture;
            BindingContext = this;
            if (!AppSettings.OnboardingFinished) StartOnboardingWhenReady();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The iOS safe-area insets become the main grid's padding so content clears notches
            // and home indicators.
            var insets = On<Xamarin.Forms.PlatformConfiguration.iOS>().SafeAreaInsets();
            MainGrid.Padding = insets;
            Square.Padding = new Thickness(1);
            Square.Padding = new Thickness(0);
        }

        int width;
        int height;
        /// <summary>
        /// Reacts only when the integer size changes. On tablets the square and setup area get side
        /// margins, e.g. 1024x768 gives 256 each side and 768x1024 gives 64; the onboarding hints
        /// are then repositioned.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (this.width != (int)width || this.height != (int)height)
            {
                this.width = (int)width;
                this.height = (int)height;

                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    var marginX = width > height ? width - height : (height - width) / 4;
                    Square.Margin = new Thickness(marginX, 20, marginX, 0);
                    Setup.Margin = new Thickness(marginX, 0);
                }
                Device.BeginInvokeOnMainThread(() => UpdateOnboardingInstruction());
            }
        }

        /// <summary>
        /// Static and shared: drops both slide overlays and the ResourceLoader caches, so an
        /// unfinished slide paints nothing until the overlays are painted again.
        /// </summary>
        public static void ClearCaches()
        {
            Console.WriteLine("ClearCaches");
            currentOverlay = null;
            lastOverlay = null;
            ResourceLoader.ClearCaches();
        }

        #endregion //DalsaRioPage

        #region UserDefaults
        /// <summary>
        /// Runs directly from every setter in this class and also from the page's PropertyChanged
        /// event; each branch matches one name, and several may apply to one call.
        /// </summary>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(VisualUpdateData))
            {
                Preview.InvalidateSurface();
            }
            if (args.PropertyName == nameof(Saying))
            {
                // The saying counts as edited when it is not one of the current theme's sayings.
                HasEditedSaying = !CurrentTheme.HasSaying(Saying);
            }
            if (args.PropertyName == nameof(Name))
            {
                // Name and age are checked as a pair, so changing either one recomputes the same
                // flag.
                HasEditedNameAndAge = !CurrentTheme.HasNameAndAge(Name, Age);
            }
            if (args.PropertyName == nameof(Age))
            {
                HasEditedNameAndAge = !CurrentTheme.HasNameAndAge(Name, Age);
            }
            if (args.PropertyName == nameof(ThemeIndex))
            {
                AppSettings.ThemeIndex = ThemeIndex;
            }
            if (args.PropertyName == nameof(PersonScale))
            {
                AppSettings.PersonScale = PersonScale;
            }
            // The offset is stored as separate X and Y settings because SKPoint is written in two
            // parts.
            if (args.PropertyName == nameof(PersonOffset))
            {
                AppSettings.PersonOffsetX = PersonOffset.X;
            }
            if (args.PropertyName == nameof(PersonOffset))
            {
                AppSettings.PersonOffsetY = PersonOffset.Y;
            }
            if (args.PropertyName == nameof(Name))
            {
                AppSettings.Name = Name;
            }
            if (args.PropertyName == nameof(Age))
            {
                AppSettings.Age = Age;
            }
            if (args.PropertyName == nameof(HasEditedNameAndAge))
            {
                AppSettings.HasEditedNameAndAge = HasEditedNameAndAge;
            }
            if (args.PropertyName == nameof(Saying))
            {
                AppSettings.Saying = Saying;
            }
            if (args.PropertyName == nameof(HasEditedSaying))
            {
                AppSettings.HasEditedSaying = HasEditedSaying;
            }
            if (args.PropertyName == nameof(Logo1))
            {
                AppSettings.Logo1 = Logo1;
            }
            if (args.PropertyName == nameof(Logo2))
            {
                AppSettings.Logo2 = Logo2;
            }
            if (args.PropertyName == nameof(Logo3))
            {
                AppSettings.Logo3 = Logo3;
            }
            if (args.PropertyName == nameof(Logo4))
            {
                AppSettings.Logo4 = Logo4;
            }
        }
        #endregion

        #region Animation

        /// <summary>
        /// A new array on every read; the name itself is the repaint trigger in the handler, and
        /// the contents list what a preview depends on.
        /// </summary>
        object[] VisualUpdateData => new object[] { PersonData, InputData, ThemeIndex, ThemeShiftX };

        /// <summary>
        /// Fires every 33 ms, about 30 times per second, on a timer thread.
        /// </summary>
        readonly Timer animationTimer = new Timer(33);

        /// <summary>
        /// Starts the slide from a full canvas width to the right for Next and to the left for
        /// Previous, and attaches the step handler.
        /// </summary>
        void Animate(int increment)
        {
            if (increment != 0)
            {
                ThemeShiftX = increment > 0 ? ThemeComposer.CanvasWidth : -ThemeComposer.CanvasWidth;
                animationTimer.Elapsed += AnimationStep;
                animationTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Each tick moves ThemeShiftX 30% of the way to zero on the main thread, e.g. 1000, 700,
        /// 490, ...; below ±3 it snaps to 0, stops the timer, detaches itself and drops both
        /// overlays, after about 17 ticks for a width of 1000.
        /// </summary>
        void AnimationStep(object sender, ElapsedEventArgs args)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                float shift = -ThemeShiftX * 0.3f;

                ThemeShiftX += shift;
                if (ThemeShiftX > -3 && ThemeShiftX < 3)
                {
                    ThemeShiftX = 0;
                    animationTimer.Enabled = false;
                    animationTimer.Elapsed -= AnimationStep;
                    currentOverlay = null;
                    lastOverlay = null;
                    GC.Collect();
                }
            });
        }
        #endregion // Animation

        #region SkiaRendering
        /// <summary>
        /// While the slide runs the composer draws the photo with both overlays at ThemeShiftX, and
        /// nothing is drawn if either overlay is missing. At rest it paints live texts, passing
        /// whether a pan or pinch is in progress.
        /// </summary>
        void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            if (ThemeShiftX > 0 || ThemeShiftX < 0)
            {
                if (currentOverlay != null && lastOverlay != null)
                {
                    CurrentThemeComposer.PaintSurface(args, PersonData,
                        currentOverlay,
                        lastOverlay,
                        ThemeShiftX);
                }
            }
            else
            {
                CurrentThemeComposer.PaintSurface(args, PersonData, InputData, panning || scaling);
            }
        }
        #endregion SkiaRendering
    }
}
