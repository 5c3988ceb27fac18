/*
 * Creates StdkLogger instances that all write through the one ILoggingManager given at
 * construction. The category name is ignored, so each call returns a new logger that behaves the
 * same.
 */
using System;
using Microsoft.Extensions.Logging;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.Base.Logging.MicrosoftLogging
{
    public class StdkLoggerProvider : ILoggerProvider
    {
        private readonly ILoggingManager _loggingManager;

        public StdkLoggerProvider(ILoggingManager loggingManager)
        {
            Guard.ArgumentNotNull(loggingManager, nameof(loggingManager));

            _loggingManager = loggingManager;
        }

        public ILogger CreateLogger(string categoryName)
        {
            // Nothing is cached: each call allocates a new logger, and categoryName is not
            // validated here.
            return new StdkLogger(_loggingManager);
        }

        /// <summary>
        /// Empty because the provider holds no resources of its own; subclasses can override it to
        /// release theirs.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

}
