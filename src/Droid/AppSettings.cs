/*
 * Persists the app's user settings as static properties over the Plugin.Settings key-value store,
 * each stored under its own property name and falling back to a fixed default when nothing has
 * been saved. Logo1 to Logo4 append the current ThemeIndex to their key, so each theme keeps its
 * own set of four logo values. Because of that, ThemeIndex must be set before a logo is read or
 * written, and changing it switches which stored logos the four properties return.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
namespace DalsaRio.Droid
{
    public static class AppSettings
    {
        /// <summary>
        /// Looked up from the plugin's Current instance on every access rather than cached in a
        /// field.
        /// </summary>
        private static ISettings CrossSettings => Plugin.Settings.CrossSettings.Current;

        public static int ShareCount
        {
            // Reads 0 until the first share count is saved.
            get => CrossSettings.GetValueOrDefault(nameof(ShareCount), 0);
            set => CrossSettings.AddOrUpdateValue(nameof(ShareCount), value);
        }

        public static bool OnboardingFinished
        {
            // False until explicitly set, so a fresh install starts with onboarding unfinished.
            get => CrossSettings.GetValueOrDefault(nameof(OnboardingFinished), false);
            set => CrossSettings.AddOrUpdateValue(nameof(OnboardingFinished), value);
        }

        public static string Name
        {
            // The (string)null cast selects the string overload of GetValueOrDefault, so an
            // unsaved Name reads as null.
            get => CrossSettings.GetValueOrDefault(nameof(Name), (string)null);
            set => CrossSettings.AddOrUpdateValue(nameof(Name), value);
        }

        public static string Age
        {
            // Age is stored as a string and reads as null when never saved.
            get => CrossSettings.GetValueOrDefault(nameof(Age), (string)null);
            set => CrossSettings.AddOrUpdateValue(nameof(Age), value);
        }

        public static bool HasEditedNameAndAge
        {
            get => CrossSettings.GetValueOrDefault(nameof(HasEditedNameAndAge), false);
            set => CrossSettings.AddOrUpdateValue(nameof(HasEditedNameAndAge), value);
        }

        public static string Saying
        {
            get => CrossSettings.GetValueOrDefault(nameof(Saying), (string)null);
            set => CrossSettings.AddOrUpdateValue(nameof(Saying), value);
        }

        public static bool HasEditedSaying
        {
            get => CrossSettings.GetValueOrDefault(nameof(HasEditedSaying), false);
            set => CrossSettings.AddOrUpdateValue(nameof(HasEditedSaying), value);
        }

        public static string Logo1
        {
            // The key joins the name and the theme number, e.g. ThemeIndex 2 reads and writes
            // "Logo12", so each theme has an independent value.
            get => CrossSettings.GetValueOrDefault(nameof(Logo1)+ThemeIndex.ToString(), (string)null);
            set => CrossSettings.AddOrUpdateValue(nameof(Logo1)+ThemeIndex.ToString(), value);
        }
        public static string Logo2
        {
            get => CrossSettings.GetValueOrDefault(nameof(Logo2)+ThemeIndex.ToString(), (string)null);
            set => CrossSettings.AddOrUpdateValue(nameof(Logo2) + ThemeIndex.ToString(), value);
        }
        public static string Logo3
        {
            get => CrossSettings.GetValueOrDefault(nameof(Logo3) + ThemeIndex.ToString(), (string)null);
            set => CrossSettings.AddOrUpdateValue(nameof(Logo3) + ThemeIndex.ToString(), value);
        }
        public static string Logo4
        {
            get => CrossSettings.GetValueOrDefault(nameof(Logo4) + ThemeIndex.ToString(), (string)null);
            set => CrossSettings.AddOrUpdateValue(nameof(Logo4) + ThemeIndex.ToString(), value);
        }

        public static int ThemeIndex
        {
            // Defaults to theme 0; its value also feeds into the keys of Logo1 to Logo4.
            get => CrossSettings.GetValueOrDefault(nameof(ThemeIndex), 0);
            set => CrossSettings.AddOrUpdateValue(nameof(ThemeIndex), value);
        }
        public static float PersonOffsetX
        {
            // Both person offsets default to 0 when never saved.
            get => CrossSettings.GetValueOrDefault(nameof(PersonOffsetX), 0f);
            set => CrossSettings.AddOrUpdateValue(nameof(PersonOffsetX), value);
        }
        public static float PersonOffsetY
        {
            get => CrossSettings.GetValueOrDefault(nameof(PersonOffsetY), 0f);
            set => CrossSettings.AddOrUpdateValue(nameof(PersonOffsetY), value);
        }
        public static float PersonScale
        {
            // Defaults to 1, the scale the page starts at, when never saved.
            get => CrossSettings.GetValueOrDefault(nameof(PersonScale), 1f);
            set => CrossSettings.AddOrUpdateValue(nameof(PersonScale), value);
        }
    }
}
