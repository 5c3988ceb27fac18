/*
 * Keeps string settings in a case-insensitive dictionary that is loaded from a JSON file in the
 * application base directory and written back to it as indented UTF-8 JSON. The constructor
 * resolves the path and loads the file at once. A read that misses falls back to a built-in
 * default table, and a non-empty default is stored and saved at once, so the file gains that key.
 * ChangeAppSettings and RemoveAppSettings change memory only until Save is called. One lock guards
 * the dictionary in each member, and the typed reads parse the string result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;
using MelbeVex.Infrastructure.Common;

namespace MelbeVex.Settings.Configuration
{
    public class ConfigurationHelper : IConfigurationHelper
    {
        public ILoggingWrapper Log {get; set;}
        public const string SETTINGS_FILE_NAME_CONFIG_KEY = "SettingsFile";

        private readonly string _filePath;
        private readonly System.Threading.Lock _syncRoot = new();
        private Dictionary<string, string> _settings = new(StringComparer.OrdinalIgnoreCase);

        public ConfigurationHelper(string settingsFileName)
        {
            if (settingsFileName == null) throw new ArgumentNullException(nameof(settingsFileName));

            // An absolute settingsFileName replaces the base directory, because Path.Combine keeps
            // a rooted second part.
            _filePath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, settingsFileName));
            Load();
        }

        /// <summary>
        /// Nothing is written to disk here; call Save to persist the change. A null value is
        /// accepted and stored as null.
        /// </summary>
        public void ChangeAppSettings(string key, string value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));

            using (_syncRoot.EnterScope())
                _settings[key] = value;
        }

        public string GetAppSettings(string key)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));

            // The lock is released before the default lookup, because ChangeAppSettings and Save
            // each take it again. A key that is stored with a null value returns null, not a
            // default.
            using (_syncRoot.EnterScope())
            {
                if (_settings.TryGetValue(key, out var value))
                    return value;
            }

            var defaultValue = TryGetDefaultValue(key);
            // An empty default is returned but not stored. For example, a missing
            // "OdfServerAddress" gives "" and leaves the file untouched, while a missing
            // "OdfServerPort" stores "3001" and saves.
            if (string.IsNullOrEmpty(defaultValue))
                return string.Empty; // fallback

            ChangeAppSettings(key, defaultValue);
            Save();

            return defaultValue;
        }

        /// <summary>
        /// Double is parsed with the invariant culture, so "1.5" gives 1.5 on any machine, while
        /// int uses the current culture. If parsing fails, control falls through to default: "3001"
        /// gives 3001, and "abc" gives 0.
        /// </summary>
        public T GetAppSettings<T>(string key)
        {
            if (typeof(T) == typeof(double))
                if (double.TryParse(GetAppSettings(key), CultureInfo.InvariantCulture, out var value))
                    return (T)(object)value;

            if (typeof(T) == typeof(int))
                if (int.TryParse(GetAppSettings(key), out var value))
                    return (T)(object)value;

            if (typeof(T) == typeof(bool))
            {
                // The parse ignores case, so "True" and "true" both give true; a value that fails
                // to parse leaves false.
                bool.TryParse(GetAppSettings(key), out var value);
                return (T)(object)value;
            }

            return default; // not assignable type or parsing failed
        }

        public void RemoveAppSettings(string key)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));

            using (_syncRoot.EnterScope())
                _settings.Remove(key);
        }

        /// <summary>
        /// Writing happens under the lock, so concurrent changes wait until the file is written.
        /// Failures are only logged when Log is set, and the caller is never told.
        /// </summary>
        public void Save()
        {
            using (_syncRoot.EnterScope())
            {
                try
                {
                    var json = JsonSerializer.Serialize(_settings, new JsonSerializerOptions
                    {
                        WriteIndented = true
                    });

                    var dir = Path.GetDirectoryName(_filePath);
                    if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                        Directory.CreateDirectory(dir);

                    File.WriteAllText(_filePath, json, new UTF8Encoding(false)); // no BOM
                }
                catch (Exception ex)
                {
                    Log?.Error(ex,$"Failed to write '{_filePath}'.");
                }
            }
        }

        /// <summary>
        /// Any read or parse error is wrapped and rethrown, so a corrupt file makes the constructor
        /// fail. A missing file gives empty settings instead.
        /// </summary>
        private void Load()
        {
            using (_syncRoot.EnterScope())
            {
                try
                {
                    if (!File.Exists(_filePath))
                    {
                        _settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        return;
                    }

                    var json = File.ReadAllText(_filePath, Encoding.UTF8);
                    var loaded = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                    // Copying into a new dictionary restores the case-insensitive comparer that
                    // the deserialized one lacks. When keys differ only in case, the later one
                    // wins.
                    _settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    // A file that holds JSON null deserializes to null and leaves the settings
                    // empty.
                    if (loaded != null)
                        foreach (var pair in loaded)
                            _settings[pair.Key] = pair.Value;
                }
                catch (Exception ex)
                {
                    throw new Exception($"Error in reading settings from file '{_filePath}'", ex);
                }
            }
        }

        /// <summary>
        /// The switch matches keys case-sensitively, unlike the dictionary, so "ismain" gets "" and
        /// is not stored, while "IsMain" gets "True".
        /// </summary>
        private static string TryGetDefaultValue(string key)
        {
            return key switch
            {
                "ListToolPrinterName" => "Microsoft Print to PDF",
                "ListToolOutputPath" => @"C:\TempPDF\",
                "IsMain" or "TsfOverwriteConfiguration" => "True",
                "OdfServerAddress" => "",
                "OdfServerPort" => "3001",
                "OdfServerBackupPort" or "OdfServerBackupAddress" => "",
                "OdfLiveMessageInterval" => "10",
                "WelvitorServerAddress" => "",
                "WelvitorServerPort" => "51000",
                "WelvitorServerBackupPort" or "WelvitorServerBackupAddress" => "",
                "ExpertServerAddress" => "127.0.0.1",
                "ExpertServerPort" => "1008",
                "ExpertServerBackupAddress" or "BackupAddress" or "ExpertServerBackupPort" => "",
                "BackupPort" => "6099",
                "OsisServerAddress" or "OsisServerPort" or "OsisServerBackupAddress" or "OsisServerBackupPort" => "",
                "FsManagerTest" or "FsManagerLegacy" => "False",
                "BrandingPath" => @"Northwind Branding",
                "LedColor" => "0,25,0",
                "MultiChar" => "1",
                _ => string.Empty
            };
        }
    }
}
