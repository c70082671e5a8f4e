// Stand-in for Xam.Plugins.Settings (not served here): the app's key-value settings, kept in the
// file "settings" in the data folder of the phone that runs the app, so that they survive a
// restart on that folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Plugin.Settings.Abstractions;
using StandIn;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Only these eight accessors are stubbed; the plugin's interface also has Remove, Clear and
    /// Contains, and takes an optional file name.
    /// </summary>
    public interface ISettings
    {
        int GetValueOrDefault(string key, int defaultValue);
        bool GetValueOrDefault(string key, bool defaultValue);
        string GetValueOrDefault(string key, string defaultValue);
        float GetValueOrDefault(string key, float defaultValue);
        bool AddOrUpdateValue(string key, int value);
        bool AddOrUpdateValue(string key, bool value);
        bool AddOrUpdateValue(string key, string value);
        bool AddOrUpdateValue(string key, float value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        static FileSettings current;

        /// <summary>
        /// The settings of the running phone's data folder.
        /// </summary>
        public static ISettings Current
        {
            get
            {
                var path = Path.Combine(Phone.Current.DataDir, "settings");
                // The instance is replaced, and its file read again, whenever the running phone's
                // data folder differs, where the plugin keeps one instance for the whole process.
                if (current?.Path != path) current = new FileSettings(path);
                return current;
            }
        }
    }

    /// <summary>
    /// Every value is kept as invariant text; a null string removes the key.
    /// </summary>
    class FileSettings : ISettings
    {
        readonly Dictionary<string, string> values;

        public FileSettings(string path)
        {
            Path = path;
            values = File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }

        public string Path { get; }

        string Get(string key) => values.TryGetValue(key, out var value) ? value : null;

        bool Set(string key, string value)
        {
            lock (values)
            {
                if (value == null) values.Remove(key);
                else values[key] = value;
                // Each change rewrites the whole JSON file, where the plugin on Android stores
                // values in SharedPreferences.
                File.WriteAllText(Path, JsonSerializer.Serialize(values));
            }
            return true;
        }

        public int GetValueOrDefault(string key, int defaultValue) =>
            Get(key) is string value ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        public bool GetValueOrDefault(string key, bool defaultValue) =>
            Get(key) is string value ? bool.Parse(value) : defaultValue;
        public string GetValueOrDefault(string key, string defaultValue) => Get(key) ?? defaultValue;
        public float GetValueOrDefault(string key, float defaultValue) =>
            Get(key) is string value ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;

        public bool AddOrUpdateValue(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public bool AddOrUpdateValue(string key, bool value) => Set(key, value.ToString());
        public bool AddOrUpdateValue(string key, string value) => Set(key, value);
        public bool AddOrUpdateValue(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
    }
}
