/*
 * Decides whether a message at one log level gets through when a target level is set. A table maps
 * each target level to a predicate. Each predicate tests the message level with In against the
 * levels at the target's severity or above, running from Fatal alone for Fatal to all six levels
 * for Trace. Off is mapped to a predicate that always returns false. LogInLevel looks up the
 * target and applies its predicate to the message level.
 */
using NLog;

using DradeZa.Feed.Infrastructure.Extensions;

namespace DradeZa.Feed.Services.Extensions
{
    internal static class NLogExtensions
    {
        private static readonly IDictionary<LogLevel, Func<LogLevel, bool>> _logLevelStages =
            new Dictionary<LogLevel, Func<LogLevel, bool>>
            {
                {LogLevel.Fatal, LogLevelInFatal},
                {LogLevel.Error, LogLevelInError},
                {LogLevel.Warn, LogLevelInWarn},
                {LogLevel.Info, LogLevelInInfo},
                {LogLevel.Debug, LogLevelInDebug},
                {LogLevel.Trace, LogLevelInTrace},
                {LogLevel.Off, LogInLevelOff}
            };

        private static bool LogLevelInFatal(LogLevel logLevel)
        {
            return logLevel == LogLevel.Fatal;
        }

        private static bool LogLevelInError(LogLevel logLevel)
        {
            return logLevel.In(LogLevel.Fatal, LogLevel.Error);
        }

        private static bool LogLevelInWarn(LogLevel logLevel)
        {
            return logLevel.In(LogLevel.Fatal, LogLevel.Error, LogLevel.Warn);
        }

        private static bool LogLevelInInfo(LogLevel logLevel)
        {
            return logLevel.In(LogLevel.Fatal, LogLevel.Error, LogLevel.Warn, LogLevel.Info);
        }

        private static bool LogLevelInDebug(LogLevel logLevel)
        {
            return logLevel.In(LogLevel.Fatal, LogLevel.Error, LogLevel.Warn, LogLevel.Info, LogLevel.Debug);
        }

        private static bool LogLevelInTrace(LogLevel logLevel)
        {
            return logLevel.In(LogLevel.Fatal, LogLevel.Error, LogLevel.Warn, LogLevel.Info, LogLevel.Debug,
                LogLevel.Trace);
        }

        /// <summary>
        /// Off lets nothing through, whatever level the message has, so no level list is tested.
        /// </summary>
        private static bool LogInLevelOff(LogLevel logLevel)
        {
            return false;
        }

        /// <summary>
        /// Example: with target Info, a Warn message is tested against Fatal, Error, Warn and Info.
        /// With target Off the answer is false for every message.
        /// </summary>
        internal static bool LogInLevel(this LogLevel logLevel, LogLevel targetLevel)
        {
            // ContainsKey guards the indexer, so a target level missing from the table returns
            // false instead of raising KeyNotFoundException.
            return _logLevelStages.ContainsKey(targetLevel) && _logLevelStages[targetLevel](logLevel);
        }
    }
}
