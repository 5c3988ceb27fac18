/*
 * Sets the lowest level written by the NLog rules behind the participant's trace and application
 * handlers. Only handlers that are LoggingHandlerBase instances take part. LogLevel starts at
 * Trace and holds the last level set, not a level read back from NLog.
 */
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using NLog;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Handler;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.Services.Internal.Logging
{
    /// <summary>
    /// Sets the lowest level that the participant's trace and application handlers write; levels
    /// below it are dropped. Handlers that are not NLog based keep their own levels.
    /// </summary>
    internal class ParticipantLoggingManager : IParticipantLogHandler
    {
        private readonly object _syncRoot = new object();
        private readonly IReadOnlyList<LoggingHandlerBase> _handlers;

        public ParticipantLoggingManager(ILoggingTraceHandler loggingTraceHandler, ILoggingApplicationHandler loggingApplicationHandler)
        {
            Ensure.That(loggingTraceHandler, nameof(loggingTraceHandler)).IsNotNull();
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();

            // Handlers of other types are dropped here, and one instance passed as both arguments
            // is kept only once.
            _handlers = new object[] { loggingTraceHandler, loggingApplicationHandler }
                .OfType<LoggingHandlerBase>()
                .Distinct()
                .ToList();
            LogLevel = LogLevel.Trace;
        }

        public LogLevel LogLevel { get; private set; }

        public void SetLogLevel(LogLevel logLevel)
        {
            // NLog's LogLevel is a class, so a null level is rejected before any rule is touched.
            Ensure.That(logLevel, nameof(logLevel)).IsNotNull();

            lock (_syncRoot)
            {
                foreach (var handler in _handlers)
                {
                    // Both handlers may share one factory; its rules are then set twice to the
                    // same levels.
                    var factory = handler.NLogger.Value.Factory;
                    var configuration = factory.Configuration;
                    if (configuration == null)
                    {
                        // A handler with no NLog configuration is skipped, but LogLevel is still
                        // updated at the end.
                        continue;
                    }

                    foreach (var rule in configuration.LoggingRules)
                    {
                        // Turns on every level from logLevel up to Fatal and turns off those
                        // below, on every rule. Example: Info enables Info, Warn, Error and Fatal
                        // and drops Trace and Debug, replacing any level a rule had before.
                        rule.SetLoggingLevels(logLevel, LogLevel.Fatal);
                    }

                    // Loggers created before this call take up the changed rules only after this
                    // reconfiguration.
                    factory.ReconfigExistingLoggers();
                }

                LogLevel = logLevel;
            }
        }
    }
}
