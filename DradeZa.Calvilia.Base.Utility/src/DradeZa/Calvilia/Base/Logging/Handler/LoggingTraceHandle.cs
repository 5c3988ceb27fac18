/*
 * Records the id, the formatted message, the properties and the local start time of one traced
 * section, and measures its duration with a stopwatch started as the object is created.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Calvilia.Base.Logging.Handler
{
    /// <summary>
    /// A traced section started by <see cref="LoggingTraceHandler"/>; it measures its own duration.
    /// </summary>
    public class LoggingTraceHandle : ILoggingTraceHandle
    {
        /// <summary>
        /// Starts when the handle is constructed and is never stopped here, so Elapsed keeps
        /// growing after Stop has been written.
        /// </summary>
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public LoggingTraceHandle(string message, IEnumerable<KeyValuePair<string, string>> properties)
        {
            Id = Guid.NewGuid();
            Message = message;
            Properties = properties;
            StartTime = DateTime.Now;
        }

        public Guid Id { get; }

        public string Message { get; }

        public IEnumerable<KeyValuePair<string, string>> Properties { get; }

        public DateTime StartTime { get; }

        public TimeSpan Elapsed => _stopwatch.Elapsed;
    }
}
