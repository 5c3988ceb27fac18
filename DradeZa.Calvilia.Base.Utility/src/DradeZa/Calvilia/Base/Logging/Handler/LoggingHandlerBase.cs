/*
 * Each handler owns a private NLog LogFactory whose configuration is rebuilt from the handler's
 * list of output configurations whenever that list changes, each entry adding one target with a
 * rule for all levels. Writes format the message, prefix any properties, and pass a finished
 * LogEventInfo to a logger created lazily on first use. A lock guards the list and every rebuild,
 * so adding or clearing outputs from several threads cannot interleave. Disposal flushes and
 * disposes the factory, and after it every write is ignored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Logging.Model;
using NLog;
using NLog.Config;

namespace DradeZa.Calvilia.Base.Logging.Handler
{
    /// <summary>
    /// Base of the handlers. Each handler has its own NLog log factory whose configuration holds
    /// one target per output configuration, so handlers never share targets or rules.
    /// </summary>
    public abstract class LoggingHandlerBase : ILoggingHandler
    {
        /// <summary>
        /// Guards _outputConfigurations and every reassignment of _logFactory.Configuration, so a
        /// rebuild always sees a list that is not being changed.
        /// </summary>
        private readonly object _syncRoot = new object();
        private readonly List<LoggingOutputConfiguration> _outputConfigurations;
        private readonly LogFactory _logFactory;

        protected LoggingHandlerBase(string name, IEnumerable<LoggingOutputConfiguration> outputConfigurations)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("The handler name cannot be empty.", nameof(name));
            }

            Name = name;
            // Null entries are dropped and a null sequence gives an empty list; ToList copies the
            // sequence, so later changes to the caller's collection do not reach this handler.
            _outputConfigurations = outputConfigurations?.Where(configuration => configuration != null).ToList()
                                    ?? new List<LoggingOutputConfiguration>();
            // The factory must exist before BuildConfiguration runs, because the new
            // LoggingConfiguration is bound to _logFactory.
            _logFactory = new LogFactory();
            _logFactory.Configuration = BuildConfiguration();
            // Name is already set here; the lambda reads it when the first write creates the
            // logger.
            NLogger = new Lazy<Logger>(() => _logFactory.GetLogger(Name));
        }

        public string Name { get; }

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// The NLog logger behind this handler; its Factory.Configuration holds the handler's targets.
        /// </summary>
        public Lazy<Logger> NLogger { get; }

        public IReadOnlyList<LoggingOutputConfiguration> LoggingOutputConfigurations
        {
            get
            {
                lock (_syncRoot)
                {
                    // Returns a copy taken under the lock, so a caller can enumerate it while
                    // other threads add or clear configurations.
                    return _outputConfigurations.ToList();
                }
            }
        }

        public void AddOutputConfiguration(LoggingOutputConfiguration outputConfiguration)
        {
            if (outputConfiguration == null)
            {
                throw new ArgumentNullException(nameof(outputConfiguration));
            }

            lock (_syncRoot)
            {
                _outputConfigurations.Add(outputConfiguration);
                // The whole configuration is rebuilt, so CreateTarget is called again for every
                // existing entry, not just the new one.
                _logFactory.Configuration = BuildConfiguration();
            }
        }

        public void ClearOutputConfigurations()
        {
            lock (_syncRoot)
            {
                _outputConfigurations.Clear();
                // With an empty list the new configuration has no targets or rules, so later
                // writes go nowhere.
                _logFactory.Configuration = BuildConfiguration();
            }
        }

        /// <summary>
        /// Writes one line. Nothing is written once the handler is disposed.
        /// </summary>
        protected void Write(LogLevel level, Exception exception, IEnumerable<KeyValuePair<string, string>> properties,
            string messageFormat, object[] formatArguments)
        {
            // Checked without the lock, so a write racing with Dispose can still reach the logger.
            if (IsDisposed)
            {
                return;
            }

            var message = FormatMessage(messageFormat, formatArguments);
            if (properties != null)
            {
                // Properties ("user", "ann") and ("id", "7") with message "done" give "[user=ann,
                // id=7] done".
                var propertyText = string.Join(", ", properties.Select(property => property.Key + "=" + property.Value));
                message = "[" + propertyText + "] " + message;
            }

            // The message is already formatted, so NLog gets it without parameters and writes it as it is.
            var logEvent = new LogEventInfo(level, Name, message) { Exception = exception };
            // The first write creates the logger from the factory with the handler's name.
            NLogger.Value.Log(logEvent);
        }

        protected static string FormatMessage(string messageFormat, object[] formatArguments)
        {
            // A null format yields an empty message, never an exception.
            if (messageFormat == null)
            {
                return string.Empty;
            }

            // Without arguments the format is returned untouched, so braces in it are never
            // interpreted.
            if (formatArguments == null || formatArguments.Length == 0)
            {
                return messageFormat;
            }

            try
            {
                // Invariant culture keeps output stable across machines: 1.5 is written as "1.5"
                // whatever the current culture is.
                return string.Format(CultureInfo.InvariantCulture, messageFormat, formatArguments);
            }
            catch (FormatException)
            {
                // A format that does not match its arguments still reaches the log, followed by the arguments.
                return messageFormat + " " + string.Join(", ", formatArguments);
            }
        }

        /// <summary>
        /// Each output configuration adds one target and a rule sending every level to it, so this
        /// code filters no levels and every write reaches every target.
        /// </summary>
        private LoggingConfiguration BuildConfiguration()
        {
            var configuration = new LoggingConfiguration(_logFactory);
            foreach (var outputConfiguration in _outputConfigurations)
            {
                var target = outputConfiguration.CreateTarget(Name);
                configuration.AddTarget(target);
                configuration.AddRuleForAllLevels(target);
            }

            return configuration;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed)
            {
                return;
            }

            // Set before flushing, so writes that start during disposal return early instead of
            // using a factory being disposed.
            IsDisposed = true;
            if (disposing)
            {
                // Flushing first lets events buffered by targets be written before the factory is
                // disposed.
                _logFactory.Flush();
                _logFactory.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
