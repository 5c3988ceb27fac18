using System;
using System.IO;
using System.Text;
using NLog.Targets;

namespace DradeZa.Calvilia.Base.Logging.Model
{
    /// <summary>
    /// Writes the handler's lines to a text file in <see cref="LogDirectoryPath"/>. Without a
    /// <see cref="LogFileName"/> the file is named after the handler ("&lt;name&gt;.log"), so
    /// several handlers can share one configuration and still write separate files.
    /// </summary>
    public class LoggingOutputFlatFileConfiguration : LoggingOutputConfiguration
    {
        /// <summary>
        /// The folder used when no folder is configured: "Log" below the user's local application
        /// data folder.
        /// </summary>
        public static string DefaultLogFolder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DradeZa", "Log");

        public string LogDirectoryPath { get; set; } = DefaultLogFolder;

        public string LogFileName { get; set; }

        public Encoding Encoding { get; set; } = Encoding.UTF8;

        /// <summary>
        /// When false the file is opened for each write, so other processes can read it at any time.
        /// </summary>
        public bool KeepFileOpen { get; set; }

        // The concurrent-write settings are kept with the configuration and copied along with it;
        // writes of one handler are already serialised by its log factory.
        public bool ConcurrentWrites { get; set; } = true;

        public int ConcurrentWriteAttempts { get; set; } = 10;

        public int ConcurrentWriteAttemptDelay { get; set; } = 1;

        public bool ForceMutexConcurrentWrites { get; set; }

        /// <summary>
        /// The full path of the file written for the handler named handlerName.
        /// </summary>
        public string GetLogFilePath(string handlerName)
        {
            var fileName = string.IsNullOrWhiteSpace(LogFileName) ? handlerName + ".log" : LogFileName;
            return Path.Combine(LogDirectoryPath ?? DefaultLogFolder, fileName);
        }

        public override Target CreateTarget(string handlerName)
        {
            return new FileTarget(handlerName)
            {
                FileName = GetLogFilePath(handlerName),
                Layout = Layout,
                Encoding = Encoding ?? Encoding.UTF8,
                KeepFileOpen = KeepFileOpen,
                CreateDirs = true
            };
        }
    }
}
