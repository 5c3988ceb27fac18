using System.Collections.Generic;
using System.Linq;

namespace DradeZa.Calvilia.Base.Logging.Model
{
    /// <summary>
    /// The outputs of the default handlers of a <c>LoggingManager</c>: application, trace and spy
    /// handlers each get their own list. The framework handlers use the application and trace
    /// outputs.
    /// </summary>
    public class StdkLoggingConfiguration
    {
        public const string ApplicationHandlerName = "Application";
        public const string TraceHandlerName = "Trace";
        public const string SpyHandlerName = "Spy";
        public const string FrameworkApplicationHandlerName = "FrameworkApplication";
        public const string FrameworkTraceHandlerName = "FrameworkTrace";

        public List<LoggingOutputConfiguration> ApplicationOutputConfigurations { get; } = new List<LoggingOutputConfiguration>();

        public List<LoggingOutputConfiguration> TraceOutputConfigurations { get; } = new List<LoggingOutputConfiguration>();

        public List<LoggingOutputConfiguration> SpyOutputConfigurations { get; } = new List<LoggingOutputConfiguration>();

        /// <summary>
        /// Whether the trace handlers write their lines.
        /// </summary>
        public bool IsTraceActive { get; set; } = true;

        /// <summary>
        /// A new configuration for a desktop process: one rolling file per handler in
        /// <see cref="LoggingOutputFlatFileConfiguration.DefaultLogFolder"/>. Each call returns a
        /// new instance, so changing it does not change later defaults.
        /// </summary>
        public static StdkLoggingConfiguration DesktopDefault
        {
            get
            {
                var configuration = new StdkLoggingConfiguration();
                configuration.ApplicationOutputConfigurations.Add(new LoggingOutputRollingFlatFileConfiguration());
                configuration.TraceOutputConfigurations.Add(new LoggingOutputRollingFlatFileConfiguration());
                configuration.SpyOutputConfigurations.Add(new LoggingOutputFlatFileConfiguration());
                return configuration;
            }
        }

        /// <summary>
        /// Points every file output of every handler at the given folder.
        /// </summary>
        public void ChangeLoggingFolder(string logFolder)
        {
            foreach (var output in ApplicationOutputConfigurations.Concat(TraceOutputConfigurations).Concat(SpyOutputConfigurations)
                         .OfType<LoggingOutputFlatFileConfiguration>())
            {
                output.LogDirectoryPath = logFolder;
            }
        }
    }
}
