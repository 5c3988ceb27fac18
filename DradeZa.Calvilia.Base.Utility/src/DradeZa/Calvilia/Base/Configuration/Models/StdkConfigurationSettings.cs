using System;
using System.IO;

namespace DradeZa.Calvilia.Base.Configuration.Models
{
    /// <summary>
    /// Settings of a configuration manager: the application it configures and the folder its
    /// configuration files live in. Without an explicit folder, the folder is
    /// "&lt;common application data&gt;/DradeZa/&lt;ApplicationName&gt;/Configuration", so it follows the
    /// application name.
    /// </summary>
    public class StdkConfigurationSettings
    {
        private string _configurationRootDirectory;

        public string ApplicationName { get; set; } = "Default";

        public string ConfigurationRootDirectory
        {
            get => _configurationRootDirectory ?? Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DradeZa", ApplicationName, "Configuration");
            set => _configurationRootDirectory = value;
        }
    }
}
