// Stand-in for Xamarin.Essentials (the served package throws for every device API): FileSystem,
// SecureStorage, Preferences and VersionTracking as the app calls them. Secure storage and
// preferences are JSON files in the device's data folder.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory => Directory.CreateDirectory(DeviceHost.DataDirectory).FullName;
    }

    // A string-to-string map kept in one JSON file of the app's data folder.
    class JsonFileStore
    {
        readonly string fileName;
        readonly object gate = new object();
        public JsonFileStore(string fileName) { this.fileName = fileName; }

        string FilePath => Path.Combine(FileSystem.AppDataDirectory, fileName);

        Dictionary<string, string> Load() =>
            File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();

        void Write(Dictionary<string, string> values) => File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));

        public string Get(string key)
        {
            lock (gate)
                return Load().TryGetValue(key, out var value) ? value : null;
        }

        public void Set(string key, string value)
        {
            lock (gate)
            {
                var values = Load();
                values[key] = value;
                Write(values);
            }
        }

        public bool Remove(string key)
        {
            lock (gate)
            {
                var values = Load();
                bool removed = values.Remove(key);
                if (removed) Write(values);
                return removed;
            }
        }

        public void Clear()
        {
            lock (gate)
                if (File.Exists(FilePath)) File.Delete(FilePath);
        }
    }

    public static class SecureStorage
    {
        /// <summary>
        /// Values sit unencrypted in a JSON file here; the library keeps them in the platform's
        /// encrypted key store.
        /// </summary>
        static readonly JsonFileStore store = new JsonFileStore("securestorage.json");

        public static Task<string> GetAsync(string key) => Task.FromResult(store.Get(key));

        public static Task SetAsync(string key, string value)
        {
            store.Set(key, value ?? throw new System.ArgumentNullException(nameof(value)));
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => store.Remove(key);

        public static void RemoveAll() => store.Clear();
    }

    public static class Preferences
    {
        static readonly JsonFileStore store = new JsonFileStore("preferences.json");

        public static string Get(string key, string defaultValue) => store.Get(key) ?? defaultValue;

        public static void Set(string key, string value) => store.Set(key, value);
    }

    public static class VersionTracking
    {
        const string VersionsKey = "VersionTracking.Versions";
        const string BuildsKey = "VersionTracking.Builds";

        // The version and build of the app installed on the stand-in device.
        public static string CurrentVersion => "1.0";
        /// <summary>
        /// Fixed here; the library reads the installed app's version and build.
        /// </summary>
        public static string CurrentBuild => "1";

        // Records this launch's version and build in the preferences, once each.
        public static void Track()
        {
            Record(VersionsKey, CurrentVersion);
            Record(BuildsKey, CurrentBuild);
        }

        static void Record(string key, string value)
        {
            var seen = new List<string>((Preferences.Get(key, "") ?? "").Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries));
            if (!seen.Contains(value))
            {
                seen.Add(value);
                Preferences.Set(key, string.Join("|", seen));
            }
        }
    }
}
