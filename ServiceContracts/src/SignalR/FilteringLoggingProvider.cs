/*
 * Wraps another logger provider so that any message whose formatted text contains one of the given
 * fragments is discarded and everything else passes through unchanged. Each created logger wraps
 * the inner provider's logger for the same category and shares the same fragment list. Scopes and
 * level checks go straight to the inner logger.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ServiceContracts.SignalR
{
    internal class FilteringLoggingProvider : ILoggerProvider
    {
        private readonly ILoggerProvider _inner;
        private readonly IList<string> _logMessageHunksToExclude;

        public FilteringLoggingProvider(ILoggerProvider inner, IList<string> logMessageHunksToExclude)
        {
            _inner = inner;
            _logMessageHunksToExclude = logMessageHunksToExclude;
        }

        public ILogger CreateLogger(string categoryName)
        {
            return new FilteringLogger(_inner.CreateLogger(categoryName), _logMessageHunksToExclude);
        }

        /// <summary>
        /// Disposing this provider also disposes the wrapped provider.
        /// </summary>
        public void Dispose() => _inner.Dispose();

        private sealed class FilteringLogger : ILogger
        {
            private readonly ILogger _inner;
            private readonly IList<string> _logMessageHunksToExclude;

            public FilteringLogger(ILogger inner, IList<string> logMessageHunksToExclude)
            {
                _inner = inner;
                _logMessageHunksToExclude = logMessageHunksToExclude;
            }

            public IDisposable BeginScope<TState>(TState state) => _inner.BeginScope(state);

            public bool IsEnabled(LogLevel logLevel) => _inner.IsEnabled(logLevel);

            public void Log<TState>(LogLevel logLevel,
                EventId eventId,
                TState state,
                Exception exception,
                Func<TState, Exception, string> formatter)
            {
                // The message is formatted here only for the check; the inner logger formats it
                // again. Filtering does not depend on the log level.
                var message = formatter(state, exception);

                if (ShouldDrop(message, _logMessageHunksToExclude))
                    return;

                _inner.Log(logLevel, eventId, state, exception, formatter);
            }

            private static bool ShouldDrop(string message, IList<string> logMessageHunksToExclude)
            {
                // Ordinal, case-sensitive substring match. For example, "Failed to find handler
                // for 'X'" is dropped by the fragment "Failed to find handler for". A null message
                // is never dropped, and an empty fragment would drop every non-null message.
                if (logMessageHunksToExclude.Any(hunk => message?.Contains(hunk) ?? false))
                    return true;

                return false;
            }
        }
    }

}
