/*
 * Reads and writes the participant configuration list of a profile as indented JSON through
 * Newtonsoft.Json. Initialize sets the root folder, template use and template suffix. When no root
 * folder is given, it falls back to Settings.ConfigurationRootDirectory, and RootFolder does the
 * same if Initialize was never called. LoadParticipantConfiguration records the profile name that
 * Save then writes to, so calling Save before any load throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using DradeZa.Calvilia.Base.Configuration.Models;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Feed.Infrastructure.Configurations;

namespace DradeZa.Feed.Services.Configurations
{
    /// <summary>
    /// Keeps the participant configurations of a profile in one JSON file,
    /// "&lt;profile&gt;.json" in the configuration root folder. With template use switched on, a
    /// profile that has no file yet is read from "&lt;profile&gt;&lt;suffix&gt;.json"; saving always
    /// writes the profile file of the last profile loaded.
    /// </summary>
    public class TsfConfigurationManager : ITsfConfigurationManager
    {
        public const string DEFAULT_TEMPLATE_SUFFIX = ".template";
        private const string FILE_EXTENSION = ".json";

        private DirectoryInfo _configurationRootFolder;
        private string _templateFileSuffix = DEFAULT_TEMPLATE_SUFFIX;
        private string _profileName;
        private IExceptionHandler _exceptionHandler;
        private ILoggingApplicationHandler _loggingApplicationHandler;

        public StdkConfigurationSettings Settings { get; } = new StdkConfigurationSettings();

        public bool UseTemplateConfigurationFile { get; private set; }

        /// <summary>
        /// Example: profile "Main" with the default suffix gives "Main.template.json"; before any
        /// load the name is just ".template.json".
        /// </summary>
        public string TemplateProfileFileName => (_profileName ?? string.Empty) + _templateFileSuffix + FILE_EXTENSION;

        public void Initialize(IExceptionHandler exceptionHandler, ILoggingManager loggingManager, DirectoryInfo configurationRootFolder = default, bool useTemplateConfigurationFile = false, string templateFileSuffix = default)
        {
            _exceptionHandler = exceptionHandler;
            _loggingApplicationHandler = loggingManager?.DefaultLoggingApplicationHandler;
            // A null folder argument means the folder from Settings is used.
            _configurationRootFolder = configurationRootFolder ?? new DirectoryInfo(Settings.ConfigurationRootDirectory);
            UseTemplateConfigurationFile = useTemplateConfigurationFile;
            // A null or empty suffix leaves the current suffix, which starts as ".template".
            if (!string.IsNullOrEmpty(templateFileSuffix))
            {
                _templateFileSuffix = templateFileSuffix;
            }
        }

        /// <summary>
        /// The configurations stored for the profile; none when no file exists yet.
        /// </summary>
        public IEnumerable<ParticipantConfig> LoadParticipantConfiguration(string profileName)
        {
            if (string.IsNullOrWhiteSpace(profileName))
            {
                throw new ArgumentException("A profile name is needed.", nameof(profileName));
            }

            // The profile is recorded before the file is checked, so a later Save writes
            // "<profile>.json" even when nothing was found or the template was read.
            _profileName = profileName;
            var file = GetProfileFile();
            // The template is used only when the profile file is missing. The profile file then
            // appears on the first Save, and the template itself is never written.
            if (!file.Exists && UseTemplateConfigurationFile)
            {
                file = new FileInfo(Path.Combine(RootFolder.FullName, TemplateProfileFileName));
            }

            if (!file.Exists)
            {
                _loggingApplicationHandler?.Info($"No participant configuration file {file.FullName} found.");
                return new List<ParticipantConfig>();
            }

            // A file holding JSON null gives an empty list, and null entries are dropped. Text
            // that is not valid JSON makes JsonConvert throw, and the exception leaves this
            // method.
            return JsonConvert.DeserializeObject<List<ParticipantConfig>>(File.ReadAllText(file.FullName))?.Where(p => p != null).ToList()
                   ?? new List<ParticipantConfig>();
        }

        public void Save(List<ParticipantConfig> configurations)
        {
            if (_profileName == null)
            {
                throw new InvalidOperationException("A profile must be loaded before it can be saved.");
            }

            var file = GetProfileFile();
            // Creates the root folder when it does not exist yet, so the first save in a new
            // location succeeds.
            Directory.CreateDirectory(file.DirectoryName);
            // Every configuration is stamped with the current UTC time, whether or not it changed.
            // The stamp is set on the caller's own objects.
            foreach (var configuration in configurations ?? new List<ParticipantConfig>())
            {
                configuration.LastChanged = DateTime.UtcNow;
            }

            // A null list is written as an empty JSON array, the same shape that loading expects.
            File.WriteAllText(file.FullName, JsonConvert.SerializeObject(configurations ?? new List<ParticipantConfig>(), Formatting.Indented));
            _loggingApplicationHandler?.Info($"Participant configurations saved to {file.FullName}.");
        }

        /// <summary>
        /// Created on first use only, so RootFolder works even if Initialize never ran.
        /// </summary>
        private DirectoryInfo RootFolder => _configurationRootFolder ??= new DirectoryInfo(Settings.ConfigurationRootDirectory);

        private FileInfo GetProfileFile() => new FileInfo(Path.Combine(RootFolder.FullName, _profileName + FILE_EXTENSION));
    }
}
