using System.Collections.Generic;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Logging.Model;
using NLog;

namespace DradeZa.Calvilia.Base.Logging.Handler
{
    /// <summary>
    /// Writes each received message as "IN|message" and each sent message as "OUT|message".
    /// </summary>
    public class LoggingSpyHandler : LoggingHandlerBase, ILoggingSpyHandler
    {
        public const string InputPrefix = "IN|";
        public const string OutputPrefix = "OUT|";

        /// <summary>
        /// A spy handler that writes to "&lt;name&gt;.log" in the default log folder.
        /// </summary>
        public LoggingSpyHandler(string name)
            : this(name, new LoggingOutputConfiguration[] { new LoggingOutputFlatFileConfiguration() })
        {
        }

        public LoggingSpyHandler(string name, IEnumerable<LoggingOutputConfiguration> outputConfigurations)
            : base(name, outputConfigurations)
        {
        }

        public void InputMessage(string message) => Write(LogLevel.Info, null, null, InputPrefix + message, null);

        public void OutputMessage(string message) => Write(LogLevel.Info, null, null, OutputPrefix + message, null);
    }
}
