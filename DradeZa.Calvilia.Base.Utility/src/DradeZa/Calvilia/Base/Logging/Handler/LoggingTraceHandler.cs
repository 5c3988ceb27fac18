/*
 * Writes trace-level lines through the base handler, gated by IsActive, and pairs Start and Stop
 * lines through a handle that carries the section's id, message, properties and stopwatch. Start
 * formats the message once, stores it in the handle and writes it as an argument; Stop reads
 * everything back from the handle and adds the elapsed milliseconds.
 */
using System;
using System.Collections.Generic;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Logging.Model;
using NLog;

namespace DradeZa.Calvilia.Base.Logging.Handler
{
    /// <summary>
    /// Writes trace lines. Start writes "Start {id}: message" and Stop writes
    /// "Stop {id}: message ({milliseconds} ms)", so both ends of a section can be matched by id.
    /// </summary>
    public class LoggingTraceHandler : LoggingHandlerBase, ILoggingTraceHandler
    {
        public LoggingTraceHandler(string name, IEnumerable<LoggingOutputConfiguration> outputConfigurations)
            : base(name, outputConfigurations)
        {
        }

        /// <summary>
        /// When false, Message, Start and Stop write nothing, but Start still returns a handle and
        /// Stop still rejects null.
        /// </summary>
        public bool IsActive { get; set; } = true;

        public void Message(string message) => Message(null, message, null);

        public void Message(string messageFormat, params object[] formatArguments) => Message(null, messageFormat, formatArguments);

        public void Message(IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments)
        {
            if (IsActive)
            {
                Write(LogLevel.Trace, null, properties, messageFormat, formatArguments);
            }
        }

        public ILoggingTraceHandle Start(string message) => Start(null, message, null);

        public ILoggingTraceHandle Start(string messageFormat, params object[] formatArguments) => Start(null, messageFormat, formatArguments);

        public ILoggingTraceHandle Start(IEnumerable<KeyValuePair<string, string>> properties, string messageFormat, params object[] formatArguments)
        {
            // Formatted once here and then passed as an argument to "Start {0}: {1}", so braces
            // inside the message are not interpreted a second time.
            var message = FormatMessage(messageFormat, formatArguments);
            var handle = new LoggingTraceHandle(message, properties);
            if (IsActive)
            {
                Write(LogLevel.Trace, null, properties, "Start {0}: {1}", new object[] { handle.Id, message });
            }

            return handle;
        }

        public void Stop(ILoggingTraceHandle handle)
        {
            if (handle == null)
            {
                throw new ArgumentNullException(nameof(handle));
            }

            if (IsActive)
            {
                // Properties are taken only from a LoggingTraceHandle; any other handle
                // implementation gives null, so its Stop line has no property prefix.
                var properties = (handle as LoggingTraceHandle)?.Properties;
                Write(LogLevel.Trace, null, properties, "Stop {0}: {1} ({2} ms)",
                    new object[] { handle.Id, handle.Message, Math.Round(handle.Elapsed.TotalMilliseconds, 3) });
            }
        }
    }
}
