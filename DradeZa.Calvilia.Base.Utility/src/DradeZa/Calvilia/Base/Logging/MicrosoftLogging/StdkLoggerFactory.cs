/*
 * Implements ILoggerFactory over an ILoggingManager. It holds one StdkLoggerProvider built in the
 * constructor and hands all logger creation to it. Providers supplied from outside are not stored,
 * and disposing the factory disposes the held provider.
 */
using System;
using Microsoft.Extensions.Logging;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.Base.Logging.MicrosoftLogging
{
    public class StdkLoggerFactory : ILoggerFactory
    {
        private readonly StdkLoggerProvider _provider;
        public ILoggingManager StdkLoggingManager { get; }

        public StdkLoggerFactory(ILoggingManager loggingManager)
        {
            Guard.ArgumentNotNull(loggingManager, nameof(loggingManager));

            StdkLoggingManager = loggingManager;
            _provider = new StdkLoggerProvider(StdkLoggingManager);            
        }

        public void AddProvider(ILoggerProvider provider)
        {
            // The argument is ignored and only an Info message is written, so adding a provider
            // has no effect on later loggers.
            StdkLoggingManager.DefaultLoggingApplicationHandler.Info("Add Provider will be ignored");
        }

        public ILogger CreateLogger(string categoryName)
        {
            // Unlike the provider, the factory rejects null or whitespace category names before
            // delegating; the created logger does not use the category.
            Guard.ArgumentNotNullOrWhiteSpace(categoryName, nameof(categoryName));

            return _provider.CreateLogger(categoryName);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _provider?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
