namespace DradeZa.Feed.Infrastructure.Configurations;

using System.Collections.Generic;
using System.IO;

using DradeZa.Calvilia.Base.Configuration.Models;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;

/// <summary>
/// The TSF configuration manager handles the setup (read, write, etc) of the tsf configuration file.
/// </summary>
public interface ITsfConfigurationManager
{
    /// <summary>
    /// Gets the stdk configuration settings.
    /// </summary>
    StdkConfigurationSettings Settings { get; }

    /// <summary>
    /// Whether the the configuration file given has to be enriched before used.
    /// </summary>
    bool UseTemplateConfigurationFile { get; }

    /// <summary>
    /// Returns the complete TSF configuration file name.
    /// </summary>
    string TemplateProfileFileName { get; }

    /// <summary>
    /// Loads and returns the given profile.
    /// </summary>
    /// <param name="profileName"></param>
    /// <returns></returns>
    IEnumerable<ParticipantConfig> LoadParticipantConfiguration(string profileName);

    /// <summary>
    /// Initializes the configuration management.
    /// </summary>
    /// <param name="exceptionHandler"></param>
    /// <param name="loggingManager"></param>
    /// <param name="configurationRootFolder"></param>
    /// <param name="useTemplateConfigurationFile"></param>
    /// <param name="templateFileSuffix"></param>
    void Initialize(IExceptionHandler exceptionHandler, ILoggingManager loggingManager, DirectoryInfo configurationRootFolder = default, bool useTemplateConfigurationFile = false, string templateFileSuffix = default);

    /// <summary>
    /// Saves the given configurations.
    /// </summary>
    /// <param name="configurations"></param>
    void Save(List<ParticipantConfig> configurations);
}
