/*
 * Builds five fixed handlers from one StdkLoggingConfiguration: a default application, trace and
 * spy handler, plus an application and trace handler for framework code that reuse the application
 * and trace output settings. Components can add further handlers by name to three dictionaries
 * that are created only when first read. The ILoggingManager members are mapped onto these
 * concrete handlers. Dispose gathers every handler it holds, without creating dictionaries that
 * were never read, and disposes each instance once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZa.Calvilia.Base.Logging.Handler;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Logging.Model;

namespace DradeZa.Calvilia.Base.Logging.Manager
{
    /// <summary>
    /// Creates the default and framework handlers from a <see cref="StdkLoggingConfiguration"/>
    /// and keeps the extra handlers that components add by name. Disposing the manager disposes
    /// every handler it holds.
    /// </summary>
    public class LoggingManager : ILoggingManager
    {
        /// <summary>
        /// Without an argument the manager uses StdkLoggingConfiguration.DesktopDefault.
        /// </summary>
        public LoggingManager()
            : this(StdkLoggingConfiguration.DesktopDefault)
        {
        }

        public LoggingManager(StdkLoggingConfiguration configuration)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            Configuration = configuration;
            // The default and framework application handlers receive the same
            // ApplicationOutputConfigurations, but each builds its own factory and calls
            // CreateTarget itself, so they share configuration objects, not NLog targets.
            DefaultLoggingApplicationHandler = new LoggingApplicationHandler(StdkLoggingConfiguration.ApplicationHandlerName,
                configuration.ApplicationOutputConfigurations);
            DefaultLoggingTraceHandler = new LoggingTraceHandler(StdkLoggingConfiguration.TraceHandlerName,
                configuration.TraceOutputConfigurations) { IsActive = configuration.IsTraceActive };
            DefaultLoggingSpyHandler = new LoggingSpyHandler(StdkLoggingConfiguration.SpyHandlerName,
                configuration.SpyOutputConfigurations);
            FrameworkLoggingApplicationHandler = new LoggingApplicationHandler(StdkLoggingConfiguration.FrameworkApplicationHandlerName,
                configuration.ApplicationOutputConfigurations);
            FrameworkLoggingTraceHandler = new LoggingTraceHandler(StdkLoggingConfiguration.FrameworkTraceHandlerName,
                configuration.TraceOutputConfigurations) { IsActive = configuration.IsTraceActive };
        }

        public StdkLoggingConfiguration Configuration { get; }

        public LoggingApplicationHandler DefaultLoggingApplicationHandler { get; }

        public LoggingTraceHandler DefaultLoggingTraceHandler { get; }

        public LoggingSpyHandler DefaultLoggingSpyHandler { get; }

        public LoggingApplicationHandler FrameworkLoggingApplicationHandler { get; }

        public LoggingTraceHandler FrameworkLoggingTraceHandler { get; }

        /// <summary>
        /// The dictionary is created only when Value is first read; AllHandlers relies on
        /// IsValueCreated so disposal does not create it.
        /// </summary>
        public Lazy<LoggingHandlerDictionary<LoggingApplicationHandler>> OtherLoggingApplicationHandlers { get; } =
            new Lazy<LoggingHandlerDictionary<LoggingApplicationHandler>>(() => new LoggingHandlerDictionary<LoggingApplicationHandler>());

        public Lazy<LoggingHandlerDictionary<LoggingTraceHandler>> OtherLoggingTraceHandlers { get; } =
            new Lazy<LoggingHandlerDictionary<LoggingTraceHandler>>(() => new LoggingHandlerDictionary<LoggingTraceHandler>());

        public Lazy<LoggingHandlerDictionary<LoggingSpyHandler>> OtherLoggingSpyHandlers { get; } =
            new Lazy<LoggingHandlerDictionary<LoggingSpyHandler>>(() => new LoggingHandlerDictionary<LoggingSpyHandler>());

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Explicit implementations return the concrete handlers under their interface types.
        /// </summary>
        ILoggingApplicationHandler ILoggingManager.DefaultLoggingApplicationHandler => DefaultLoggingApplicationHandler;

        ILoggingTraceHandler ILoggingManager.DefaultLoggingTraceHandler => DefaultLoggingTraceHandler;

        ILoggingSpyHandler ILoggingManager.DefaultLoggingSpyHandler => DefaultLoggingSpyHandler;

        /// <summary>
        /// The Calvilia and Stdk framework properties return the same two handler instances, so
        /// writing through either reaches the same outputs.
        /// </summary>
        public ILoggingApplicationHandler CalviliaFrameworkLoggingApplicationHandler => FrameworkLoggingApplicationHandler;

        public ILoggingTraceHandler CalviliaFrameworkLoggingTraceHandler => FrameworkLoggingTraceHandler;

        public ILoggingApplicationHandler StdkFrameworkLoggingApplicationHandler => FrameworkLoggingApplicationHandler;

        public ILoggingTraceHandler StdkFrameworkLoggingTraceHandler => FrameworkLoggingTraceHandler;

        /// <summary>
        /// Returns the five fixed handlers followed by those in the dictionaries already created.
        /// </summary>
        private IEnumerable<ILoggingHandler> AllHandlers()
        {
            var handlers = new List<ILoggingHandler>
            {
                DefaultLoggingApplicationHandler, DefaultLoggingTraceHandler, DefaultLoggingSpyHandler,
                FrameworkLoggingApplicationHandler, FrameworkLoggingTraceHandler
            };
            if (OtherLoggingApplicationHandlers.IsValueCreated)
            {
                handlers.AddRange(OtherLoggingApplicationHandlers.Value.Values);
            }

            if (OtherLoggingTraceHandlers.IsValueCreated)
            {
                handlers.AddRange(OtherLoggingTraceHandlers.Value.Values);
            }

            if (OtherLoggingSpyHandlers.IsValueCreated)
            {
                handlers.AddRange(OtherLoggingSpyHandlers.Value.Values);
            }

            // Distinct removes repeated instances, so a handler stored in a dictionary as well as
            // in a fixed property is disposed only once.
            return handlers.Distinct();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed)
            {
                return;
            }

            // Set before disposing the handlers, so a second Dispose returns at once.
            IsDisposed = true;
            if (disposing)
            {
                foreach (var handler in AllHandlers())
                {
                    handler.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
